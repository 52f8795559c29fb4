/*
 * Shows level-up dialogs one at a time. ShowDialog opens a dialog only when none is current, and
 * QueueDialog holds calls until a dialog closes. Each close runs the next queued call. Once the
 * queue is empty, allDialogsClosed fires with the last dialog, and only then is _current cleared.
 * isDialogShowing also counts queued dialogs as showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries the final dialog shown so handlers can read its message type.
/// </summary>
public class AllLevelUpDialogsClosedEventArgs : EventArgs
{
    private LevelUpDialog _lastModal;
    public AllLevelUpDialogsClosedEventArgs(LevelUpDialog lastModal)
    {
        _lastModal = lastModal;
    }

    public LevelUpDialog lastModal
    {
        get
        {
            return _lastModal;
        }
    }
}

public class LevelUpDialogManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<LevelUpDialogManager> finder = new ComponentFinderWithTag<LevelUpDialogManager>("LevelUpDialogManager");

    public event EventHandler dialogOpened;
    public event EventHandler<AllLevelUpDialogsClosedEventArgs> allDialogsClosed;

    private LevelUpDialog _current;
    private CharacterMetadata _lastCharacter;
    private Queue<Action> _queue = new Queue<Action>();

    public CharacterMetadata lastCharacter
    {
        get
        {
            return _lastCharacter;
        }
    }

    public bool isDialogShowing
    {
        get
        {
            return _current || _queue.Count >= 1;
        }
    }

    public LevelUpDialog ShowDialog(CharacterMetadata character, LevelUpMessageType messageType)
    {
        // Returns null rather than stacking a second dialog; to show one later, use QueueDialog.
        if (_current)
        {
            return null;
        }
        _lastCharacter = character;
        _current = DialogManager.finder.cached.ShowDialog<LevelUpDialog>();
        // This closed handler is what advances the queue and clears _current.
        _current.GetComponent<Dialog>().closed += OnDialogClosed;
        _current.hamster.character = character;
        _current.hamster.PlayAnimation("Idle", 1.0f);
        _current.messageType = messageType;
        OnDialogOpened(EventArgs.Empty);
        return _current;
    }

    public void QueueDialog(CharacterMetadata character, LevelUpMessageType messageType)
    {
        // The delegate captures the arguments and runs only when some dialog's closed event
        // dequeues it, so queuing with no dialog open waits for the next one to close.
        _queue.Enqueue(delegate()
        {
            ShowDialog(character, messageType);
        });
    }

    public void CloseDialog()
    {
        if (_current)
        {
            // The closed handler clears _current once the dialog has closed.
            _current.GetComponent<Dialog>().Close();
        }
    }

    protected virtual void OnDialogOpened(EventArgs e)
    {
        if (dialogOpened != null)
        {
            dialogOpened(this, e);
        }
    }

    protected virtual void OnAllDialogsClosed(AllLevelUpDialogsClosedEventArgs e)
    {
        if (allDialogsClosed != null)
        {
            allDialogsClosed(this, e);
        }
    }

    private void OnDialogClosed(object sender, EventArgs e)
    {
        if (_queue.Count > 0)
        {
            // Cleared before the dequeued call, because ShowDialog refuses while _current is set.
            _current = null;
            _queue.Dequeue()();
        }
        else
        {
            // Raised before clearing so the args still reference the dialog that just closed.
            OnAllDialogsClosed(new AllLevelUpDialogsClosedEventArgs(_current));
            _current = null;
        }
    }
}
