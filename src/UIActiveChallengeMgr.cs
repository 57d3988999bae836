/*
 * Opens the seven-day challenge window, reusing it while it is open. It stores the server
 * timestamp passed in and runs the caller's callback after each load or reuse. The window's
 * btnClose child is wired to CloseSelf, which closes the window and clears the reference so the
 * next open loads again.
 */
using System;

/// <summary>
/// 七日挑战界面管理。
/// </summary>
public class UIActiveChallengeMgr
{
    private static UIActiveChallengeMgr instance;

    public static UIActiveChallengeMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIActiveChallengeMgr();
            }
            return instance;
        }
    }

    private UIBase challenge;
    private Action loadFinish;

    /// <summary>
    /// 打开时的服务器时间（unix秒）。
    /// </summary>
    private int curTimestamp;

    /// <summary>
    /// 打开七日挑战界面，打开后调用action。
    /// </summary>
    public void LoadUI(Action action, int timestamp)
    {
        loadFinish = action;
        // Stored on every call, reuse included.
        curTimestamp = timestamp;
        if (challenge != null)
        {
            OnLoadChallenge(challenge);
            return;
        }
        UIManager.Instance.LoadUI("UI/Prefab/ActiveChallenge", OnLoadChallenge);
    }

    private void OnLoadChallenge(UIBase obj)
    {
        challenge = obj;
        // Assigning onClick replaces any earlier handler, so repeated opens do not stack close
        // calls.
        UIEventListener.Get(challenge.transform.Find("btnClose").gameObject).onClick = go => CloseSelf();
        if (loadFinish != null)
        {
            loadFinish();
        }
    }

    public void CloseSelf()
    {
        if (challenge != null)
        {
            challenge.Close(20);
            challenge = null;
        }
    }
}
