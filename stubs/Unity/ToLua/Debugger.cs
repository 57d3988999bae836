// Stand-in for ToLua's helpers (LuaInterface): Debugger (console logging), NoToLuaAttribute, StringBuilderCache.
using System;
using System.Text;

namespace LuaInterface
{
    public static class Debugger
    {
        public static void Log(string str) { Console.WriteLine(str); }
        public static void Log(string str, object arg0) { Console.WriteLine(string.Format(str, arg0)); }
        /// <summary>
        /// Errors go to the same console output as Log, whereas ToLua sends them to Unity's error
        /// log.
        /// </summary>
        public static void LogError(string str) { Console.WriteLine(str); }
    }

    public class NoToLuaAttribute : Attribute { }

    public static class StringBuilderCache
    {
        [ThreadStatic] static StringBuilder cached;

        public static StringBuilder Acquire(int capacity = 256)
        {
            StringBuilder sb = cached;
            if (sb == null) return new StringBuilder(capacity);
            cached = null;
            sb.Clear();
            return sb;
        }

        public static string GetStringAndRelease(StringBuilder sb)
        {
            string s = sb.ToString();
            cached = sb;
            return s;
        }
    }
}
