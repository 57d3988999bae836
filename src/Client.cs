/*
 * Entry component on the Client prefab: Awake builds every manager in dependency order and keeps
 * the object across scene loads. Update drives the shared Timer, and scene loads go to SceneMgr
 * together with the Lua OnLevelWasLoaded function. The static coroutine helpers run routines on
 * this instance.
 */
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
        // SQLite comes first because DataCenter binds its tables in its constructor.
        // LocalStorageMgr must exist before CurrencyMgr, which reads stored balances when it is
        // built.
        new SqliteMgr(GetComponent<SimpleSQLManager>());
        new DataCenter();
        new LocalStorageMgr();
        new UserMgr();
        new ItemMgr();
        new CurrencyMgr();
        new GunMgr();
        new RoleMgr();
        new RoleTalentMgr();
        new LevelPatternMgr();
        new SdkSys();
        new BuyMgr();
        new TipMgr();
        new AssetFileMgr();
        new UIManager(transform.Find("UI Root"));
        new SoundMgr();
        SoundMgr.Instance.Init(transform);
        SoundMgr.Instance.ClipInit();
        new SceneMgr(this);
        new Timer();
        // The server address comes from the ServerUrl setting and falls back to a local address.
        new Net.HttpHelper(CVar.GetSafeCvar("ServerUrl", "http://127.0.0.1:5080/").String);
        new OperateCenter();
        new GuideMgr();
        new HallSys();
        new LevelRewardActionMgr();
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

    /// <summary>
    /// The null checks let teardown run even when a manager was never created.
    /// </summary>
    protected override void OnDestroy()
    {
        if (SceneMgr.Instance != null)
            SceneMgr.Instance.Dispose();
        if (SqliteMgr.Instance != null)
            SqliteMgr.Instance.Dispose();
        if (SoundMgr.Instance != null)
            SoundMgr.Instance.Dispose();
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
