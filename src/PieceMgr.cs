/*
 * Shows the piece window, which lists how a material or weapon piece is obtained. Each LoadUI
 * overload records its item or gun and clears the other. Open reuses the loaded window when its
 * kind matches; otherwise it closes it and loads a fresh one. OnLoadPiece then sets the lottery
 * labels and passes the current item or gun to the window. Close shuts the window and forgets it.
 */
using System;

/// <summary>
/// 碎片界面管理：显示材料或武器碎片的获取途径。
/// </summary>
public class PieceMgr
{
    static PieceMgr instance;

    public static PieceMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PieceMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 从碎片界面前往其他界面时调用一次（打开碎片界面的界面设置）
    /// </summary>
    public static Action OnTurnCall;

    private UIPiece piece;
    private Items curItem;
    private GunData curGun;
    /// <summary>
    /// Kind of the held window: true for a gun, false for a material. Meaningful only while piece
    /// is set.
    /// </summary>
    private bool pieceIsGun;

    /// <summary>
    /// 打开材料的碎片界面
    /// </summary>
    public void LoadUI(Items item)
    {
        curItem = item;
        curGun = null;
        Open();
    }

    /// <summary>
    /// 打开武器的碎片界面
    /// </summary>
    public void LoadUI(GunData gun)
    {
        curItem = null;
        curGun = gun;
        Open();
    }

    private void Open()
    {
        // 材料和武器的界面状态不同：种类变了就换一个新界面
        if (piece != null && pieceIsGun != (curGun != null))
        {
            Close();
        }
        // Set after the kind check, so that check compares against the previous kind.
        pieceIsGun = curGun != null;
        if (piece != null)
        {
            // Reuse calls the load handler directly, which re-applies the labels and data.
            OnLoadPiece(piece);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/Piece", OnLoadPiece);
        }
    }

    private void OnLoadPiece(UIBase obj)
    {
        piece = obj as UIPiece;
        // 关闭按钮只隐藏界面，再次打开时重新显示
        piece.gameObject.SetActive(true);
        piece.lotteryName.text = "【幸运抽奖】";
        piece.lotteryTitle.text = "抽奖可获取";
        // A non-null curItem means a material; otherwise the gun is shown, because each LoadUI
        // clears the other field.
        if (curItem != null)
        {
            piece.SetCurItemData(curItem);
        }
        else
        {
            piece.SetCurGunData(curGun);
        }
    }

    public void Close()
    {
        if (piece != null)
        {
            piece.Close(20f);
            // Cleared so the next Open loads a new window.
            piece = null;
        }
    }
}
