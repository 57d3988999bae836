/*
 * Tracks daily sign-in progress kept in local storage and opens and closes the sign-in panel. The
 * first Instance access runs Init. Init reads the stored day count and last sign time and decides
 * isShow from them. AddDay advances and saves the count and timestamp, then clears isShow and
 * refreshes the main menu's side icons. LoadUI and Close form a pair. While the panel is open,
 * LoadUI holds the guide instruction finished and subscribes the panel to GetAwardSuc. Close
 * unsubscribes and resumes the guide.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SignMgr
{

    #region Singleton
    static SignMgr instance;
    public static SignMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SignMgr();
                instance.Init();
            }
            return instance;
        }
    }
    #endregion

    public UISign sign;

    private bool isExist;

    public bool isShow { get; set; }

    public int dayIndex;
    private StorageModel LocalSignDay;

    public void Close()
    {
        if (sign != null)
        {
            sign.Close(20f);
            // Removes the subscription made in loadSign before the reference is dropped.
            LevelRewardActionMgr.GetAwardSuc -= sign.UISucUpdate;
            sign = null;
        }
        isExist = false;

        // Resumes the guide that LoadUI finished, once the panel is gone.
        GuideMgr.Instance.DoInstruction();
    }

    public void LoadUI()
    {
        // isExist blocks a second load while one panel is pending or open.
        if (isExist) return;
        isExist = true;

        UIManager.Instance.LoadUI("UI/Prefab/SignIn", loadSign);
        GuideMgr.Instance.FinishInstruction();
    }

    void loadSign(UIBase obj)
    {
        sign = obj as UISign;
        LevelRewardActionMgr.GetAwardSuc += sign.UISucUpdate;
    }

    public void Init()
    {
        isShow = OverDay();
    }

    public void AddDay()
    {
        dayIndex++;
        LocalSignDay.SaveValue = dayIndex.ToString();
        LocalSignDay.Save();
        LocalSignDay.SaveUpTime(DateTime.Now.ToString());

        isShow = false;
        if (HallSys.Instance.GetUIMainMenu() != null)
        {
            HallSys.Instance.GetUIMainMenu().CheckLeftIcons();
        }
    }

    private bool OverDay()
    {
        LocalSignDay = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SignDay);
        // An empty stored value counts as day 0.
        dayIndex = !string.IsNullOrEmpty(LocalSignDay.SaveValue) ? int.Parse(LocalSignDay.SaveValue) : 0;

        string pastTime = LocalSignDay.LoadUpTime();
        if (pastTime == null || pastTime.Length < 1)
        {
            // With no saved timestamp, the default DateTime value is used so the later conversion
            // still has a parsable time.
            DateTime t = new DateTime();
            pastTime = t.ToString();
        }

        int diff = UnGfx.DateDiffDay(DateTime.Now, Convert.ToDateTime(pastTime));

        // Only a completed cycle hides the panel: dayIndex 7 with diff 1 returns false, dayIndex 7
        // with diff 0 returns true, and dayIndex 3 returns true whatever diff is.
        if (dayIndex >= 7 && diff >= 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Holds DateTime.MinValue until SetToday is called.
    /// </summary>
    protected DateTime today = DateTime.MinValue;
    public void SetToday(DateTime d)
    {
        today = d;
    }
    public DateTime GetToday()
    {
        return today;
    }
}
