// Stand-in for ToLua's LuaClient: the MonoBehaviour that creates the main LuaState and runs Lua/Main.lua's Main.
using LuaInterface;
using UnityEngine;

public class LuaClient : MonoBehaviour
{
    public static LuaClient Instance;
    protected LuaState luaState;

    protected virtual void Awake()
    {
        Instance = this;
        luaState = new LuaState();
        luaState.DoFile("Main.lua");
        LuaFunction main = luaState.GetFunction("Main") ?? throw new LuaException("Lua function Main not exists");
        main.Call();
        main.Dispose();
    }

    protected virtual void OnDestroy()
    {
        luaState?.Dispose();
        luaState = null;
        if (Instance == this) Instance = null;
    }

    public static LuaState GetMainState() => Instance == null ? null : Instance.luaState;
}
