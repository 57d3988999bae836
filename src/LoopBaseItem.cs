using UnityEngine;

/// <summary>
/// 循环列表的一行：LoopScrollViewManager用UpdateData给它数据。
/// </summary>
public class LoopBaseItem : MonoBehaviour
{
    void Awake()
    {
        OnAwake();
    }

    /// <summary>
    /// 子类在这里找自己的子物体。
    /// </summary>
    protected virtual void OnAwake()
    {
    }

    /// <summary>
    /// 显示一条数据。
    /// </summary>
    public virtual void UpdateData(object updateData)
    {
    }
}
