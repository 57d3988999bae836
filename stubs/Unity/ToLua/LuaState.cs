// Stand-in for ToLua's LuaState (LuaInterface): a Lua state handed on to KeraLua.
using System;
using System.IO;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public enum LuaGCOptions { LUA_GCCOLLECT = 2 }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public class LuaState : IDisposable
    {
        static readonly KeraLua.LuaFunction print = Print;
        internal Lua L;

        public LuaState()
        {
            L = new Lua(true);
            // print goes to the console here, whereas ToLua routes it to Unity's log.
            L.Register("print", print);
            L.GetGlobal("package");
            L.PushString(Path.Combine(Engine.ResourcesPath, "Lua", "?.lua"));
            L.SetField(-2, "path");
            L.Pop(1);
        }

        // print writes its arguments tab-separated as one console line.
        static int Print(IntPtr state)
        {
            Lua l = Lua.FromIntPtr(state);
            int n = l.GetTop();
            string[] parts = new string[n];
            for (int i = 1; i <= n; i++) parts[i - 1] = l.ToString(i, true);
            Console.WriteLine(string.Join("\t", parts));
            return 0;
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            int top = L.GetTop();
            if (L.LoadString(chunk, chunkName) != LuaStatus.OK || L.PCall(0, 0, 0) != LuaStatus.OK) Fail(top);
        }

        // path is relative to Resources/Lua unless rooted; ".lua" is added when it has no extension.
        public void DoFile(string path)
        {
            string file = Path.IsPathRooted(path) ? path : Path.Combine(Engine.ResourcesPath, "Lua", path);
            if (!Path.HasExtension(file)) file += ".lua";
            DoString(File.ReadAllText(file), "@" + path);
        }

        public LuaFunction GetFunction(string name)
        {
            // Only globals are found, so a dotted table path gives null here, whereas ToLua
            // resolves it.
            if (L.GetGlobal(name) != LuaType.Function) { L.Pop(1); return null; }
            return new LuaFunction(this, L.Ref(LuaRegistry.Index));
        }

        public int LuaGC(LuaGCOptions what, int data = 0) => L.GarbageCollector((LuaGC)what, data);

        internal void Fail(int top)
        {
            string message = L.ToString(-1, false);
            L.SetTop(top);
            throw new LuaException(message);
        }

        public void Dispose()
        {
            L?.Dispose();
            L = null;
        }
    }
}
