using System;
using System.IO;
using System.Reflection;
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
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameTests", Environment.ProcessId.ToString());
        PlayerPrefs.DeleteAll();
        return Restart();
    }

    /// <summary>A new run on the saved player data.</summary>
    public static GameObject Restart()
    {
        Engine.Reset();
        // A new process starts without the game's singletons, lazily created ones included.
        foreach (Type type in typeof(Client).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.FieldType == type && !field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
                    field.SetValue(null, null);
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
