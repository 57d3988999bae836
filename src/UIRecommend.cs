/*
 * Shows one gun for purchase. SetData fills in the name and a 320 by 160 picture, takes the price
 * and currency unit from the GoodsDB entry for the gun's goods id, and then switches the buttons
 * according to whether GunMgr reports the gun as owned.
 */
using UnityEngine;

/// <summary>
/// 枪械推荐弹窗：枪的名字、图片和价格；已拥有时显示装备按钮代替购买按钮。
/// </summary>
public class UIRecommend : UIBase
{
    public GameObject btnBuy;
    public GameObject btnEquip;

    private UILabel lblName;
    private UITexture txtIcon;
    private UILabel lblPrice;
    private UISprite sprPrice;

    void Awake()
    {
        base.Awake();
        lblName = transform.Find("lbl_name").GetComponent<UILabel>();
        txtIcon = transform.Find("txt_icon").GetComponent<UITexture>();
        btnBuy = transform.Find("btnBuy").gameObject;
        btnEquip = transform.Find("btnEquip").gameObject;
        lblPrice = transform.Find("btnBuy/lblPrice").GetComponent<UILabel>();
        sprPrice = transform.Find("btnBuy/Sprite").GetComponent<UISprite>();
    }

    public void SetData(GunData gun)
    {
        lblName.text = gun.WeaponConfig.weaponName;
        UIHelper.SetTexture(txtIcon, gun.WeaponConfig.weaponPic, 320, 160);

        Goods nGoods = DataCenter.Instance.GoodsDB[gun.WeaponConfig.goodsId];
        // Only AD, GOLD and JEWEL set an icon. Any other unit leaves the previous sprite, while
        // the price text still updates.
        if (nGoods.unit == (int)GoodsFactory.UnitList.AD)
        {
            sprPrice.spriteName = "rmb";
        }
        else if (nGoods.unit == (int)GoodsFactory.UnitList.GOLD)
        {
            sprPrice.spriteName = "jinbi";
        }
        else if (nGoods.unit == (int)GoodsFactory.UnitList.JEWEL)
        {
            sprPrice.spriteName = "zuanshi";
        }
        lblPrice.text = nGoods.price.ToString();

        SetHaveGunBtnState(GunMgr.Instance.HaveGun(gun.WeaponID));
    }

    /// <summary>
    /// 已拥有显示装备按钮，未拥有显示购买按钮
    /// </summary>
    public void SetHaveGunBtnState(bool have)
    {
        // Exactly one of the two buttons is visible: true shows only equip, and false shows only
        // buy.
        btnBuy.SetActive(!have);
        btnEquip.SetActive(have);
    }
}
