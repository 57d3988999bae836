/*
 * Drives scene changes through an intermediate scene at build index 1 while a loading UI shows
 * progress, and tells a Lua function after each load. LoadLevel or LoadZipLevel blocks input,
 * opens the Loading prefab, switches to scene 1 and stores the real load step in GoLevel. When
 * OnLevelWasLoaded then reports level 1, it runs the callback, destroys registered objects, forces
 * Lua, asset and managed garbage collection, unblocks input and runs GoLevel. CoLoadingLevel then
 * loads the target asynchronously and drives the slider, while the loading flag rejects
 * overlapping requests until the loading UI closes.
 */
using UnityEngine;
using LuaInterface;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
/// <summary>
/// 场景管理。
/// </summary>
public class SceneMgr
{
    /// <summary>
    /// Level id last reported to OnLevelWasLoaded; a reported -1 is stored as 3, and a reported 0
    /// resets it to 0.
    /// </summary>
    private int curLevel = 0;
    /// <summary>
    /// Set by LoadLevel and LoadZipLevel and cleared only when the loading UI closes, so any load
    /// request made in between is dropped.
    /// </summary>
    private bool loading = false;
    private LuaState lua = null;
    private MonoBehaviour mb = null;
    /// <summary>
    /// Asset file of a level opened by LoadZipLevel; it is released with UnLoad(false) when the
    /// next level other than 0 or 1 is reported.
    /// </summary>
    private AssetFile file = null;
    private UISlider slider = null;
    private UIBase uiLoading = null;
    /// <summary>
    /// Deferred second step of a load, set once the loading UI is ready, invoked from
    /// OnLevelWasLoaded(1) and then cleared.
    /// </summary>
    private System.Action GoLevel = null;
    /// <summary>
    /// Objects destroyed by Collect, which runs on reaching the intermediate scene and at Dispose.
    /// </summary>
    private List<GameObject> autoDestroy = new List<GameObject>();

    public SceneMgr(MonoBehaviour mb)
    {
        Instance = this;
        lua = LuaClient.GetMainState();
        this.mb = mb;
        // Waits until AssetFileMgr is ready before building UIBlocking, so the constructor itself
        // returns without waiting.
        mb.StartCoroutine(LoadBlocking());
        CmdTable.RegisterCommand("LoadLevel", CmdLoadLevel);
        Debugger.Log("SceneMgr start");
    }
    public static SceneMgr Instance { get; private set; }
    private void CmdLoadLevel(params string[] args)
    {
        // args[1] is taken as the scene name, and a command with fewer than two arguments is
        // ignored.
        if (args.Length < 2)
            return;
        LoadLevel(args[1]);
    }
    IEnumerator LoadBlocking()
    {
        while (!AssetFileMgr.Instance.IsReady)
        {
            yield return null;
        }

        UIBlocking block = new UIBlocking();
        block.Init();
    }
    void CallFunction(LuaFunction func, int level)
    {
        func.BeginPCall();
        func.Push(level);
        func.PCall();
        func.EndPCall();
    }
    public void Dispose()
    {
        Collect();
        Instance = null;
        mb = null;
        Debugger.Log("SceneMgr destroy");
    }
    /// <summary>
    /// 场景加载后回调，当level=1时显示loading进度
    /// </summary>
    /// <param name="level"></param>
    /// <param name="func"></param>
    public void OnLevelWasLoaded(int level, LuaFunction func)
    {
        // Multi-touch is turned off for every load and turned back on only for levels 3 and above.
        UICamera.list[0].allowMultiTouch = false;
        if (level == 1)
        {
            CallFunction(func, level);
            // Runs after the Lua callback, so objects from the previous scene registered via
            // AddAutoDestruct are gone before Lua, asset and managed collection.
            Collect();
            lua.LuaGC(LuaGCOptions.LUA_GCCOLLECT, 0);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            UIManager.Instance.BlockInput(false);
            GoLevel();
            GoLevel = null;
        }
        else if (level != 0)
        {
            // For example, level -1 becomes curLevel 3, which passes the check below and is what
            // the Lua function receives, while the log still prints -1.
            curLevel = level == -1 ? 3 : level;
            if (file != null)
            {
                file.UnLoad(false);
                file = null;
            }
            if(curLevel >= 3){
                DOTween.Init();
                UICamera.list[0].allowMultiTouch = true;
            }
            CallFunction(func, curLevel);
            Debugger.Log("level loaded: {0}", level);
        }
        else
        {
            curLevel = 0;
        }
    }

    /// <summary>
    /// 当场景和关卡都加载完成才能算加载完成,被LoadLevel调用，该字符串是带路径的名字，不是资源文件的名字
    /// </summary>
    /// <param name="name"></param>
    IEnumerator CoLoadingLevel(string name)
    {
        //等待一帧
        yield return null;

        AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
        float progress = 0;

        // These four scenes close the loading UI here. Any other name is treated as a level whose
        // SceneLoader drives the rest of the bar, and the UI is left for CloseUILoading.
        if (name.Equals("Login") || name.Equals("Main") || name.Equals("Empty") || name.Equals("Fight"))
        {
            while (slider.value < 1 || ao.progress < 1)
            {
                // The bar advances by twice the unscaled frame time but never past the real
                // progress, so it takes at least half a second to fill; at 60 fps each frame adds
                // about 0.033.
                progress += Time.unscaledDeltaTime * 2;
                float p = Mathf.Min(progress, ao.progress);
                slider.value = p;
                yield return null;
            }
            slider.value = 1;
            loading = false;
            uiLoading.Close(20);
            uiLoading = null;

            Messenger.Broadcast("MSG_HIDE_LEVEL_LOADING_COMPLETE");
        }
        else
        {
            while (!ao.isDone)
            {
                progress += Time.unscaledDeltaTime * 2;
                // Scene loading fills only the first half of the bar. SceneLoader's progress
                // covers the rest and is held at no less than 0.5, so the bar never moves back.
                float p = Mathf.Min(progress, ao.progress, 0.5f);
                slider.value = p;
                yield return null;
            }
            // Without a SceneLoader the coroutine ends with the bar at most 0.5 and the loading UI
            // still open.
            if (SceneLoader.Loader != null)
            {
                while (SceneLoader.Loader.GetProgress() < 1 || slider.value < 1)
                {
                    progress += Time.unscaledDeltaTime * 2;
                    float p = Mathf.Min(progress, Mathf.Max(SceneLoader.Loader.GetProgress(), 0.5f));
                    slider.value = p;
                    yield return null;
                }
            }
        }
    }
    void OnLoadLevelAsset(AssetFile file)
    {
        this.file = file;
        // The scene is loaded by the asset file's name, not by the name passed to LoadZipLevel.
        mb.StartCoroutine(CoLoadingLevel(file.name));
    }
    public void LoadZipLevel(string name)
    {
        if (loading)
            return;
        loading = true;
        System.Action<UIBase> call = ui =>
        {
            InitLoadIng(ui, name);
            // Loaded synchronously; its later OnLevelWasLoaded report with level 1 is what
            // triggers GoLevel.
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            GoLevel = () =>
            {
                AssetFileMgr.Instance.Open(name, OnLoadLevelAsset);
            };
        };
        UIManager.Instance.BlockInput(true);
        UIManager.Instance.LoadUI("UI/Prefab/Loading", call);
    }
    void InitLoadIng(UIBase ui, string name)
    {
        uiLoading = ui;
        Transform trans = UnGfx.FindNode(ui.transform, "progress");
        slider = trans.gameObject.GetComponent<UISlider>();
        slider.value = 0;

        // The Login loading screen hides the progress node, though the slider behind it is still
        // driven.
        if (name == "Login")
        {
            trans.gameObject.SetActive(false);
        }
    }
    public void CloseUILoading()
    {
        // Does nothing when no loading UI is open; otherwise it closes the UI the same way the
        // fixed-scene path of CoLoadingLevel does.
        if (uiLoading != null)
        {

            slider.value = 1;
            loading = false;
            uiLoading.Close(20);
            uiLoading = null;
        }
    }
    /// <summary>
    /// 加载场景，name可以是关卡ID(字符串方式)或源镜名字
    /// （1）Empty = Level.Empty是空关卡，不含任何东西。
    /// （2）为登录和关卡选择：Login、Main。
    /// （3）关卡：LevelIndex枚举里的。
    /// </summary>
    /// <param name="name"></param>
    public void LoadLevel(string name)
    {
        if (loading) return;
        loading = true;

        System.Action<UIBase> call = ui =>
        {
            InitLoadIng(ui, name);
            UnityEngine.SceneManagement.SceneManager.LoadScene(1); //silence game
            GoLevel = () =>
            {
                mb.StartCoroutine(CoLoadingLevel(name));
            };
        };
        UIManager.Instance.BlockInput(true);
        UIManager.Instance.LoadUI("UI/Prefab/Loading", call);
    }
    public int GetCurLevelId()
    {
        return curLevel;
    }
    // 一次性生命周期是下次关卡时销毁
    public void AddAutoDestruct(GameObject obj)
    {
        autoDestroy.Add(obj);
    }
    public void RemoveAutoDestruct(GameObject obj)
    {
        autoDestroy.Remove(obj);
    }
    void Collect()
    {
        for (int i = 0; i < autoDestroy.Count; ++i)
        {
            Object.Destroy(autoDestroy[i]);
        }
        autoDestroy.Clear();
    }
}
