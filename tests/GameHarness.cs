// Boots the game through the example's own start into a fresh save folder, as a player's first launch would.
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameHarness : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory("game-test-").FullName;
    protected readonly List<string> printed = new List<string>();

    /// <summary>Writes game.json before the boot, as an earlier session would have left it.</summary>
    protected void Seed(string json)
    {
        File.WriteAllText(Path.Combine(folder, "game.json"), json);
    }

    protected void Boot()
    {
        Host.Boot(folder);
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Execute(command, printed.Add);
    }

    /// <summary>game.json as the game last wrote it.</summary>
    protected IDictionary<string, object> Saved()
    {
        return (IDictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(folder, "game.json")));
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Directory.Delete(folder, true);
    }
}
