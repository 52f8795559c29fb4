using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.IO;

public class GameStorage : MonoBehaviour
{
    #region Fields

    private Hashtable _game;

    /// <summary>
    /// While this is locked, SaveGame skips writing, so saves are dropped rather than queued.
    /// </summary>
    private Locker _locker = new Locker();

    #endregion

    #region Properties

    public Hashtable game
    {
        get { return _game; }
    }

    public bool hasGameLoaded
    {
        get { return _game != null; }
    }

    public Locker locker
    {
        get { return _locker; }
    }

    #endregion

    #region Instance Properties

    // ファイルへのパスを取得する。
    private static string savePath
    {
        get { return Path.Combine(Application.persistentDataPath, "game.json"); }
    }

    #endregion

    /// <summary>
    /// Loads only once; later calls keep the data already in memory. A missing file starts an empty
    /// game.
    /// </summary>
    public void LoadGame()
    {
        if (_game != null)
        {
            return;
        }

        if (File.Exists(savePath))
        {
            // A file whose top level isn't a JSON object, such as an empty or cut-off one, starts an
            // empty game like a missing file.
            var saved = Json.Deserialize(File.ReadAllText(savePath)) as IDictionary;
            _game = saved != null ? new Hashtable(saved) : new Hashtable();
        }
        else
        {
            _game = new Hashtable();
        }

        Debug.Log("Game loaded.", this);
    }

    public void SaveGame()
    {
        if (!this.hasGameLoaded)
        {
            Debug.LogError("SaveGame failed！ The game has not yet loaded.", this);
            return;
        }

        if (_locker.isLocked)
        {
            Debug.Log("The game cannot be saved because GameStorage is currently locked.", this);
            return;
        }

        // Writes a temporary file and moves it over game.json, so a save cut off midway leaves the
        // last one whole.
        File.WriteAllText(savePath + ".tmp", Json.Serialize(_game));
        File.Move(savePath + ".tmp", savePath, true);
        Debug.Log("Game saved.", this);
    }
}
