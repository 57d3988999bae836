/*
 * Opens the hero screen through UIRoleMgr and checks the hero list, the selected hero's model,
 * texts and talents, wearing and buying heroes, talent level-ups and the return button. Each test
 * starts a fresh host, in which hero 101 is owned and worn. Purchases go through PaySdk:
 * BuyCallbacks lists the results an action reports, and PayNextForTest makes the next purchase
 * succeed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>The hero screen (UIRoleMgr, UIRole, UIRoleSkillEffect) with the buy confirm box.</summary>
public class RoleTests
{
    /// <summary>
    /// xUnit creates an instance per test, so every test opens the screen on a freshly started
    /// host.
    /// </summary>
    public RoleTests()
    {
        GameHost.Start();
    }

    static Transform Screen { get { return View("Role").transform; } }
    /// <summary>
    /// Hero list rows are named by hero id.
    /// </summary>
    static Transform Item(int id) { return Screen.Find("down_scrollview/down_grid/" + id); }
    static Transform Skills { get { return Screen.Find("roleInfo/skill"); } }

    [Fact]
    public void HeroScreenAsANewUserWithTwoHeroes()
    {
        RoleMgr.Instance.AddRole(102);
        ItemMgr.Instance.AddItem(4001, 3);
        CurrencyMgr.Instance.AddGold(1000);
        CurrencyMgr.Instance.AddDiamond(200);
        int finished = 0;
        UIRoleMgr.Instance.LoadUI(() => finished++);
        UIRoleMgr.Instance.LoadUI(() => finished++);
        Engine.Frame();
        // Loading twice opens one screen and runs the finished callback once.
        Assert.Equal(1, finished);
        Assert.Equal(1, CountViews("Role"));

        // Owned heroes first (worn, then wearable), then the ones for sale with their price.
        Transform grid = Screen.Find("down_scrollview/down_grid");
        // Heroes 101 and 102 are owned, with 101 worn; 103 and 104 are for sale.
        Assert.Equal(new[] { "101", "102", "103", "104" },
            grid.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.True(Shown(Item(101), "btn_undress") && Hidden(Item(101), "btn_dress", "btnBuy"));
        Assert.True(Shown(Item(102), "btn_dress") && Hidden(Item(102), "btn_undress"));
        Assert.Equal("12元购买", Text(Item(103), "btnBuy/lblNum"));
        Assert.Equal("杰克", Text(Item(101), "lbl_name"));

        // The first hero is selected: model with the worn gun, description, talents.
        Assert.True(Item(101).GetComponent<UIToggle>().value);
        Assert.Equal("jack(Clone)", Screen.Find("panel_charactor").GetChild(0).name);
        Assert.Equal("m4a1(Clone)", Screen.Find("panel_charactor").GetChild(0).GetChild(0).name);
        Assert.Equal("退役特种兵，擅长突击。", Text(Screen, "describe1/content"));
        Assert.Equal("血量:600 防御力:50", Text(Screen, "describe2/title") + " " + Text(Screen, "describe2/title2"));
        Assert.Equal("最高战斗力:900 最高生命值:1000", Text(Item(101), "roleInfo/maxFight") + " " + Text(Item(101), "roleInfo/maxHP"));
        Assert.Equal(new[] { "Lv.1", "5级解锁", "10级解锁" },
            new[] { "skill1", "skill2", "skill3" }.Select(s => Text(Skills, "items/" + s + "/Level")));

        // Another hero is selected, then worn: the list and the top bar's combat follow.
        Click(Item(102));
        Engine.Frame();
        Assert.Equal("狙击手，百步穿杨。", Text(Screen, "describe1/content"));
        Assert.Equal("amy(Clone)", Screen.Find("panel_charactor").GetChild(0).name);
        Click(Item(102), "btn_dress");
        Assert.True(RoleMgr.Instance.isEquipRole(102));
        Assert.True(Shown(Item(102), "btn_undress") && Shown(Item(101), "btn_dress"));
        // Wearing hero 102 swaps the wear buttons and changes the top bar's combat to 650.
        Assert.Equal("650", Text(Screen, "Top/combat"));

        // Levels 1->2 and 2->3 cost 1 and 2 points, 100 and 200 gold; then the points run out.
        Click(Skills, "btnLevelUp");
        Click(Skills, "btnLevelUp");
        Assert.Equal("Lv.3", Text(Skills, "items/skill1/Level"));
        Assert.Equal(3, RoleTalentMgr.Instance.GetRoleTalents(102)[0].level);
        Assert.Equal(700, CurrencyMgr.Instance.Gold);
        Assert.Equal("技能点：0点", Text(Skills, "skillCount/Label"));
        // With no points left the button opens the buy box; paying 200 diamonds gives 5 points but
        // does not raise the level.
        Click(Skills, "btnLevelUp");
        Transform confirm = View("BuyConfirm").transform;
        Assert.Equal("是否消耗200钻石购买5个技能点", Text(confirm, "content"));
        Click(confirm, "btnOK");
        Assert.Equal(0, CurrencyMgr.Instance.Diamond);
        Assert.Equal("技能点：5点", Text(Skills, "skillCount/Label"));
        Assert.False(confirm.gameObject.activeSelf);
        Assert.Equal(3, RoleTalentMgr.Instance.GetRoleTalents(102)[0].level);
    }

    [Fact]
    public void BuyingAHeroAsksTheSdk()
    {
        UIRoleMgr.Instance.LoadUI(null);
        // Without a prepared payment the purchase reports "8 False" and the hero stays unowned.
        Assert.Equal(new[] { "8 False" }, BuyCallbacks(() => Click(Item(103), "btnBuy")));
        Assert.False(RoleMgr.Instance.HaveRole(103));
        Assert.True(Shown(Item(103), "btnBuy"));

        PaySdk.Billing.PayNextForTest();
        // With the payment set to succeed the hero is granted and its row switches to the wear
        // button.
        Click(Item(103), "btnBuy");
        Assert.True(RoleMgr.Instance.HaveRole(103));
        Assert.True(Shown(Item(103), "btn_dress") && Hidden(Item(103), "btnBuy"));
        // The list keeps its first order.
        Assert.Equal("103", Screen.Find("down_scrollview/down_grid").GetChild(3).name);
    }

    [Fact]
    public void TalentShortOfGoldOrDiamondsAsksTheSdkAndStopsAtItsCap()
    {
        ItemMgr.Instance.AddItem(4001, 1);
        UIRoleMgr.Instance.LoadUI(null);
        // Points but no gold: the gold pack is offered.
        Assert.Equal(new[] { "52 False" }, BuyCallbacks(() => Click(Skills, "btnLevelUp")));
        Assert.Equal(1, ItemMgr.Instance.GetItemNum(4001));
        Assert.Equal(1, RoleTalentMgr.Instance.GetRoleTalents(101)[0].level);

        // No points, no diamonds: the confirm box's OK offers the diamond pack and closes.
        ItemMgr.Instance.UseItem(4001, 1);
        Click(Skills, "btnLevelUp");
        Transform confirm = View("BuyConfirm").transform;
        // OK in the box offers diamonds, reports failure and closes the box anyway.
        Assert.Equal(new[] { "53 False" }, BuyCallbacks(() => Click(confirm, "btnOK")));
        Assert.False(confirm.gameObject.activeSelf);
        Assert.Equal(0, ItemMgr.Instance.GetItemNum(4001));

        // The paid max level: the talent is at its cap and shows MAX.
        Assert.True(Shown(Skills, "btnLevelUp") && Hidden(Skills, "MAX"));
        PaySdk.Billing.PayNextForTest();
        // A successful paid upgrade takes the first talent straight to its cap, 20, where MAX
        // replaces both buttons.
        Click(Skills, "btnRMB");
        Assert.Equal(20, RoleTalentMgr.Instance.GetRoleTalents(101)[0].level);
        Assert.Equal("Lv.20", Text(Skills, "items/skill1/Level"));
        Assert.True(Shown(Skills, "MAX") && Hidden(Skills, "btnLevelUp", "btnRMB"));
        Assert.Equal("已到满级", Text(Skills, "skillDes/lblNext/content"));
    }

    [Fact]
    public void ModelTurnsDescriptionHidesSelectionAndReturn()
    {
        UIRoleMgr.Instance.LoadUI(null);
        Transform model = Screen.Find("container");
        // A 30-pixel drag to the right turns the model -30 degrees about y.
        UICamera.Notify(model.gameObject, "OnDrag", new Vector2(30, 0));
        Assert.Equal(-30f, Screen.Find("panel_charactor").eulerAngles.y);

        // The click on the model plays the description's first clip, and 40 frames later its
        // second clip.
        Engine.Frames(120);
        Click(model);
        Engine.Frames(120);
        Animation describe = Screen.Find("describe1").GetComponent<Animation>();
        Assert.Equal("ef_wuqijieshao_x", describe.lastPlayed);
        Engine.Frames(40);
        Assert.Equal("ef_wuqijieshao_shou_x", describe.lastPlayed);

        // Return closes the hero screen and brings back the main menu.
        Click(Screen, "Top/btnReturn");
        Assert.NotNull(View("MainMenu"));
        Assert.Null(View("Role"));

        // Opened for a hero's talents: that hero is selected.
        UIRoleMgr.Instance.LoadUI(null, UIRoleMgr.RoleNeedSelect.talent);
        // In talent mode the screen selects the hero passed here and shows its description.
        UIRoleMgr.Instance.TurnSelectItem(104);
        Assert.True(Item(104).GetComponent<UIToggle>().value);
        Assert.Equal("特工，身手敏捷。", Text(Screen, "describe1/content"));
    }
}
