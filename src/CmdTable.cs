/*
 * Maps command names to handlers and dispatches typed lines to them; each handler receives the
 * whole split line, with its own name at args[0].
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 控制台命令表：系统注册命令，输入的一行按空格拆开后交给同名命令。
/// </summary>
public static class CmdTable
{
    static Dictionary<string, Action<string[]>> commands = new Dictionary<string, Action<string[]>>();

    public static void RegisterCommand(string name, Action<string[]> handler)
    {
        // Registering the same name again replaces the earlier handler.
        commands[name] = handler;
    }

    /// <summary>
    /// 执行一行命令，args[0]是命令名。未知命令只提示。
    /// </summary>
    public static void Execute(string line)
    {
        // Runs of spaces and tabs collapse, so "give  gold\t10" splits into give, gold and 10.
        string[] args = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0)
            return;
        Action<string[]> handler;
        if (commands.TryGetValue(args[0], out handler))
            handler(args);
        else
            Debug.Log("未知命令: " + args[0]);
    }
}
