/*
 * Central UI service, built once with the UI root; the constructor publishes it as Instance, which
 * is null until then. LoadUI opens a prefab through AssetFileMgr, instantiates it under the root
 * with the asset's name, and passes its UIBase to the callback. BlockInput records the state even
 * before the blocking layer exists.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面管理：打开界面，屏蔽输入。
/// </summary>
public class UIManager
{
    static UIManager instance;
    public static UIManager Instance { get { return instance; } }

    public GameObject blocking;
    bool blocked;
    Transform root;

    public UIManager(Transform uiRoot)
    {
        instance = this;
        root = uiRoot;
    }

    /// <summary>
    /// 通过AssetFileMgr打开界面，挂在UI Root下，再把它的UIBase交给回调。
    /// </summary>
    public void LoadUI(string path, Action<UIBase> onLoaded)
    {
        AssetFileMgr.Instance.Open(path, file =>
        {
            GameObject go = UnityEngine.Object.Instantiate(file.mainAsset, root) as GameObject;
            go.name = file.name;
            if (onLoaded != null)
                onLoaded(go.GetComponent<UIBase>());
        });
    }

    /// <summary>
    /// 显示或隐藏屏蔽层（UIBlocking.Init创建）。
    /// </summary>
    public void BlockInput(bool block)
    {
        blocked = block;
        if (blocking != null)
            blocking.SetActive(block);
    }

    public bool IsBlocked { get { return blocked; } }
}
