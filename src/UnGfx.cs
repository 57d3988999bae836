/*
 * Static helpers that convert Unix seconds to local time, count the calendar days between two
 * times, and search a transform tree depth-first by name.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用工具：时间转换、查找节点。
/// </summary>
public static class UnGfx
{
    /// <summary>
    /// Unix时间戳（秒）转本地时间。
    /// </summary>
    public static DateTime ConvertIntDateTime(double seconds)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime();
    }

    /// <summary>
    /// 两个时间相差的天数（按日期算）。
    /// </summary>
    public static int DateDiffDay(DateTime a, DateTime b)
    {
        // Compares dates only: 23:59 on one day and 00:01 on the next differ by 1, and the result
        // is negative when a is earlier.
        return (a.Date - b.Date).Days;
    }

    /// <summary>
    /// 在root下按名字深度查找节点。
    /// </summary>
    public static Transform FindNode(Transform root, string name)
    {
        // Preorder search: the root is tested first, then each child subtree in order, and the
        // first match wins.
        if (root.name == name)
            return root;
        for (int i = 0; i < root.childCount; i++)
        {
            Transform found = FindNode(root.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }
}
