/*
 * Drives the home screen's level label, experience bar and BGM toggle. On Start it shows the level
 * with no bar animation, matches the sound button to the stored BGM setting and plays the main
 * track. Each sound method sets BGM and the button's On/Off state together.
 */
using UnityEngine;

public class HomeView : MonoBehaviour
{
    public UILabel levelLabel;
    public ExpBar expBar;
    public StateManager soundButton;

    private static BGMManager bgmManager
    {
        get
        {
            return BGMManager.finder.cached;
        }
    }

    public void RefreshDisplayLevel(bool level = true, bool exp = true, bool withoutExpAnimation = false, bool lapExpBar = false)
    {
        LevelManager levelManager = Character.finder.cached.levelManager;
		if (levelManager.isLevelMax)
		{
			levelLabel.text = "Level MAX";
		}
		else
		{
			levelLabel.text = string.Format("Level {0}", levelManager.level);
		}
		expBar.ChangeProgress(levelManager.expProgress, withoutExpAnimation, lapExpBar);
    }

    public void ShowHelp()
    {
        DialogManager.finder.cached.ShowDialog<HowToPlayDialog>();
    }

    public void TurnOnSound()
    {
        bgmManager.SetBGMEnabled(true);
        soundButton.ChangeState("On");
    }

    public void TurnOffSound()
    {
        bgmManager.SetBGMEnabled(false);
        soundButton.ChangeState("Off");
    }

    private void Start()
    {
        // The third true skips the exp animation on first display.
        RefreshDisplayLevel(true, true, true);
        soundButton.ChangeState(bgmManager.GetBGMEnabled() ? "On" : "Off");

        BGMManager.finder.cached.PlayBGM(BGMType.Main);
    }
}
