/*
 * Applies level and experience rules to the ILevelData that DataFinder finds and caches. AddExp
 * adds experience and raises the level by at most one when the next threshold is reached.
 * SetLevelAndExp writes both values, keeping experience below that threshold.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public int maxLevel { get { return LevelHelper.settings.maxLevel; } }

    #region Wrappers

    public int level
    {
        get { return levelData.level; }
        private set { levelData.level = value; }
    }

    public int exp
    {
        get { return levelData.exp; }
        private set { levelData.exp = value; }
    }

    public bool isLevelMax
    {
        // Treats any level at or above the cap as maxed.
        get { return level >= maxLevel; }
    }

    public int expForNextLevel
    {
        get { return LevelHelper.settings.GetExpForLevel(level + 1); }
    }

    public float expProgress
    {
        get { return LevelHelper.GetNormalizedExp(levelData); }
    }

    #endregion

    #region Finders

    private ILevelData levelData
    {
        get { return DataFinder.Cached<ILevelData>(); }
    }

    #endregion

    #region Methods

    public void AddExp(int exp, out bool levelUp)
    {
        this.exp += exp;

        // For example, at level 2 with 90 exp and a level-3 threshold of 100, adding 20 gives 110,
        // so the level becomes 3 and exp goes back to 0. The extra 10 is not carried over.
        if (this.exp >= LevelHelper.settings.GetExpForLevel(level + 1))
        {
            level++;
            // Clamps back to the cap. At the cap, reaching the threshold still sets exp to 0 and
            // reports levelUp as true.
            if (level > maxLevel) level = maxLevel;

            this.exp = 0;
            levelUp = true;
        }
        else
        {
            levelUp = false;
        }
    }

    public void SetLevelAndExp(int level, int exp)
    {
        this.level = level;
        // Keeps exp between 0 and one less than the next level's threshold; with a threshold of
        // 100, an input of 150 is stored as 99.
        this.exp = Mathf.Clamp(exp, 0, LevelHelper.settings.GetExpForLevel(level + 1) - 1);
    }

    #endregion
}
