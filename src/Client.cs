using UnityEngine;
using System.Collections;
using SimpleSQL;

/// <summary>
/// 游戏入口：Client预制体的根组件，创建并启动各个系统。
/// </summary>
public class Client : LuaClient
{
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        new SqliteMgr(GetComponent<SimpleSQLManager>());
        new DataCenter();
        new LocalStorageMgr();
        new AssetFileMgr();
        new UIManager(transform.Find("UI Root"));
        new SceneMgr(this);
        new Timer();
    }

    void Update()
    {
        Timer.Instance.Tick(Time.deltaTime);
    }

    void OnLevelWasLoaded(int level)
    {
        SceneMgr.Instance.OnLevelWasLoaded(level, luaState.GetFunction("OnLevelWasLoaded"));
    }

    public void LoadFightLevelWasLoaded(int level)
    {
        OnLevelWasLoaded(level);
    }

    protected override void OnDestroy()
    {
        if (SceneMgr.Instance != null)
            SceneMgr.Instance.Dispose();
        if (SqliteMgr.Instance != null)
            SqliteMgr.Instance.Dispose();
        base.OnDestroy();
    }

    public static Coroutine StartMonoCoroutine(IEnumerator routine)
    {
        return Instance.StartCoroutine(routine);
    }

    public static void StopMonoCoroutine(IEnumerator routine)
    {
        Instance.StopCoroutine(routine);
    }

    public static void StopMonoCoroutine(Coroutine routine)
    {
        Instance.StopCoroutine(routine);
    }
}
