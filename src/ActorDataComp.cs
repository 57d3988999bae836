/// <summary>
/// 角色数据的基类：英雄（PlayerDataComp）和枪（GunData）。
/// </summary>
public class ActorDataComp
{
}
