/*
 * Opens popups by type. ChangeName loads the change-name window once, fills its input with the
 * first argument and wires its confirm button. args goes into a static field that the load
 * callback reads, so it is set before loading. Confirming saves the name, closes the window and
 * broadcasts the role-creation message.
 */
using UnityEngine;

/// <summary>
/// 弹窗管理。
/// </summary>
public class POPMgr
{
    public enum POPTYPE
    {
        ChangeName,
    }

    static UIChangeName changeName;
    static string[] popArgs;

    /// <summary>
    /// 弹出窗口，args是窗口要显示的内容（改名：随机名字）
    /// </summary>
    public static void POPWindow(POPTYPE type, string[] args)
    {
        popArgs = args;

        switch (type)
        {
            case POPTYPE.ChangeName:
                // A window still held is reused, which skips the load.
                if (changeName != null)
                {
                    OnLoadChangeName(changeName);
                }
                else
                {
                    UIManager.Instance.LoadUI("UI/Prefab/ChangeName", OnLoadChangeName);
                }
                break;
        }
    }

    private static void OnLoadChangeName(UIBase obj)
    {
        changeName = obj as UIChangeName;
        // Only args[0], the suggested name, is used, so args needs at least one element.
        changeName.inputName.value = popArgs[0];
        // Assigning onClick replaces any earlier handler, so reusing the window does not stack
        // confirm calls.
        UIEventListener.Get(changeName.btnConfirm).onClick = OnClickConfirmName;
    }

    /// <summary>
    /// 确定改名：保存名字，创建角色成功
    /// </summary>
    private static void OnClickConfirmName(GameObject go)
    {
        UserMgr.Instance.SetName(changeName.inputName.value);
        changeName.Close(20f);
        // Cleared so the next ChangeName popup loads a new window instead of using the closed one.
        changeName = null;

        // Sent after the name is saved, so listeners already see the new name.
        Messenger.Broadcast("MSG_CREATE_ROLE_SUCCEED");
    }
}
