using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Net;
using tf;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does (the Client prefab, named Client), on fresh player data,
/// captures what it writes to the console, and reads and taps its views as a player would.
/// </summary>
public static class GameHost
{
    public static StringWriter Output;

    /// <summary>A first run on fresh player data; with a server URL, the game talks to that server.</summary>
    public static GameObject Start(string serverUrl = null)
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameTests", Environment.ProcessId.ToString());
        if (Directory.Exists(Application.persistentDataPath))
            Directory.Delete(Application.persistentDataPath, true);
        if (serverUrl != null)
            PlayerPrefs.SetString("ServerUrl", serverUrl);
        return Restart();
    }

    /// <summary>A new run on the saved player data.</summary>
    public static GameObject Restart()
    {
        Engine.Reset();
        // A new process starts without the game's singletons (lazily created ones included), static
        // events and message listeners.
        foreach (Type type in typeof(Client).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.IsLiteral || type.IsGenericTypeDefinition)
                    continue;
                else if (typeof(IDictionary<string, Delegate>).IsAssignableFrom(field.FieldType))
                    ((IDictionary<string, Delegate>)field.GetValue(null)).Clear();
                else if (!field.IsInitOnly && (field.FieldType == type || typeof(Delegate).IsAssignableFrom(field.FieldType)))
                    field.SetValue(null, null);
        Output = new StringWriter();
        Console.SetOut(Output);
        GameObject client = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Client"));
        client.name = "Client";
        Engine.Frame();
        return client;
    }

    /// <summary>Runs frames, letting real time pass (replies come over the network), until the
    /// condition holds (at most the given count).</summary>
    public static void Wait(Func<bool> condition, int maxFrames = 500)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
        {
            Thread.Sleep(10);
            Engine.Frame();
        }
        Assert.True(condition());
    }

    /// <summary>The open view of that name (or the path below it) under the UI root; null when it or
    /// a parent is hidden.</summary>
    public static GameObject View(string path)
    {
        return GameObject.Find("Client/UI Root/" + path);
    }

    /// <summary>How many views of that name the UI root holds, open or hidden.</summary>
    public static int CountViews(string name)
    {
        return GameObject.Find("Client/UI Root").transform.Cast<Transform>().Count(t => t.name == name);
    }

    public static void Click(GameObject go)
    {
        UICamera.Notify(go, "OnClick", null);
    }

    public static void Click(string viewPath)
    {
        Click(View(viewPath));
    }

    public static void Click(Component parent, string path = null)
    {
        Click((path == null ? parent.transform : parent.transform.Find(path)).gameObject);
    }

    public static string Text(string viewPath)
    {
        return View(viewPath).GetComponent<UILabel>().text;
    }

    public static string Text(Component parent, string path = null)
    {
        return (path == null ? parent.transform : parent.transform.Find(path)).GetComponent<UILabel>().text;
    }

    /// <summary>Whether every one of those children is active (each, whatever its parents).</summary>
    public static bool Shown(Component parent, params string[] paths)
    {
        return paths.All(p => parent.transform.Find(p).gameObject.activeSelf);
    }

    public static bool Hidden(Component parent, params string[] paths)
    {
        return paths.All(p => !parent.transform.Find(p).gameObject.activeSelf);
    }

    /// <summary>The buy broadcasts (MSG_CONSUME_UPDATE, MSG_BUY_CALLBACK) made while the action runs.</summary>
    public static List<string> BuyCallbacks(Action act)
    {
        List<string> got = new List<string>();
        Callback<bool> consume = paid => got.Add("consume " + paid);
        Callback<int, bool> bought = (id, paid) => got.Add(id + " " + paid);
        Messenger.AddListener("MSG_CONSUME_UPDATE", consume);
        Messenger.AddListener("MSG_BUY_CALLBACK", bought);
        act();
        Messenger.RemoveListener("MSG_CONSUME_UPDATE", consume);
        Messenger.RemoveListener("MSG_BUY_CALLBACK", bought);
        return got;
    }

    /// <summary>Asks the server for the activity center and hands it to OperateCenter, as UIPiece does.</summary>
    public static void LoadActiveCenter()
    {
        Message reply = null;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq { action_type = 2 }, msg => reply = msg, false, 5);
        Wait(() => reply != null);
        OperateCenter.Instance.SetActiveCenter(reply.Body<CSGetActiveCenterRes>(), reply.Head.timestamp);
    }
}

/// <summary>Each test's run talks to its own server stand-in, started in-process on a free loopback port.</summary>
public abstract class ServerTests : IDisposable
{
    protected readonly GameServer server = GameServer.StartOnFreePort();

    protected ServerTests()
    {
        GameHost.Start(server.Url);
    }

    public virtual void Dispose()
    {
        server.Stop();
    }
}
