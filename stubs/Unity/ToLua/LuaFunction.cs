// Stand-in for ToLua's LuaFunction (LuaInterface): a reference to a Lua function, called through KeraLua.
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        int reference;
        int top, argCount;

        internal LuaFunction(LuaState state, int reference) { this.state = state; this.reference = reference; }

        public void BeginPCall()
        {
            top = state.L.GetTop();
            state.L.RawGetInteger(LuaRegistry.Index, reference);
            argCount = 0;
        }

        /// <summary>
        /// Only int arguments can be pushed here; ToLua's LuaFunction has Push overloads for many
        /// types.
        /// </summary>
        public void Push(int n) { state.L.PushInteger(n); argCount++; }

        public void PCall()
        {
            if (state.L.PCall(argCount, -1, 0) != LuaStatus.OK) state.Fail(top);
        }

        public void EndPCall() { state.L.SetTop(top); }

        public void Call() { BeginPCall(); PCall(); EndPCall(); }

        public void Dispose()
        {
            if (reference != 0 && state.L != null) state.L.Unref(LuaRegistry.Index, reference);
            reference = 0;
        }
    }
}
