/// <summary>
/// 剧情进度：玩家所在的剧情关卡id，保存在本地存储TFire_NormalLevel下。
/// </summary>
public class LevelPatternMgr
{
    static LevelPatternMgr instance;
    public static LevelPatternMgr Instance { get { return instance; } }

    /// <summary>第一个剧情关卡</summary>
    public const int FirstNormalLevelID = 1;

    /// <summary>
    /// Shared storage model for TFire_NormalLevel; its value is the level id as a decimal string.
    /// </summary>
    StorageModel model;

    public LevelPatternMgr()
    {
        instance = this;
        model = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_NormalLevel);
    }

    public int GetNormalLevelID()
    {
        // No saved value yet means the player is at level 1.
        return string.IsNullOrEmpty(model.SaveValue) ? FirstNormalLevelID : int.Parse(model.SaveValue);
    }

    public void SetNormalLevelID(int levelId)
    {
        // Writes through immediately, so the next read sees the new id.
        model.SaveValue = levelId.ToString();
        model.Save();
    }
}
