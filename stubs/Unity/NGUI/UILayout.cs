// Stand-in for NGUI's layout pieces (UIPanel, UIScrollView, UIGrid).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth { get; set; }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    // Lays the active children out in child order, one cell apart along x.
    public virtual void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(i++ * cellWidth, 0f, 0f);
    }
}
