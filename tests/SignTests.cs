using System;
using UnityEngine;
using Xunit;

public class SignTests
{
    static void NewRun(bool restart)
    {
        if (restart) GameHost.Restart(); else GameHost.Start();
        GuideOverlayTests.ResetLazyMgrs();
    }

    static GameObject Find(string path) { return GameObject.Find("Client/UI Root").transform.Find(path).gameObject; }
    static void Click(string path) { UICamera.Notify(Find(path), "OnClick", null); }

    [Fact]
    public void NewPlayerSignsClosesAndKeepsTheDay()
    {
        NewRun(false);
        CmdTable.Execute("PlayMp3 Audio/Music/Main");
        GuideRecordMgr.Instance.SetGuideStep(10);
        GuideMgr.Instance.DoInstruction();
        HallSys.Instance.ShowMainUI();
        Assert.True(SignMgr.Instance.isShow);
        Assert.True(Find("MainMenu/left/btnSign").activeSelf);

        Click("MainMenu/left/btnSign");
        SignMgr.Instance.LoadUI();
        Assert.Single(GameObject.Find("Client/UI Root").GetComponentsInChildren<UISign>(true));
        Assert.False(GuideMgr.Instance.uiGuide.gameObject.activeSelf);
        Assert.Equal("已签到0天", Find("SignIn/lblDays").GetComponent<UILabel>().text);
        Click("SignIn/btnSign");
        Assert.Equal(1, SignMgr.Instance.dayIndex);
        Assert.True(Find("SignIn/days/day1/signed").activeSelf);
        Assert.False(Find("SignIn/days/day2/signed").activeSelf);
        Assert.Equal("已签到1天", Find("SignIn/lblDays").GetComponent<UILabel>().text);
        Assert.False(Find("SignIn/btnSign").activeSelf);
        Assert.False(SignMgr.Instance.isShow);
        Assert.False(Find("MainMenu/left/btnSign").activeSelf);
        Assert.Equal("1", PlayerPrefs.GetString("TFire_SignDay"));
        Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(PlayerPrefs.GetString("TFire_SignDay_UpTime")).Date);

        Click("SignIn/btnClose");
        Assert.Null(SignMgr.Instance.sign);
        Assert.False(Find("SignIn").activeSelf);
        Assert.Equal("签到领奖励", GuideMgr.Instance.uiGuide.transform.Find("content/content_label").GetComponent<UILabel>().text);

        NewRun(true);
        HallSys.Instance.ShowMainUI();
        Click("MainMenu/left/btnSign");
        Assert.Equal(1, SignMgr.Instance.dayIndex);
        Assert.True(Find("SignIn/days/day1/signed").activeSelf);
        Assert.False(Find("SignIn/btnSign").activeSelf);
    }

    [Theory]
    [InlineData("7", -1, false, false)]
    [InlineData("7", 0, true, false)]
    [InlineData("6", -1, true, true)]
    public void EntryAndSignButtonFollowTheSavedDays(string days, int savedDaysAgo, bool entry, bool canSign)
    {
        NewRun(false);
        PlayerPrefs.SetString("TFire_SignDay", days);
        PlayerPrefs.SetString("TFire_SignDay_UpTime", DateTime.Now.AddDays(savedDaysAgo).ToString());
        NewRun(true);
        HallSys.Instance.ShowMainUI();
        Assert.Equal(entry, SignMgr.Instance.isShow);
        Assert.Equal(entry, Find("MainMenu/left/btnSign").activeSelf);
        SignMgr.Instance.LoadUI();
        Assert.Equal(canSign, Find("SignIn/btnSign").activeSelf);
    }

    [Fact]
    public void SavedDayThatIsNoNumberThrows()
    {
        NewRun(false);
        PlayerPrefs.SetString("TFire_SignDay", "abc");
        NewRun(true);
        Assert.Throws<FormatException>(() => SignMgr.Instance);
    }
}
