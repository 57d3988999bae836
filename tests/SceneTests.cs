/*
 * Tests drive scene loading through the shared GameHost, which each test class's constructor
 * starts. They trigger loads with console commands through CmdTable or with direct SceneMgr calls.
 * They then advance the engine with Engine.Frame, Engine.Frames or Wait, and inspect the active
 * scene, the Loading view, the UI block flag and the captured Output log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameHost;

public class SceneTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a freshly started host.
    /// </summary>
    public SceneTests()
    {
        GameHost.Start();
    }

    [Fact]
    public void LoadLevelGoesThroughTheLoadingSceneToMain()
    {
        bool complete = false;
        Messenger.AddListener("MSG_HIDE_LEVEL_LOADING_COMPLETE", () => complete = true);
        GameObject kept = new GameObject("kept");
        // Registering the object for auto-destruct lets the test later see it destroyed by the
        // scene change; Unity's overloaded == makes a destroyed object compare equal to null.
        SceneMgr.Instance.AddAutoDestruct(kept);

        CmdTable.Execute("LoadLevel Main");
        GameObject loading = View("Loading");
        Assert.NotNull(loading);
        Assert.True(UIManager.Instance.IsBlocked);
        // A second LoadLevel issued while the first is still running is expected to be ignored,
        // which the later check that Login never reaches Output confirms.
        CmdTable.Execute("LoadLevel Login");

        // One frame in, the expected active scene is the intermediate build index 1, and the UI
        // block is expected to be lifted again.
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("OnLevelWasLoaded 1", Output.ToString());
        Assert.False(UIManager.Instance.IsBlocked);
        Assert.True(kept == null);

        // Wait polls until the completion message fires; only then should build index 3 be active,
        // with the progress slider at 1 and the Loading view hidden.
        Wait(() => complete);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, loading.transform.Find("progress").GetComponent<UISlider>().value);
        Assert.False(loading.activeSelf);
        Assert.Contains("OnLevelWasLoaded 3", Output.ToString());
        Assert.DoesNotContain("Login", Output.ToString());
        Assert.True(UICamera.list[0].allowMultiTouch);
        Assert.True(DG.Tweening.DOTween.initialized);
        Assert.Equal(3, SceneMgr.Instance.GetCurLevelId());
    }

    [Fact]
    public void LoadLevelWithoutANameDoesNothingAndAnUnknownCommandIsReported()
    {
        // A LoadLevel with no argument must leave build index 0 active and open no Loading view,
        // while the unknown command name is expected to be echoed to Output.
        CmdTable.Execute("LoadLevel");
        CmdTable.Execute("NoSuchCommand x");
        Engine.Frames(3);
        Assert.Null(View("Loading"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("NoSuchCommand", Output.ToString());
    }

    [Fact]
    public void ZipLevelFromABundleCountsAsLevelThree()
    {
        SceneMgr.Instance.LoadZipLevel("Level01");
        // A second call while the first loads is ignored.
        SceneMgr.Instance.LoadZipLevel("Level02");
        // Only one Loading view exists after both calls.
        Assert.Equal(1, CountViews("Loading"));
        Wait(() => SceneManager.GetActiveScene().name == "Level01");
        Engine.Frame();
        // Unity reports build index -1 for a scene loaded from an asset bundle, yet GetCurLevelId
        // is still expected to map it to 3.
        Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, SceneMgr.Instance.GetCurLevelId());
        Assert.Contains("OnLevelWasLoaded 3", Output.ToString());
    }

    [Fact]
    public void SceneLoaderInstantiatesItsPrefabAndTellsTheLevel()
    {
        SceneManager.LoadSceneAsync("Fight");
        Engine.Frame();
        GameObject go = new GameObject("loader");
        // Adding the component to an inactive object holds back its Awake, so scenePath can be set
        // first; progress already reads 1 before anything loads.
        go.SetActive(false);
        SceneLoader loader = go.AddComponent<SceneLoader>();
        loader.scenePath = "UI/Prefab/Loading";
        Assert.Equal(1f, loader.GetProgress());

        go.SetActive(true);
        Engine.Frames(3);
        Assert.NotNull(GameObject.Find("Loading(Clone)"));
        Assert.Equal(1f, loader.GetProgress());
        // Splitting on the marker and subtracting one counts its occurrences, and the test expects
        // exactly two level-5 load messages.
        Assert.Equal(2, Output.ToString().Split("OnLevelWasLoaded 5").Length - 1);
    }
}
