/*
 * Marquee driven by static flags: the caller sets stopIndex and isRun, and Update advances the
 * highlight one cell per frame. A run ends by keeping the final cell lit and raising
 * MarqueePlayOver.
 */
using System;
using UnityEngine;

/// <summary>
/// 抽奖跑马灯：isRun时每帧把高亮移到下一格，至少转满一圈后停在stopIndex格，
/// 该格的高亮留在lastEffect，然后清isRun并发出MarqueePlayOver。
/// </summary>
public class GambleEffect : MonoBehaviour
{
    public static bool isRun;
    public static int stopIndex;
    public static GameObject lastEffect;
    public static event Action MarqueePlayOver;

    private GameObject[] effects;
    private int curIndex = -1;
    private int steps;

    private void Awake()
    {
        isRun = false;
        lastEffect = null;
        Transform grid = transform.Find("items");
        effects = new GameObject[grid.childCount];
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i] = grid.GetChild(i).Find("effect").gameObject;
        }
    }

    private void Update()
    {
        if (!isRun)
            return;

        if (curIndex >= 0)
        {
            effects[curIndex].SetActive(false);
        }
        curIndex = (curIndex + 1) % effects.Length;
        effects[curIndex].SetActive(true);
        steps++;

        // With 8 cells and stopIndex 3, a first run lights cells 0 through 7 and then 0 to 3,
        // stopping at step 12; a later run continues from the last lit cell.
        if (steps > effects.Length && curIndex == stopIndex)
        {
            lastEffect = effects[curIndex];
            steps = 0;
            isRun = false;
            if (MarqueePlayOver != null)
                MarqueePlayOver();
        }
    }
}
