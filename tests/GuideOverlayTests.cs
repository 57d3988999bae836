/*
 * Drives the guide overlay through GuideMgr and checks which child pieces are active, where the
 * tip box and its arrow sit, the texts and the finger animation. Each test records a step in
 * GuideRecordMgr, calls DoInstruction to show the current sub-step and FinishInstruction to close
 * it. Closing a step's last sub-step advances the recorded step. Children are looked up by path
 * under the overlay root.
 */
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>The guide overlay (UIGuide) driven by GuideMgr from the config's rows.</summary>
public class GuideOverlayTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts on a freshly started host
    /// with no guide state carried over.
    /// </summary>
    public GuideOverlayTests()
    {
        GameHost.Start();
    }

    /// <summary>
    /// The step is stored first because DoInstruction reads the recorded step; the returned overlay
    /// is null when nothing was shown, as for step 0 below.
    /// </summary>
    static UIGuide ShowStep(int step)
    {
        GuideRecordMgr.Instance.SetGuideStep(step);
        GuideMgr.Instance.DoInstruction();
        return GuideMgr.Instance.uiGuide;
    }

    static Transform T(UIGuide g, string path) { return g.transform.Find(path); }

    /// <summary>Which of the overlay's pieces are shown (they and their parents below the root active), in a fixed order.</summary>
    static string Shown(UIGuide g)
    {
        string shown = "";
        // activeSelf ignores parents, so tip/arrow counts only while tip is active as well; the
        // other listed pieces sit directly under the root.
        foreach (string p in new[] { "fingers", "bg", "content", "tip", "tip/arrow", "notice", "ef_xiangshang", "ef_dianji_kaihuo",
            "Kuang", "line", "efui_pingmushansuo1", "efui_pingmushansuo2", "efui_pingmushansuo3", "blackbg", "fingersClick" })
            if (T(g, p).gameObject.activeSelf && (p != "tip/arrow" || T(g, "tip").gameObject.activeSelf)) shown += p + " ";
        return shown.Trim();
    }

    /// <summary>
    /// Positions are local to each piece's parent, so the arrow's coordinates are relative to the
    /// tip box; the angle is the arrow's world rotation about z.
    /// </summary>
    static void AssertTip(UIGuide g, float x, float y, float arrowX, float arrowY, float angle)
    {
        Assert.Equal(new Vector3(x, y, 0), T(g, "tip").localPosition);
        Assert.Equal(new Vector3(arrowX, arrowY, 0), T(g, "tip/arrow").localPosition);
        Assert.Equal(angle, T(g, "tip/arrow").eulerAngles.z);
    }

    [Fact]
    public void StepShowsEachSubStepThenMovesOn()
    {
        UIGuide g = ShowStep(10);
        Assert.True(g.gameObject.activeSelf);
        Assert.Equal("fingers bg tip tip/arrow notice efui_pingmushansuo2", Shown(g));
        Assert.Equal(400, T(g, "tip").GetComponent<UISprite>().width);
        Assert.Equal(200, T(g, "tip").GetComponent<UISprite>().height);
        Assert.Equal("点这里开火", Text(g, "tip/tiplabel"));
        Assert.Equal(400, T(g, "tip/tiplabel").GetComponent<UILabel>().width);
        AssertTip(g, 400, -50, -200, 0, 180);
        Assert.Equal("敌人来了", Text(g, "notice/noticebg/Label"));
        TweenPosition tween = T(g, "fingers").GetComponent<TweenPosition>();
        Assert.True(tween.enabled);
        Assert.Equal(new Vector3(0, -100, 0), T(g, "fingers").localPosition);
        Assert.Equal(new Vector3(200, -100, 0), tween.to);

        // Closing the first sub-step hides the overlay but keeps step 10 recorded, because the
        // step still has a second sub-step to show.
        GuideMgr.Instance.FinishInstruction();
        Assert.False(g.gameObject.activeSelf);
        Assert.Equal(10, GuideRecordMgr.Instance.getGuideStep());
        HallSys.Instance.ShowMainUI();
        View("MainMenu/left/btnSign").GetComponent<UIWidget>().pivotOffset = new Vector2(0, 0);
        GuideMgr.Instance.DoInstruction();
        // The second sub-step reuses the same overlay instead of opening another Guide view.
        Assert.Equal(1, CountViews("Guide"));
        // the tip box sits below the main menu's sign-in icon (a 100x100 widget whose bottom-left
        // corner is at the centre)
        Assert.Equal("fingers content tip tip/arrow blackbg", Shown(g));
        AssertTip(g, 132, -150, -82, 50, 90);
        Assert.Equal("签到领奖励", Text(g, "content/content_label"));
        Assert.Equal(350, T(g, "content/content_label").GetComponent<UILabel>().width);
        Assert.Equal(new Vector3(-370, 0, 0), T(g, "content").localPosition);
        Assert.Equal(new Vector3(-200, -60, 0), T(g, "content/man_head").localPosition);
        Assert.False(tween.enabled);
        Assert.Equal(new Vector3(150, 80, 0), T(g, "fingers").localPosition);
        Engine.Frames(80);
        Assert.True(T(g, "content").gameObject.activeSelf);
        // Shown again within the 3 s: the box stays its own full 3 s.
        GuideMgr.Instance.DoInstruction();
        Engine.Frames(80);
        Assert.True(T(g, "content").gameObject.activeSelf);
        Engine.Frames(15);
        Assert.Equal("fingers tip tip/arrow blackbg", Shown(g));

        // Finishing the last sub-step advances the recorded step from 10 to 11.
        GuideMgr.Instance.FinishInstruction();
        Assert.Equal(11, GuideRecordMgr.Instance.getGuideStep());
    }

    [Fact]
    public void TipBoxFollowsA3DObjectAndEachArrowType()
    {
        // The tip box is expected at this scene object's world position, (100, 50, 0).
        new GameObject("Target").transform.position = new Vector3(100, 50, 0);
        UIGuide g = ShowStep(11);
        Assert.Equal("fingers tip efui_pingmushansuo3", Shown(g));
        Assert.Equal(new Vector3(-150, 80, 0), T(g, "fingers").localPosition);
        Assert.Equal(new Vector3(100, 50, 0), T(g, "tip").localPosition);

        GuideMgr.Instance.FinishInstruction();
        // One row per following sub-step: tip x, tip y, arrow x, arrow y and arrow angle, one
        // arrow direction per row.
        float[][] expected = { new float[] { -200, 0, 100, 0, 0 }, new float[] { -32, -150, 32, 50, 90 },
            new float[] { 32, 150, -32, -50, -90 }, new float[] { -32, 150, 32, -50, -90 } };
        foreach (float[] e in expected)
        {
            GuideMgr.Instance.DoInstruction();
            Assert.Equal("tip tip/arrow", Shown(g));
            AssertTip(g, e[0], e[1], e[2], e[3], e[4]);
            GuideMgr.Instance.FinishInstruction();
        }
        Assert.Equal(13, GuideRecordMgr.Instance.getGuideStep());
        // Step 13 shows nothing: after this the overlay is hidden and finishing leaves the
        // recorded step at 13.
        GuideMgr.Instance.DoInstruction();
        GuideMgr.Instance.FinishInstruction();
        Assert.False(g.gameObject.activeSelf);
        Assert.Equal(13, GuideRecordMgr.Instance.getGuideStep());
    }

    [Fact]
    public void NoRowNoOverlayInitHidesClearDestroys()
    {
        // At step 0 no overlay is created, and FinishInstruction leaves the step at 0.
        UIGuide g = ShowStep(0);
        Assert.Null(g);
        GuideMgr.Instance.FinishInstruction();
        Assert.Equal(0, GuideRecordMgr.Instance.getGuideStep());

        g = ShowStep(10);
        g.InitUI();
        Assert.False(g.gameObject.activeSelf);
        Assert.Equal("", Shown(g));
        g.ClearUI();
        // ClearUI destroys the overlay; after one frame Unity's overloaded == reports the
        // destroyed object as null, which a plain reference check would not.
        Engine.Frame();
        Assert.True(g == null);
        // DoInstruction then builds and shows a new overlay for step 10.
        GuideMgr.Instance.DoInstruction();
        Assert.True(GuideMgr.Instance.uiGuide != null && GuideMgr.Instance.uiGuide.gameObject.activeSelf);
    }
}
