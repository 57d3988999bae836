using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does (the Client prefab, named Client), on fresh player data,
/// and captures what it writes to the console.
/// </summary>
public static class GameHost
{
    public static StringWriter Output;

    public static GameObject Start()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameTests");
        PlayerPrefs.DeleteAll();
        return Restart();
    }

    /// <summary>A new run on the saved player data.</summary>
    public static GameObject Restart()
    {
        Engine.Reset();
        Output = new StringWriter();
        Console.SetOut(Output);
        GameObject client = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Client"));
        client.name = "Client";
        Engine.Frame();
        return client;
    }

    /// <summary>Runs frames until the condition holds (at most the given count).</summary>
    public static void RunUntil(Func<bool> condition, int maxFrames = 300)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
            Engine.Frame();
        Assert.True(condition());
    }
}
