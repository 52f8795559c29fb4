/*
 * Groups a character's animation, walking, flipping and squashing components. In Awake it adds the
 * AI component named by the app settings and keeps it only if that component implements
 * ICharacterAI.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<Character> finder = new ComponentFinderWithTag<Character>("Character");
    
    public LevelManager levelManager;
    public CharacterAnimator animator;
    public CharacterWalk walk;
    public CharacterFlip flip;
    public Squasher squasher;

    ICharacterAI _ai;

    public ICharacterAI ai
    {
        get { return _ai; }
    }

    void Awake()
    {
        AddAI();
    }

    void AddAI()
    {
        var component = gameObject.AddComponent(AppSettingsManager.cachedSettings.characterAIClassName);
        _ai = component.GetComponent(typeof(ICharacterAI)) as ICharacterAI;
    }
}
