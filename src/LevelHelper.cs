/// <summary>
/// Reads the level settings from the cached app settings and gives experience as a fraction of the
/// amount needed for the next level, clamped to 0–1. For example, 30 of 120 gives 0.25, and 150 of
/// 120 gives 1.
/// </summary>
public static class LevelHelper
{
    #region Settings

    public static LevelSettings settings
    {
        get { return AppSettingsManager.cachedSettings.levelSettings; }
    }

    #endregion

    #region Runtime support

    public static float GetNormalizedExp(this ILevelData data)
    {
        return UnityEngine.Mathf.Clamp01((float)data.exp / settings.GetExpForLevel(data.level + 1));
    }

    #endregion
}
