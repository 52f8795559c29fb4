/*
 * After the last queued level-up dialog closes, shows a new-evolution notice if that dialog
 * announced an evolution and the current character is new. Closing the notice opens the character
 * detail screen for the current character.
 */
using System;
using UnityEngine;

public class LevelUpEvents : MonoBehaviour
{
    public LevelUpDialogManager levelUpDialogManager;

    /// <summary>
    /// True while tutorial progress is below 100.
    /// </summary>
    private static bool isInTutorial
    {
        get
        {
            return DataFinder.Cached<ITutorialData>().progress < 100;
        }
    }

    private void Awake()
    {
        levelUpDialogManager.allDialogsClosed += AllLevelUpDialogsClosed;
    }

    private void AllLevelUpDialogsClosed(object sender, AllLevelUpDialogsClosedEventArgs e)
    {
        // TryEarnFlowerFood calls the handler immediately and synchronously.
        TryEarnFlowerFood(delegate
        {
            // The notice shows only for an evolution to a character not owned before; lastModal
            // must not be null.
            if (e.lastModal.messageType == LevelUpMessageType.Evolution
                && CharacterManager.finder.cached.isCurrentCharacterNew)
            {
                MessageDialog dialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
                dialog.text = Localization.Get("NEW_EVOLUTION_ADDED");
                dialog.dialog.closed += OnMessageDialogClosed;
            }
        });
    }

    private void TryEarnFlowerFood(Action completionHandler)
    {
        completionHandler();
    }

    private void ShowHamsterDetail()
    {
        // Changing to CharacterDetail returns its screen state, whose screen carries the detail
        // view.
        ScreenState screen = ScreenManager.finder.cached.GoTo("CharacterDetail");
        CharacterDetailView view = screen.screen.GetComponent<CharacterDetailView>();
        view.Show(CharacterManager.finder.cached.current);
    }

    private void OnMessageDialogClosed(object sender, EventArgs e)
    {
        ShowHamsterDetail();
    }
}
