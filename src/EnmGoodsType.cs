namespace tf
{
    /// <summary>
    /// 服务器约定的物品ID。
    /// </summary>
    public enum EnmGoodsType
    {
        /// <summary>清凉一夏面包（道具）</summary>
        EnmGoodsTypeCoolSummerLoaf = 6001,
    }
}
