using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void LoadLevelGoesThroughTheLoadingSceneToMain()
    {
        GameHost.Start();
        bool complete = false;
        Messenger.AddListener("MSG_HIDE_LEVEL_LOADING_COMPLETE", () => complete = true);
        GameObject kept = new GameObject("kept");
        SceneMgr.Instance.AddAutoDestruct(kept);

        CmdTable.Execute("LoadLevel Main");
        GameObject loading = GameObject.Find("Client/UI Root/Loading");
        Assert.NotNull(loading);
        Assert.True(UIManager.Instance.IsBlocked);
        CmdTable.Execute("LoadLevel Login");

        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("OnLevelWasLoaded 1", GameHost.Output.ToString());
        Assert.False(UIManager.Instance.IsBlocked);
        Assert.True(kept == null);

        GameHost.RunUntil(() => complete);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, loading.transform.Find("progress").GetComponent<UISlider>().value);
        Assert.False(loading.activeSelf);
        Assert.Contains("OnLevelWasLoaded 3", GameHost.Output.ToString());
        Assert.DoesNotContain("Login", GameHost.Output.ToString());
        Assert.True(UICamera.list[0].allowMultiTouch);
        Assert.True(DG.Tweening.DOTween.initialized);
        Assert.Equal(3, SceneMgr.Instance.GetCurLevelId());
    }

    [Fact]
    public void LoadLevelWithoutANameDoesNothing()
    {
        GameHost.Start();
        CmdTable.Execute("LoadLevel");
        CmdTable.Execute("NoSuchCommand x");
        Engine.Frames(3);
        Assert.Null(GameObject.Find("Client/UI Root/Loading"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("NoSuchCommand", GameHost.Output.ToString());
    }

    [Fact]
    public void ZipLevelFromABundleCountsAsLevelThree()
    {
        GameHost.Start();
        SceneMgr.Instance.LoadZipLevel("Level01");
        GameObject loading = GameObject.Find("Client/UI Root/Loading");
        GameHost.RunUntil(() => SceneManager.GetActiveScene().name == "Level01");
        Engine.Frame();
        Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, SceneMgr.Instance.GetCurLevelId());
        Assert.Contains("OnLevelWasLoaded 3", GameHost.Output.ToString());
        SceneMgr.Instance.CloseUILoading();
        Assert.False(loading.activeSelf);
    }

    [Fact]
    public void SceneLoaderInstantiatesItsPrefabAndTellsTheLevel()
    {
        GameHost.Start();
        SceneManager.LoadScene("Fight");
        Engine.Frame();
        GameObject go = new GameObject("loader");
        go.SetActive(false);
        SceneLoader loader = go.AddComponent<SceneLoader>();
        loader.scenePath = "UI/Prefab/Loading";
        Assert.Equal(1f, loader.GetProgress());

        go.SetActive(true);
        Assert.Same(loader, SceneLoader.Loader);
        Engine.Frames(3);
        Assert.NotNull(GameObject.Find("Loading(Clone)"));
        Assert.Equal(1f, loader.GetProgress());
        Assert.Equal(2, Count(GameHost.Output.ToString(), "OnLevelWasLoaded 5"));
    }

    static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }
}
