/*
 * Gives windows opened by UIManager.LoadUI a shared root component. Close hides the window at once
 * and destroys it delay seconds later.
 */
using UnityEngine;

/// <summary>
/// 界面基类：UIManager.LoadUI打开的界面的根组件。
/// </summary>
public class UIBase : MonoBehaviour
{
    protected void Awake()
    {
    }

    protected void Start()
    {
    }

    /// <summary>
    /// 隐藏界面，delay秒后销毁。
    /// </summary>
    public void Close(float delay)
    {
        gameObject.SetActive(false);
        Destroy(gameObject, delay);
    }
}
