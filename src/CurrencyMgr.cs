/// <summary>
/// 货币：金币和钻石，分别保存在本地存储TFire_Gold和TFire_Diamond下。
/// </summary>
public class CurrencyMgr
{
    /// <summary>
    /// Keeps gold and diamond as decimal strings in two local-storage models fetched once in the
    /// constructor. Every read parses the string, and every change writes and saves it at once, so
    /// LocalStorageMgr must be created first.
    /// </summary>
    static CurrencyMgr instance;
    public static CurrencyMgr Instance { get { return instance; } }

    StorageModel goldModel;
    StorageModel diamondModel;

    public CurrencyMgr()
    {
        instance = this;
        goldModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Gold);
        diamondModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Diamond);
    }

    public int Gold { get { return Read(goldModel); } }
    public int Diamond { get { return Read(diamondModel); } }

    /// <summary>
    /// The stored balance is read fresh on each check, and nothing is held back between this check
    /// and the later UseGold.
    /// </summary>
    public bool CanCostGold(int num)
    {
        return Gold >= num;
    }

    public bool CanCostDiamond(int num)
    {
        return Diamond >= num;
    }

    public void AddGold(int num)
    {
        Write(goldModel, Gold + num);
    }

    public void AddDiamond(int num)
    {
        Write(diamondModel, Diamond + num);
    }

    /// <summary>
    /// 花金币（调用前用CanCostGold检查），最少剩0。
    /// </summary>
    public void UseGold(int num)
    {
        // Clamps at zero: spending 50 from 30 gold stores 0 rather than -20.
        Write(goldModel, System.Math.Max(0, Gold - num));
    }

    public void UseDiamond(int num)
    {
        Write(diamondModel, System.Math.Max(0, Diamond - num));
    }

    static int Read(StorageModel model)
    {
        // A null or empty value reads as 0; text that is not a whole number makes int.Parse throw.
        return string.IsNullOrEmpty(model.SaveValue) ? 0 : int.Parse(model.SaveValue);
    }

    static void Write(StorageModel model, int value)
    {
        model.SaveValue = value.ToString();
        model.Save();
    }
}
