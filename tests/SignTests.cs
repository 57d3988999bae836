/*
 * Tests cover the daily sign-in flow. SignMgr keeps the signed-day count and the last sign time in
 * the TFire_SignDay and TFire_SignDay_UpTime PlayerPrefs keys, and the MainMenu sign button is
 * expected only when isShow is true. GameHost.Restart stands in for a relaunch that keeps
 * PlayerPrefs, so the saved values decide the state after it.
 */
using System;
using UnityEngine;
using Xunit;
using static GameHost;

public class SignTests
{
    public SignTests()
    {
        GameHost.Start();
    }

    [Fact]
    public void NewPlayerSignsClosesAndKeepsTheDay()
    {
        // Guide step 10 plus DoInstruction brings up the guide overlay, which opening SignIn is
        // then expected to hide.
        GuideRecordMgr.Instance.SetGuideStep(10);
        GuideMgr.Instance.DoInstruction();
        HallSys.Instance.ShowMainUI();
        Assert.True(SignMgr.Instance.isShow);
        Assert.NotNull(View("MainMenu/left/btnSign"));

        Click("MainMenu/left/btnSign");
        // Calling LoadUI after the click must not open a second SignIn window.
        SignMgr.Instance.LoadUI();
        Assert.Equal(1, CountViews("SignIn"));
        Assert.False(GuideMgr.Instance.uiGuide.gameObject.activeSelf);
        Assert.Equal("已签到0天", Text("SignIn/lblDays"));
        Click("SignIn/btnSign");
        Assert.Equal(1, SignMgr.Instance.dayIndex);
        Assert.NotNull(View("SignIn/days/day1/signed"));
        Assert.Null(View("SignIn/days/day2/signed"));
        Assert.Equal("已签到1天", Text("SignIn/lblDays"));
        Assert.Null(View("SignIn/btnSign"));
        Assert.False(SignMgr.Instance.isShow);
        Assert.Null(View("MainMenu/left/btnSign"));
        // The count is stored as a string, and the time as a DateTime string that is parsed back
        // and compared by date only.
        Assert.Equal("1", PlayerPrefs.GetString("TFire_SignDay"));
        Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(PlayerPrefs.GetString("TFire_SignDay_UpTime")).Date);

        // Closing is expected to release SignMgr.sign and destroy the view, after which the guide
        // label shows its sign-in prompt.
        Click("SignIn/btnClose");
        Assert.Null(SignMgr.Instance.sign);
        Assert.Null(View("SignIn"));
        Assert.Equal("签到领奖励", Text(GuideMgr.Instance.uiGuide, "content/content_label"));

        // The saved day survives the restart, so the sheet reopens with day 1 already marked.
        GameHost.Restart();
        HallSys.Instance.ShowMainUI();
        Click("MainMenu/left/btnSign");
        Assert.Equal(1, SignMgr.Instance.dayIndex);
        Assert.NotNull(View("SignIn/days/day1/signed"));
    }

    [Theory]
    [InlineData("7", -1, false)]
    [InlineData("7", 0, true)]
    public void EntryAndSignButtonFollowTheSavedDays(string days, int savedDaysAgo, bool entry)
    {
        PlayerPrefs.SetString("TFire_SignDay", days);
        PlayerPrefs.SetString("TFire_SignDay_UpTime", DateTime.Now.AddDays(savedDaysAgo).ToString());
        GameHost.Restart();
        HallSys.Instance.ShowMainUI();
        Assert.Equal(entry, SignMgr.Instance.isShow);
        Assert.Equal(entry, View("MainMenu/left/btnSign") != null);
        // Every day of the sheet signed: no sign button, shown entry or not.
        SignMgr.Instance.LoadUI();
        Assert.Null(View("SignIn/btnSign"));
    }

    [Fact]
    public void SavedDayThatIsNoNumberThrows()
    {
        PlayerPrefs.SetString("TFire_SignDay", "abc");
        GameHost.Restart();
        // Reading the Instance getter parses the saved day, so a non-numeric value surfaces there
        // as a FormatException.
        Assert.Throws<FormatException>(() => SignMgr.Instance);
    }
}
