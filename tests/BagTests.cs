/*
 * Drives the level view's hero and gun toggles, the bag list they open, and the recommendation
 * pop-up through simulated taps, then checks which row buttons show and what the player owns or
 * wears. The constructor starts the game on fresh player data and loads the level view for each
 * test, so tests share no state. Rows are found by their object name, which is the hero or gun id.
 * A purchase paid through the SDK succeeds only after PayNextForTest, so each SDK buy is tapped
 * once unpaid and once paid.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>The bag list opened from the level view's toggles, and the gun recommendation pop-up.</summary>
public class BagTests
{
    public BagTests()
    {
        GameHost.Start();
        // Every Level path resolves under LevelCommon, so the level view must be loaded before any
        // test taps its toggles.
        UILevelCommonMgr.Instance.LoadUI(null);
    }

    static Transform Level(string path) { return View("LevelCommon/" + path).transform; }
    static Transform Row(int id) { return View("BagCommon/ScrollView/Grid/" + id).transform; }
    /// <summary>
    /// Counts only active rows, because the grid keeps rows left over from a longer list and hides
    /// them; a plain child count would stay at the longest list seen.
    /// </summary>
    static int Rows() { return View("BagCommon/ScrollView/Grid").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf); }
    static string Sprite(Transform t, string path) { return t.Find(path).GetComponent<UISprite>().spriteName; }
    static bool On(Transform t) { return t.GetComponent<UIToggle>().value; }

    [Fact]
    public void HeroListBuyWearMaxCloseAndStrengthen()
    {
        Click(Level("btnHeroes"));
        // Cast covers every child, active or hidden, so this checks the order and ids of the hero
        // rows and not only how many are visible.
        Assert.Equal("101 102 103 104", string.Join(" ", View("BagCommon/ScrollView/Grid").transform.Cast<Transform>().Select(t => t.name)));
        // On fresh data hero 101 is the one worn, so it shows undress and strengthen while its
        // piece bar (mat) and MAX stay hidden.
        Assert.True(Shown(Row(101), "btn_undress", "btnStrengthen") && Hidden(Row(101), "btn_dress", "btnBuy", "sprMax", "mat"));
        Assert.True(Shown(Row(102), "btnBuy") && Hidden(Row(102), "btn_dress", "btnStrengthen"));
        Assert.Equal("650 6 rmb", Text(Row(102), "lbl_fight") + " " + Text(Row(102), "btnBuy/lblPrice") + " " + Sprite(Row(102), "btnBuy/Sprite"));

        // Heroes are bought through the SDK (unpaid: nothing); then worn.
        Click(Row(102), "btnBuy");
        // The first tap reaches the SDK with no payment queued, so no role is granted.
        Assert.False(RoleMgr.Instance.HaveRole(102));
        PaySdk.Billing.PayNextForTest();
        Click(Row(102), "btnBuy");
        Assert.True(Shown(Row(102), "btn_dress", "btnStrengthen") && Hidden(Row(102), "btnBuy"));
        Click(Row(102), "btn_dress");
        // Only one hero is worn at a time: wearing 102 turns 101's button back to dress.
        Assert.True(RoleMgr.Instance.isEquipRole(102) && Shown(Row(102), "btn_undress") && Shown(Row(101), "btn_dress"));

        // Every talent at its cap: MAX instead of strengthen.
        RoleTalentMgr.Instance.UpTalentLevel(101, 20, 1);
        RoleTalentMgr.Instance.UpTalentLevel(101, 10, 2);
        RoleTalentMgr.Instance.UpTalentLevel(101, 5, 3);
        // The talents were changed outside the bag, so the rows are redrawn here before their
        // buttons are read. With talents at 20, 10 and 5 the row swaps strengthen for MAX.
        UILevelCommonMgr.Instance.RefreshFromBagCommon();
        Assert.True(Shown(Row(101), "sprMax") && Hidden(Row(101), "btnStrengthen"));

        Click("BagCommon/btnClose");
        // The single expression fails if the bag view still exists or if either level toggle is
        // still on.
        Assert.False(View("BagCommon") != null || On(Level("btnHeroes")) || On(Level("btnGuns")));

        // Strengthen opens the hero screen on that hero and closes the level view.
        Click(Level("btnHeroes"));
        Click(Row(102), "btnStrengthen");
        Transform heroes = View("Role/down_scrollview/down_grid").transform;
        // The role grid selects the hero whose strengthen was tapped, and the screen change must
        // not leave the UI blocked.
        Assert.True(On(heroes.Find("102")) && !On(heroes.Find("101")) && !UIManager.Instance.IsBlocked);
        Assert.Null(View("LevelCommon"));
        Assert.Null(View("BagCommon"));
    }

    [Fact]
    public void GunListAsANewUserWithGoldForOneGun()
    {
        GunMgr.Instance.AddGun(1104);
        ItemMgr.Instance.AddItem(2023, 40);
        CurrencyMgr.Instance.AddGold(3000);
        // Heroes first, then guns: the gun toggle turns the hero toggle off, and the same grid now
        // shows five gun rows.
        Click(Level("btnHeroes"));
        Click(Level("btnGuns"));
        Assert.True(On(Level("btnGuns")) && !On(Level("btnHeroes")) && Rows() == 5);
        Assert.Equal("M4A1  Lv.1 强 化", Text(Row(1101), "lbl_name") + " " + Text(Row(1101), "btnStrengthen/Label"));
        // Gun 1101 is worn on fresh data, and an owned gun hides its buy button, piece bar and bg.
        Assert.True(Shown(Row(1101), "btn_undress", "btnStrengthen") && Hidden(Row(1101), "btnBuy", "mat", "bg"));
        // Gun 1104 was added as owned at the start; its row shows MAX and no strengthen.
        Assert.True(Shown(Row(1104), "btn_dress", "sprMax") && Hidden(Row(1104), "btnStrengthen"));

        // Not owned: Lv.1, price and unit, piece bar, grade and type; a full bar combines; 1206 is not for sale.
        Transform ak = Row(1102);
        // Joins four labels of the unowned AK47 row with '|': its name, its buy price, and the two
        // end labels of its piece bar.
        Assert.Equal("AK47  Lv.1|3000|0|30", string.Join("|", new[] { "lbl_name", "btnBuy/lblPrice", "mat/slider/lbl_left", "mat/slider/lbl_right" }.Select(p => Text(ak, p))));
        Assert.Equal("jinbi B tu zuanshi", string.Join(" ", Sprite(ak, "btnBuy/Sprite"), Sprite(ak, "spr_level"), Sprite(ak, "spr_type"), Sprite(Row(1103), "btnBuy/Sprite")));
        Assert.True(Shown(ak, "btnBuy", "mat", "bg") && Hidden(ak, "btn_dress", "btnStrengthen", "sprFor"));
        // 1103's piece bar is full, so its row offers combine on the strengthen button in place of
        // buy.
        Assert.Equal(1f, Row(1103).Find("mat/slider").GetComponent<UISlider>().value);
        Assert.True(Shown(Row(1103), "btnStrengthen") && Hidden(Row(1103), "btnBuy") && Text(Row(1103), "btnStrengthen/Label") == "合 成");
        Assert.True(Shown(Row(1206), "sprFor") && Hidden(Row(1206), "btnBuy"));

        Click(ak, "btnBuy");
        // The 3000 gold added at the start equals the AK47 price, so the purchase leaves exactly
        // 0.
        Assert.True(GunMgr.Instance.HaveGun(1102) && CurrencyMgr.Instance.Gold == 0);
        Assert.True(Shown(ak, "btn_dress") && Hidden(ak, "btnBuy", "mat"));
        Click(ak, "btn_dress");
        Assert.True(GunMgr.Instance.IsEquipGun(1102) && Shown(ak, "btn_undress") && Shown(Row(1101), "btn_dress"));

        // A shorter list hides the extra row, a longer one shows it again.
        Click(Level("btnHeroes"));
        Assert.Equal(4, Rows());
        Click(Level("btnGuns"));
        Assert.Equal(5, Rows());

        // Strengthen opens the armoury on that gun.
        Click(Row(1101), "btnStrengthen");
        Transform storage = StorageMgr.Instance.storage.transform;
        // The armoury's gun grid selects the gun whose strengthen was tapped, and its info panel
        // shows that gun's name.
        Assert.True(On(storage.Find("gun_scrollview/gun_grid/1101")) && !On(storage.Find("gun_scrollview/gun_grid/1102")));
        Assert.Equal("M4A1  Lv.1", Text(storage, "gunInfo/lbl_name"));
        Assert.Null(View("LevelCommon"));
    }

    [Fact]
    public void RecommendationBuysEquipsAndHides()
    {
        Click(Level("btnGuns"));
        // A gun the player already wears gets no pop-up, and no Recommend view is created at all.
        RecommendMgr.Instance.LoadUI(1101);
        Assert.Equal(0, CountViews("Recommend"));
        RecommendMgr.Instance.LoadUI(1103);
        Transform pop = View("Recommend").transform;
        Assert.Equal("M249 300 zuanshi", Text(pop, "lbl_name") + " " + Text(pop, "btnBuy/lblPrice") + " " + Sprite(pop, "btnBuy/Sprite"));
        Assert.True(Shown(pop, "btnBuy") && Hidden(pop, "btnEquip"));

        // This is exactly the 300-diamond price read above, so the buy succeeds and leaves none.
        CurrencyMgr.Instance.AddDiamond(300);
        Click(pop, "btnBuy");
        // The purchase updates both the pop-up and the bag row that is still open behind it.
        Assert.True(Shown(pop, "btnEquip") && Hidden(pop, "btnBuy") && Shown(Row(1103), "btn_dress"));
        Click(pop, "btnEquip");
        // Equipping hides the pop-up without destroying it, so later LoadUI calls reuse the same
        // transform held in pop.
        Assert.True(GunMgr.Instance.IsEquipGun(1103) && Shown(Row(1103), "btn_undress") && !pop.gameObject.activeSelf);

        // Held back: a tip. Worn or 0: hidden. An AD gun asks the SDK; once paid it shows equip.
        RecommendMgr.Instance.LoadUI(1206);
        Click(pop, "btnBuy");
        Assert.Equal("活动暂未开放,敬请期待!", Text("Tip/content"));
        RecommendMgr.Instance.LoadUI(1103);
        Assert.False(pop.gameObject.activeSelf);
        RecommendMgr.Instance.LoadUI(1104);
        Click(pop, "btnBuy");
        Assert.False(GunMgr.Instance.HaveGun(1104));
        PaySdk.Billing.PayNextForTest();
        Click(pop, "btnBuy");
        Assert.True(GunMgr.Instance.HaveGun(1104) && Shown(pop, "btnEquip"));
        RecommendMgr.Instance.LoadUI(0);
        Assert.False(pop.gameObject.activeSelf);
        // Every LoadUI above reused one view, so hidden pop-ups are not stacked.
        Assert.Equal(1, CountViews("Recommend"));

        RecommendMgr.Instance.CloseSelf();
        // Within 601 frames after CloseSelf the view is destroyed, and Unity's overloaded == then
        // reports the destroyed transform as null.
        Engine.Frames(20 * 30 + 1);
        Assert.True(pop == null);
    }
}
