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

    protected IDictionary<string, object> Saved(string group)
    {
        return (IDictionary<string, object>)Saved()[group];
    }

    protected int Saved(string group, string key)
    {
        return Convert.ToInt32(Saved(group)[key]);
    }

    /// <summary>
    /// Runs frames, one every 20 ms of real time, until the ad control has answered: the request goes over the
    /// network and fails by the client's 15 s timeout at the latest.
    /// </summary>
    protected static AdControllerRequest.Result AwaitAdControl(Func<AdControllerChecker, AdControllerRequest.Result> result)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (result(AdControllerChecker.finder.cached) == AdControllerRequest.Result.None && clock.Elapsed.TotalSeconds < 30)
        {
            System.Threading.Thread.Sleep(20);
            EngineLoop.Step();
        }
        return result(AdControllerChecker.finder.cached);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Directory.Delete(folder, true);
    }
}
