/*
 * Data asset describing one tutorial step, its message, startup view and locked menus.
 */
using UnityEngine;

public class TutorialPhase : ScriptableObject
{
    public int progress;

    public string tutorialClass;
    
    public string messageKey;
    
    public StartupView startupView;
    
    public bool shopLocked;
    
    public bool collectionLocked;
}
