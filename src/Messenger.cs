/*
 * Routes named events to handlers taking zero, one or two arguments. Each name maps to one
 * combined delegate. Adding combines into it, and removing strips a handler and deletes the name
 * once nothing is left. Broadcasting casts the delegate to the expected signature before calling
 * it.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// 消息中心：按消息名（MSG_...）注册和广播。
/// </summary>
public static class Messenger
{
    static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    static void Add(string eventType, Delegate handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        // Combining with a missing entry starts a new one. A handler whose delegate type differs
        // from those already under the name makes Delegate.Combine throw, so each name keeps one
        // signature.
        eventTable[eventType] = Delegate.Combine(d, handler);
    }

    static void Remove(string eventType, Delegate handler)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            d = Delegate.Remove(d, handler);
            // Deleting emptied entries keeps the table from holding null for removed names.
            if (d == null)
                eventTable.Remove(eventType);
            else
                eventTable[eventType] = d;
        }
    }

    static T Get<T>(string eventType) where T : class
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        // as gives null when the stored signature differs, so a broadcast with the wrong argument
        // types calls nothing.
        return d as T;
    }

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
    public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) { Remove(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        Callback callback = Get<Callback>(eventType);
        if (callback != null)
            callback();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Callback<T> callback = Get<Callback<T>>(eventType);
        if (callback != null)
            callback(arg1);
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = Get<Callback<T, U>>(eventType);
        if (callback != null)
            callback(arg1, arg2);
    }
}
