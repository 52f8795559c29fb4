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
            // The JSON top level must be an object; any other content makes the cast fail.
            _game = new Hashtable((IDictionary) Json.Deserialize(File.ReadAllText(savePath)));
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

        // Writes straight over game.json with no temporary file.
        File.WriteAllText(savePath, Json.Serialize(_game));
        Debug.Log("Game saved.", this);
    }
}
