/// <summary>
/// 抽奖方式：网络（服务器抽奖）或本地（按Lottery表权重抽奖）。
/// </summary>
public enum GambleWay
{
    Net,
    Local,
}
