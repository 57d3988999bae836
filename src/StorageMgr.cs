/*
 * Opens the armory window and reports whether a gun is for sale. LoadUI stores the callback and
 * loads the window on first use. The callback runs once the window is loaded, or at once if it is
 * already open. CloseSelf closes the window and clears the reference, so the next LoadUI loads it
 * again.
 */
using System;

/// <summary>
/// 军械库管理：打开军械库界面（UIStorage），判断枪能否购买。
/// </summary>
public class StorageMgr
{
    static StorageMgr instance;
    public static StorageMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StorageMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 打开军械库时要显示的页面
    /// </summary>
    public enum StorageShowType
    {
        OPEN_STRENGTHEN = 0,
    }

    public UIStorage storage;
    private Action OnLoadFinish;

    /// <summary>
    /// 打开军械库（已打开则直接用），然后调用onLoaded；showType为StorageShowType
    /// </summary>
    public void LoadUI(Action onLoaded, int showType)
    {
        // Stored so OnLoadStorage can run it when the load calls back. A second call before then
        // replaces the first callback.
        OnLoadFinish = onLoaded;
        if (storage == null)
        {
            UIManager.Instance.LoadUI("UI/Prefab/Storage", OnLoadStorage);
            return;
        }
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }

    void OnLoadStorage(UIBase obj)
    {
        storage = obj as UIStorage;
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }

    /// <summary>
    /// 配置里暂不出售（onSale为0）的枪不能购买
    /// </summary>
    public bool CanBuyThis(int weaponId)
    {
        // Any nonzero onSale in the gun's weapon config counts as buyable.
        return GunMgr.Instance.GetGunById(weaponId).WeaponConfig.onSale != 0;
    }

    public void CloseSelf()
    {
        if (storage != null)
        {
            storage.Close(20);
            // Cleared so the next LoadUI loads a new window instead of using the closed one.
            storage = null;
        }
    }
}
