/// <summary>
/// 玩家：名字保存在本地存储TFire_UserName下；没有名字的是新玩家。
/// </summary>
public class UserMgr
{
    static UserMgr instance;
    public static UserMgr Instance { get { return instance; } }

    StorageModel model;

    public UserMgr()
    {
        instance = this;
        // Loads the stored name record once; Name and SetName both work on this same model.
        model = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_UserName);
    }

    /// <summary>
    /// 玩家名，没有时为空串。
    /// </summary>
    public string Name { get { return model.SaveValue; } }

    public void SetName(string name)
    {
        model.SaveValue = name;
        // Saved at once, so the name persists; saving an empty name makes IsNewUser true again.
        model.Save();
    }

    public bool IsNewUser()
    {
        return string.IsNullOrEmpty(Name);
    }
}
