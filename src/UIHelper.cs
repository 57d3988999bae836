/*
 * Static NGUI helpers: a child lookup by path, click binding with a single handler, and loading a
 * texture from Resources, which is then either made pixel-perfect or forced to a given size.
 */
using UnityEngine;

/// <summary>
/// 界面工具：查找子节点、点击回调、设置图片。
/// </summary>
public static class UIHelper
{
    public static Transform Child(Transform root, string path)
    {
        return root.Find(path);
    }

    public static void AddClickCallbackSelf(Transform t, UIEventListener.VoidDelegate callback)
    {
        // Assigns rather than adds, so any earlier onClick handler on that object is replaced.
        UIEventListener.Get(t.gameObject).onClick = callback;
    }

    public static void SetTexture(UITexture texture, string path, bool makePixelPerfect = true)
    {
        texture.mainTexture = Resources.Load<Texture>(path);
        if (makePixelPerfect)
            texture.MakePixelPerfect();
    }

    public static void SetTexture(UITexture texture, string path, int width, int height)
    {
        texture.mainTexture = Resources.Load<Texture>(path);
        texture.SetDimensions(width, height);
    }
}
