/*
 * One bag row that displays either a role (PlayerDataComp) or a gun (GunData). SetData picks the
 * branch by runtime type, records curType 1 or 2, and renames the row's GameObject to the config
 * or weapon id. It then toggles the buy, dress, strengthen, max and material widgets and picks the
 * price icon. Finally it places the strengthen button or max mark according to whether the dress
 * button is showing. The click handlers read the id back from the clicked button's parent name,
 * and ClosePresent reads it from the row's own name. Two static events let outside code react to
 * an equip and to the strengthen screen closing.
 */
using UnityEngine;
using DG.Tweening;

public class UIBagCommonItem : MonoBehaviour
{
    public ActorDataComp Data;

    /// <summary>
    /// 1 for a role row, 2 for a gun row, set in SetData; while still 0 the click handlers take
    /// neither branch.
    /// </summary>
    private int curType;

    private UITexture txtSelf;
    private UISprite sprLevel;
    private UISprite sprType;
    private UILabel lblName, lblFight;
    private UITexture txtIcon;

    private GameObject btnDress, btnUndress, btnBuy, btnStrengthen, sprMax;
    private GameObject objNoSale;

    private UILabel lblPrice;
    private UISprite sprPrice;

    private GameObject material;
    private UISlider slider;
    private UILabel lblLeft, lblRight;
    private GameObject blackBG;

    void Awake()
    {
        txtSelf = GetComponent<UITexture>();

        sprLevel = transform.Find("spr_level").GetComponent<UISprite>();
        sprType = transform.Find("spr_type").GetComponent<UISprite>();

        lblName = transform.Find("lbl_name").GetComponent<UILabel>();
        lblFight = transform.Find("lbl_fight").GetComponent<UILabel>();
        txtIcon = transform.Find("txt_icon").GetComponent<UITexture>();

        btnDress = transform.Find("btn_dress").gameObject;
        btnUndress = transform.Find("btn_undress").gameObject;
        btnBuy = transform.Find("btnBuy").gameObject;
        btnStrengthen = transform.Find("btnStrengthen").gameObject;

        lblPrice = transform.Find("btnBuy/lblPrice").GetComponent<UILabel>();
        sprPrice = transform.Find("btnBuy/Sprite").GetComponent<UISprite>();

        sprMax = transform.Find("sprMax").gameObject;
        objNoSale = transform.Find("sprFor").gameObject;

        material = transform.Find("mat").gameObject;
        slider = transform.Find("mat/slider").GetComponent<UISlider>();
        lblLeft = transform.Find("mat/slider/lbl_left").GetComponent<UILabel>();
        lblRight = transform.Find("mat/slider/lbl_right").GetComponent<UILabel>();

        blackBG = transform.Find("bg").gameObject;

        UIEventListener.Get(btnDress).onClick = EquipGun;
        UIEventListener.Get(btnStrengthen).onClick = TurnOtherUI;
        UIEventListener.Get(btnBuy).onClick = BuyItem;
    }

    public delegate void ClickStrengthen();
    /// <summary>
    /// Static, so subscribers hear from every row; raised from ClosePresent when the opened role or
    /// storage screen calls back.
    /// </summary>
    public static event ClickStrengthen ClosePresentMainUI;
    /// <summary>
    /// Raised after EquipGun finishes an equip for either row type.
    /// </summary>
    public static event ClickStrengthen DressPresentWeapon;

    public void SetData(ActorDataComp data)
    {
        Data = data;

        // Reset on each bind because only the gun branch for one weapon id turns it on, and a
        // reused row would otherwise keep it.
        objNoSale.SetActive(false);

        if (Data is PlayerDataComp)
        {
            curType = 1;

            // Role rows never show the piece-progress bar or its dark background.
            blackBG.SetActive(false);
            material.SetActive(false);

            PlayerDataComp role = Data as PlayerDataComp;
            // The row's GameObject name carries the id that the click handlers and ClosePresent
            // parse back with int.Parse.
            name = role.GetPlayerConfigAttr().id.ToString();

            lblName.text = role.GetPlayerConfigAttr().heroName;

            // An owned role shows the strengthen button while its talent can still level, and the
            // max mark otherwise; an unowned role shows neither.
            bool isHave = RoleMgr.Instance.HaveRole(role.GetPlayerConfigAttr().id);

            if (isHave)
            {
                if (RoleTalentMgr.Instance.CanUp(role.GetPlayerConfigAttr().id))
                {
                    btnStrengthen.SetActive(true);
                    // A reused row may still show a gun's synthesize caption.
                    btnStrengthen.GetComponentInChildren<UILabel>().text = "强 化";
                    sprMax.SetActive(false);
                }
                else
                {
                    btnStrengthen.SetActive(false);
                    sprMax.SetActive(true);
                }
            }
            else
            {
                btnStrengthen.SetActive(false);
                sprMax.SetActive(false);
            }

            // Buying is offered only for unowned roles, and dressing only for owned ones.
            btnBuy.SetActive(!isHave);
            if (isHave)
            {
                bool isDress = RoleMgr.Instance.isEquipRole(role.GetPlayerConfigAttr().id);
                SetDressState(isDress);
            }
            else
            {
                btnDress.SetActive(false);
                btnUndress.SetActive(false);

                Goods nGoods = DataCenter.Instance.GoodsDB[role.GetPlayerConfigAttr().goods_id];

                // The price icon follows the goods unit: AD uses its native sprite size, gold and
                // jewel are fixed at 41 by 41, and jewel is turned 45 degrees; other units leave
                // the previous icon in place.
                if (nGoods.unit == (int)GoodsFactory.UnitList.AD)
                {
                    sprPrice.spriteName = "rmb";
                    sprPrice.MakePixelPerfect();
                    sprPrice.transform.rotation = Quaternion.identity;
                }
                else if (nGoods.unit == (int)GoodsFactory.UnitList.GOLD)
                {
                    sprPrice.spriteName = "jinbi";
                    sprPrice.SetDimensions(41, 41);
                    sprPrice.transform.rotation = Quaternion.identity;
                }
                else if (nGoods.unit == (int)GoodsFactory.UnitList.JEWEL)
                {
                    sprPrice.spriteName = "zuanshi";
                    sprPrice.SetDimensions(41, 41);
                    sprPrice.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
                }
                lblPrice.text = nGoods.price.ToString();
            }

            lblFight.text = role.GetCombat().ToString();
            UIHelper.SetTexture(txtIcon, role.GetPlayerConfigAttr().pic, true);
            UIHelper.SetTexture(txtSelf, role.GetPlayerConfigAttr().pic_dikuang, false);

            // Role rows hide the grade and type sprites that gun rows use.
            sprLevel.gameObject.SetActive(false);

            sprType.gameObject.SetActive(false);
        }
        else if (Data is GunData)
        {
            curType = 2;

            GunData gun = Data as GunData;
            name = gun.WeaponID.ToString();

            bool isHave = GunMgr.Instance.HaveGun(gun.WeaponID);
            if (isHave)
            {
                // An owned gun shows the max mark once isMaxAll is true for its UniqueID, and the
                // strengthen button before that.
                if (GunMgr.Instance.isMaxAll(gun.UniqueID))
                {
                    btnStrengthen.SetActive(false);
                    sprMax.SetActive(true);
                }
                else
                {
                    btnStrengthen.SetActive(true);
                    btnStrengthen.GetComponentInChildren<UILabel>().text = "强 化";
                    sprMax.SetActive(false);
                }
            }
            else
            {
                btnStrengthen.SetActive(false);
                sprMax.SetActive(false);
            }

            // Buy button, dark background and material bar are shown together only for unowned
            // guns.
            SetHaveGunBtnState(isHave);
            if (isHave)
            {
                // Owned guns show their real level; unowned ones always show Lv.1.
                lblName.text = gun.WeaponConfig.weaponName + "  Lv." + gun.WeaponLv;
                bool isDress = GunMgr.Instance.IsEquipGun(gun);
                SetDressState(isDress);
            }
            else
            {
                lblName.text = gun.WeaponConfig.weaponName + "  Lv.1";
                btnDress.SetActive(false);
                btnUndress.SetActive(false);
                // Weapon id 1206 shows the not-for-sale mark instead of a buy button.
                if (gun.WeaponID == 1206)
                {
                    objNoSale.SetActive(true);
                    btnBuy.SetActive(false);
                }
                else
                {
                    Goods nGoods = DataCenter.Instance.GoodsDB[gun.WeaponConfig.goodsId];

                    if (nGoods.unit == (int)GoodsFactory.UnitList.AD)
                    {
                        sprPrice.spriteName = "rmb";
                        sprPrice.MakePixelPerfect();
                        sprPrice.transform.rotation = Quaternion.identity;
                    }
                    else if (nGoods.unit == (int)GoodsFactory.UnitList.GOLD)
                    {
                        sprPrice.spriteName = "jinbi";
                        sprPrice.SetDimensions(41, 41);
                        sprPrice.transform.rotation = Quaternion.identity;
                    }
                    else if (nGoods.unit == (int)GoodsFactory.UnitList.JEWEL)
                    {
                        sprPrice.spriteName = "zuanshi";
                        sprPrice.SetDimensions(41, 41);
                        sprPrice.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
                    }
                    lblPrice.text = nGoods.price.ToString();
                }

                // Progress compares owned pieces with the amount needed, using the first cost
                // entry of weaponPieces. With 30 of 50 the slider shows 0.6. With 60 of 50 the
                // ratio 1.2 is clamped to 1, buy is hidden and the strengthen button appears with
                // its combine caption.
                float left = ItemMgr.Instance.GetItemNum(GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].GoodsID);
                float right = GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].Number;
                lblLeft.text = left.ToString();
                lblRight.text = right.ToString();
                float progress = left / right;
                if (progress >= 1)
                {
                    progress = 1;
                    btnBuy.SetActive(false);
                    btnStrengthen.SetActive(true);
                    btnStrengthen.GetComponentInChildren<UILabel>().text = "合 成";
                }
                slider.value = progress;
            }

            // Gun icons are drawn at a fixed 320 by 160.
            UIHelper.SetTexture(txtIcon, gun.WeaponConfig.weaponPic, 320, 160);

            sprLevel.gameObject.SetActive(true);
            // weaponOrder values 1 to 4 each select a grade sprite; any other value hides it.
            if (gun.WeaponConfig.weaponOrder == 1)
            {
                sprLevel.spriteName = "c";
            }
            else if (gun.WeaponConfig.weaponOrder == 2)
            {
                sprLevel.spriteName = "B";
            }
            else if (gun.WeaponConfig.weaponOrder == 3)
            {
                sprLevel.spriteName = "a";
            }
            else if (gun.WeaponConfig.weaponOrder == 4)
            {
                sprLevel.spriteName = "s";
            }
            else
            {
                sprLevel.gameObject.SetActive(false);
            }

            UIStorage.SetGunQualityTexture(txtSelf, gun.WeaponQualityGrade);

            sprType.gameObject.SetActive(true);
            // weaponType values 1 to 4 each select a type sprite; any other value hides it.
            if (gun.WeaponConfig.weaponType == 1)
            {
                sprType.spriteName = "tu";
            }
            else if (gun.WeaponConfig.weaponType == 2)
            {
                sprType.spriteName = "zhong";
            }
            else if (gun.WeaponConfig.weaponType == 3)
            {
                sprType.spriteName = "ke";
            }
            else if (gun.WeaponConfig.weaponType == 4)
            {
                sprType.spriteName = "ju";
            }
            else
            {
                sprType.gameObject.SetActive(false);
            }

            lblFight.text = gun.curCombatPower.ToString();
        }

        // The strengthen button or max mark is centred at x 0 when the dress button is hidden and
        // moved to x -80 when it shows. If neither is active, no position changes.
        if ((btnStrengthen.activeSelf || sprMax.activeSelf) && !btnDress.activeSelf)
        {
            if (btnStrengthen.activeSelf)
            {
                btnStrengthen.transform.localPosition = new Vector3(0f, -114f, 0f);
            }
            else
            {
                sprMax.transform.localPosition = new Vector3(0f, -114f, 0f);
            }
        }
        else if ((btnStrengthen.activeSelf || sprMax.activeSelf) && btnDress.activeSelf)
        {
            if (btnStrengthen.activeSelf)
            {
                btnStrengthen.transform.localPosition = new Vector3(-80f, -114f, 0f);
            }
            else
            {
                sprMax.transform.localPosition = new Vector3(-80f, -114f, 0f);
            }
        }
    }

    /// <summary>
    /// Input stays blocked from here until the opened screen invokes ClosePresent, which releases
    /// it.
    /// </summary>
    void TurnOtherUI(GameObject go)
    {
        UIManager.Instance.BlockInput(true);
        if (curType == 1)
        {
            UIRoleMgr.Instance.LoadUI(ClosePresent, UIRoleMgr.RoleNeedSelect.talent);
        }
        else if (curType == 2)
        {
            StorageMgr.Instance.LoadUI(ClosePresent, (int)StorageMgr.StorageShowType.OPEN_STRENGTHEN);
        }
    }

    /// <summary>
    /// Raises ClosePresentMainUI, unblocks input, then selects this row's role or gun in the screen
    /// just opened, using the id stored in the row's name.
    /// </summary>
    void ClosePresent()
    {
        if (ClosePresentMainUI != null)
            ClosePresentMainUI();
        UIManager.Instance.BlockInput(false);
        if (curType == 1)
        {
            UIRoleMgr.Instance.TurnSelectItem(int.Parse(name));
        }
        else if (curType == 2)
        {
            StorageMgr.Instance.storage.ShowGunById(int.Parse(name));
        }
    }

    /// <summary>
    /// The buttons are direct children of the row, so the parent name is the id set in SetData.
    /// Role purchases always go through Push. Gun purchases are first checked by StorageMgr, then
    /// AD units go through Push and the others through Buy with the weapon's pushGift.
    /// </summary>
    void BuyItem(GameObject go)
    {
        if (curType == 1)
        {
            BuyMgr.Instance.Push(RoleMgr.Instance.GetRole(int.Parse(go.transform.parent.name)).GetPlayerConfigAttr().goods_id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow));
        }
        else if (curType == 2)
        {
            GunData gun = GunMgr.Instance.GetGunById(int.Parse(go.transform.parent.name));
            if (!StorageMgr.Instance.CanBuyThis(gun.WeaponID))
            {
                TipMgr.Instance.setTipInfo("活动暂未开放,敬请期待!");
            }
            else
            {
                Goods ng = DataCenter.Instance.GoodsDB[gun.WeaponConfig.goodsId];

                if (ng != null)
                {
                    if (ng.unit == (int)GoodsFactory.UnitList.AD) //间接购买物品
                    {
                        BuyMgr.Instance.Push(ng.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow));
                    }
                    else//直接购买物品
                    {
                        BuyMgr.Instance.Buy(ng.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow), GunMgr.Instance.GetGunById(int.Parse(go.transform.parent.name)).WeaponConfig.pushGift);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Equips a role by id, or a gun by the UniqueID found from its weapon id, then raises
    /// DressPresentWeapon.
    /// </summary>
    void EquipGun(GameObject go)
    {
        if (curType == 1)
        {
            RoleMgr.Instance.UseRole(int.Parse(go.transform.parent.name));
        }
        else if (curType == 2)
        {
            GunMgr.Instance.ReplaceGun(GunMgr.Instance.GetGunByWeaponID(int.Parse(go.transform.parent.name)).UniqueID);
        }
        if (DressPresentWeapon != null)
            DressPresentWeapon();
    }

    /// <summary>
    /// Keeps dress and undress mutually exclusive for owned items.
    /// </summary>
    void SetDressState(bool dress)
    {
        btnDress.SetActive(!dress);
        btnUndress.SetActive(dress);
    }

    /// <summary>
    /// 设置界面底部的
    /// </summary>
    /// <param name="have"></param>
    void SetHaveGunBtnState(bool have)
    {
        btnBuy.SetActive(!have);
        blackBG.SetActive(!have);
        material.SetActive(!have);
    }
}
