/*
 * Builds the two draw tabs at construction, keyed by tab name; Dispose only empties the
 * dictionary.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 抽奖界面的页签数据，按页签名字索引：active1是服务器抽奖（活动类型10），active2是本地抽奖（Lottery表的活动类型）。
/// </summary>
public class Gamble : IDisposable
{
    /// <summary>
    /// 本地抽奖在Lottery表里的活动类型。
    /// </summary>
    public const int LocalActiveType = 1;

    public Dictionary<string, GambleData> GambleDatas;

    public Gamble()
    {
        GambleDatas = new Dictionary<string, GambleData>();
        // The server tab uses activity type 10, and the local tab uses type 1 from the Lottery
        // table.
        GambleDatas.Add("active1", new GambleData((int)tf.EnmActiveType.EnmActiveTypeLottery, GambleWay.Net));
        GambleDatas.Add("active2", new GambleData(LocalActiveType, GambleWay.Local));
    }

    public void Dispose()
    {
        GambleDatas.Clear();
    }
}
