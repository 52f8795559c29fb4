/*
 * Sits between callers and GameStorage. It loads the game in Start and saves when the app pauses
 * or quits. Around each save it raises saving and saved, but only once storage has loaded.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    #region Monobehaviour

    public GameStorage storage;

    #endregion

    #region Fields

    public static readonly ComponentFinderWithTag<SaveManager> finder = new ComponentFinderWithTag<SaveManager>("SaveManager");

    #endregion

    #region Events

    public event System.EventHandler saving;
    public event System.EventHandler saved;

    #endregion

    public void Save()
    {
        if (this.storage.hasGameLoaded)
        {
            // Subscribers to saving can still change the data before it is written. saved is
            // raised even when GameStorage skips the write because its locker is held.
            this.OnSaving(System.EventArgs.Empty);
            this.storage.SaveGame();
            this.OnSaved(System.EventArgs.Empty);
        }
    }

    protected virtual void OnSaving(System.EventArgs e)
    {
        if (this.saving != null) this.saving(this, e);
    }

    protected virtual void OnSaved(System.EventArgs e)
    {
        if (this.saved != null) this.saved(this, e);
    }

    private void Start()
    {
        this.storage.LoadGame();
    }

    private void OnApplicationPause(bool paused)
    {
        // Saves only when entering pause, not when resuming.
        if (paused)
        {
            this.Save();
        }
    }

    private void OnApplicationQuit()
    {
        this.Save();
    }
}
