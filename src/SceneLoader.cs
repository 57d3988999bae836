/*
 * Loads a GameObject named after scenePath from an asset file and instantiates it. Awake opens the
 * file, and the open callback starts a coroutine that waits until the file is ready, loads and
 * instantiates the object, notifies the Lua client and then releases the file.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.IO;
using LuaInterface;

public class SceneLoader : MonoBehaviour {

    private static SceneLoader mLoader;
    public static SceneLoader Loader {
        get { return mLoader; }
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    public string scenePath = string.Empty;
    AssetFile loadFile;

    void Awake() {
        mLoader = this;

        loadFile = AssetFileMgr.Instance.Open(scenePath, OnLoad);
    }

    void OnLoad(AssetFile file) {
        StartCoroutine(LoadAsync(file));
    }

    IEnumerator LoadAsync(AssetFile file) {
        while (!file.ready) {
            yield return null;
        }

        // The asset inside the file is named after the path's file name: scenes/level1.bundle
        // gives level1.
        string assetName = Path.GetFileNameWithoutExtension(scenePath);
        var load = file.LoadAsync<GameObject>(assetName);

        yield return load;

        if (load.Current != null) {
            Object asset = (Object)load.Current;
            Instantiate(asset);

            if (LuaClient.Instance != null)
                (LuaClient.Instance as Client).LoadFightLevelWasLoaded(SceneManager.GetActiveScene().buildIndex);
        }
        else {
            Debugger.LogError("Scene Load Fail！！！");
        }

        loadFile.Destroy(false);
    }

    public float GetProgress() {
        if (loadFile != null) {
            // Opening and loading each count for half: progress 1 and loadProgress 0.4 give 0.7,
            // and with no file open it reports 1.
            return loadFile.progress * 0.5f + loadFile.loadProgress * 0.5f;
        }

        return 1;
    }
}
