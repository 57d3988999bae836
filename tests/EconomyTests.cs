/*
 * Checks the rules the bag and lottery screens build on by calling the managers directly. This
 * covers goods strings routed to currencies, items, guns and roles, buying with gold or diamonds,
 * SDK pushes, and talent levels and their caps. Each test starts on fresh player data, and
 * GameHost.Restart reloads what was saved to check that it persists. BuyCallbacks records the
 * consume and buy broadcasts a call makes, so tests assert their order and their paid flags.
 */
using System.Collections.Generic;
using Xunit;
using static GameHost;

/// <summary>The rules the screens' jobs rest on: goods routing, buying, the SDK's push, talent caps.</summary>
public class EconomyTests
{
    public EconomyTests()
    {
        GameHost.Start();
    }

    [Fact]
    public void NewPlayerAndAddGoodsRoutesEachTypeAndPersists()
    {
        Assert.True(UserMgr.Instance.IsNewUser());
        Assert.True(GunMgr.Instance.IsEquipGun(1101));
        Assert.True(RoleMgr.Instance.isEquipRole(101) && !RoleMgr.Instance.HaveRole(102));

        // Each entry is type,id,count: six entries, one for each goods type from 0 to 5.
        GoodsFactory.GoodsStandard[] goods = GoodsFactory.GetCostGoods("0,1,100;1,2,20;2,4001,3;3,1102,1;4,102,1;5,1,1");
        GoodsFactory.AddGoods(goods);
        // Adding the third entry again doubles it, so 3 + 3 gives the 6 checked after the restart.
        GoodsFactory.AddGoods(new List<GoodsFactory.GoodsStandard> { goods[2] });
        Assert.Equal(new[] { "金币", "钻石", "技能点", "AK47", "艾米", "10元话费" },
            System.Array.ConvertAll(goods, GoodsFactory.GetGoodsName));
        UserMgr.Instance.SetName("Tom");

        GameHost.Restart();
        Assert.Equal("Tom", UserMgr.Instance.Name);
        Assert.False(UserMgr.Instance.IsNewUser());
        Assert.Equal(100, CurrencyMgr.Instance.Gold);
        Assert.Equal(20, CurrencyMgr.Instance.Diamond);
        Assert.Equal(6, ItemMgr.Instance.GetItemNum(4001));
        // The type-5 entry, whose id is 1, is not stored as item 1.
        Assert.Equal(0, ItemMgr.Instance.GetItemNum(1));
        Assert.True(GunMgr.Instance.HaveGun(1102) && GunMgr.Instance.IsEquipGun(1101));
        Assert.True(RoleMgr.Instance.HaveRole(102) && RoleMgr.Instance.isEquipRole(101));

        GunData gun = GunMgr.Instance.GetGunById(1102);
        GunMgr.Instance.ReplaceGun(gun.UniqueID);
        // Switching the worn role to 102 sticks. The later UseRole(103) names a role that is not
        // owned and leaves 102 worn after the restart.
        RoleMgr.Instance.UseRole(102);
        RoleMgr.Instance.UseRole(103);
        GameHost.Restart();
        Assert.True(GunMgr.Instance.IsEquipGun(1102) && !GunMgr.Instance.IsEquipGun(1101));
        Assert.True(RoleMgr.Instance.isEquipRole(102));
        // A gun that was just bought is not at max.
        Assert.False(GunMgr.Instance.isMaxAll(gun.UniqueID));
    }

    [Fact]
    public void BuyWithEnoughAndTooLittleGoldOrDiamonds()
    {
        // Short of gold: a tip, and the gun's push gift (Gold29) is offered through the SDK, unpaid.
        Assert.Equal(new[] { "52 False" }, BuyCallbacks(() => BuyMgr.Instance.Buy(102, 1, 52)));
        Assert.Equal("金币不足", Text("Tip/content"));
        Assert.False(GunMgr.Instance.HaveGun(1102));

        CurrencyMgr.Instance.AddGold(3500);
        // 3500 gold minus the 3000 price leaves 500, and consume is broadcast before the buy
        // callback.
        Assert.Equal(new[] { "consume True", "102 True" }, BuyCallbacks(() => BuyMgr.Instance.Buy(102, 1)));
        Assert.Equal(500, CurrencyMgr.Instance.Gold);
        Assert.True(GunMgr.Instance.HaveGun(1102));

        CurrencyMgr.Instance.AddDiamond(299);
        // 299 diamonds is one short of the price. With the extra diamond, 300 buys it and leaves
        // 0.
        Assert.Equal(new[] { "53 False" }, BuyCallbacks(() => BuyMgr.Instance.Buy(103, 1)));
        Assert.Equal("钻石不足", Text("Tip/content"));
        CurrencyMgr.Instance.AddDiamond(1);
        Assert.Equal(new[] { "consume True", "103 True" }, BuyCallbacks(() => BuyMgr.Instance.Buy(103, 1)));
        Assert.Equal(0, CurrencyMgr.Instance.Diamond);
        Assert.True(GunMgr.Instance.HaveGun(1103));
    }

    [Fact]
    public void PushUnpaidGivesNothingPaidGivesTheGoods()
    {
        // With no payment queued, the push and the SDK-priced buy each report unpaid and grant
        // nothing.
        Assert.Equal(new[] { "1 False" }, BuyCallbacks(() => BuyMgr.Instance.Push(1, 3)));
        Assert.Equal(new[] { "104 False" }, BuyCallbacks(() => BuyMgr.Instance.Buy(104, 1)));
        Assert.False(RoleMgr.Instance.HaveRole(102) || GunMgr.Instance.HaveGun(1104));

        PaySdk.Billing.PayNextForTest();
        // The single queued payment is spent on this push, so it grants role 102.
        Assert.Equal(new[] { "consume True", "1 True" }, BuyCallbacks(() => BuyMgr.Instance.Push(1, 3)));
        Assert.True(RoleMgr.Instance.HaveRole(102));
        // A push requested by name with no payment queued comes back unpaid.
        Assert.Equal(new[] { "68 False" }, BuyCallbacks(() => SdkSys.Instance.RequestPush("rolePush", 1)));
    }

    [Fact]
    public void TalentsUnlockAndStopAtTheirCaps()
    {
        List<StorageTalentModelData> talents = RoleTalentMgr.Instance.GetRoleTalents(101);
        // On a fresh role 101, talent 1 is at level 1 and the other two are locked at 0.
        Assert.Equal(new[] { 1, 0, 0 }, talents.ConvertAll(t => t.level));
        Assert.False(RoleTalentMgr.Instance.CanUpTalents(101));
        ItemMgr.Instance.AddItem(4001, 1);
        CurrencyMgr.Instance.AddGold(100);
        // Upgrading needs both the item 4001 and the gold. Role 102 still cannot upgrade, since it
        // is not owned.
        Assert.True(RoleTalentMgr.Instance.CanUpTalents(101));
        Assert.False(RoleTalentMgr.Instance.CanUpTalents(102));

        RoleTalentMgr.Instance.UpTalentLevel(101, 5, 1);
        // Raising talent 1 to 5 unlocks talent 2 at level 1.
        Assert.Equal(new[] { 5, 1, 0 }, talents.ConvertAll(t => t.level));
        RoleTalentMgr.Instance.UpTalentLevel(101, 25, 1);
        RoleTalentMgr.Instance.UpTalentLevel(101, 11, 2);
        Assert.True(RoleTalentMgr.Instance.CanUp(101));
        RoleTalentMgr.Instance.UpTalentLevel(101, 6, 3);
        // Requests above the caps (25, 11 and 6) are clamped to 20, 10 and 5.
        Assert.Equal(new[] { 20, 10, 5 }, talents.ConvertAll(t => t.level));
        Assert.False(RoleTalentMgr.Instance.CanUp(101));
        Assert.False(RoleTalentMgr.Instance.CanUpTalents(101));
        Assert.Equal(20, RoleTalentMgr.QueryEquipConfig(1, 20).level);
        // No config exists past a cap, so talent 3 has none at level 6.
        Assert.Null(RoleTalentMgr.QueryEquipConfig(3, 6));

        GameHost.Restart();
        Assert.Equal(new[] { 20, 10, 5 }, RoleTalentMgr.Instance.GetRoleTalents(101).ConvertAll(t => t.level));
    }
}
