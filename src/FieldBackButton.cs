/*
 * A back button that switches its own StateManager to "Locked" when a fever starts and to
 * "Unlocked" when it ends; it also returns to the cage screen.
 */
using UnityEngine;

public class FieldBackButton : MonoBehaviour
{
    StateManager _stateManager;

    void Awake()
    {
        _stateManager = GetComponent<StateManager>();
        // Subscribes to the FeverManager found by tag during Awake.
        FeverManager.finder.cached.feverStarted += FeverStarted;
        FeverManager.finder.cached.feverFinished += FeverFinished;
    }

    public void Lock()
    {
        _stateManager.ChangeState("Locked");
    }

    public void Unlock()
    {
        _stateManager.ChangeState("Unlocked");
    }

    public void BackToCage()
    {
        ScreenManager.finder.cached.GoToCage();
    }

    private void FeverStarted(object sender, System.EventArgs e)
    {
        Lock();
    }

    private void FeverFinished(object sender, System.EventArgs e)
    {
        Unlock();
    }
}
