// Stand-in for NGUI's TweenPosition: moves localPosition from `from` to `to` over `duration`, then starts again.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float factor;

    void Update()
    {
        factor += duration > 0f ? Time.deltaTime / duration : 1f;
        float f = factor;
        if (factor >= 1f) { f = 1f; factor %= 1f; }
        transform.localPosition = from + (to - from) * f;
    }
}
