/*
 * Wraps one Resources path as an already loaded bundle: the constructor loads the main asset
 * synchronously and marks the bundle ready. Named assets load from paths under it. UnLoad removes
 * the file from AssetFileMgr, so the next Open of that path builds a fresh one.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 一个打开的资源包：主资源和包内按名字加载的资源。
/// </summary>
public class AssetFile
{
    public int id;
    public string name;
    public string path;
    public bool ready;
    public float progress;
    public float loadProgress;
    public Object mainAsset;

    public AssetFile(int id, string path)
    {
        this.id = id;
        this.path = path;
        name = Path.GetFileName(path);
        mainAsset = Resources.Load(path);
        progress = 1;
        ready = true;
    }

    public bool IsReady()
    {
        return ready;
    }

    public T Load<T>(string assetName) where T : Object
    {
        T asset = Resources.Load<T>(path + "/" + assetName);
        // Falls back to the main asset when the path has no such child and the requested name is
        // the file name itself, e.g. path UI/Shop asking for Shop.
        if (asset == null && assetName == name)
            asset = mainAsset as T;
        loadProgress = 1;
        return asset;
    }

    public IEnumerator LoadAsync<T>(string assetName) where T : Object
    {
        yield return Load<T>(assetName);
    }

    public void UnLoad(bool unloadAllLoadedObjects)
    {
        if (unloadAllLoadedObjects && mainAsset != null)
            Resources.UnloadAsset(mainAsset);
        mainAsset = null;
        ready = false;
        AssetFileMgr.Instance.Close(this);
    }

    public void Destroy(bool unloadAllLoadedObjects)
    {
        UnLoad(unloadAllLoadedObjects);
    }
}
