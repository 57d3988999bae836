/*
 * Named settings read from PlayerPrefs on every access. GetSafeCvar returns one shared CVar per
 * name, and a later call with another default keeps the default from the first call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置变量，保存在PlayerPrefs里。
/// </summary>
public class CVar
{
    static Dictionary<string, CVar> cvars = new Dictionary<string, CVar>();

    string name;
    string defaultValue;

    CVar(string name, string defaultValue)
    {
        this.name = name;
        this.defaultValue = defaultValue;
    }

    public static CVar GetSafeCvar(string name, bool defaultValue)
    {
        return GetSafeCvar(name, defaultValue ? "1" : "0");
    }

    public static CVar GetSafeCvar(string name, string defaultValue)
    {
        CVar cvar;
        if (!cvars.TryGetValue(name, out cvar))
        {
            cvar = new CVar(name, defaultValue);
            cvars.Add(name, cvar);
        }
        return cvar;
    }

    public string String { get { return PlayerPrefs.GetString(name, defaultValue); } }

    /// <summary>
    /// Any stored text other than "0" counts as true, which is why the bool overload stores its
    /// default as "1" or "0".
    /// </summary>
    public bool Boolean { get { return String != "0"; } }
}
