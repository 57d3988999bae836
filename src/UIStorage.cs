/*
 * Armory window. On Awake it clones one row per gun from GunMgr, names each row by its weapon id,
 * and sets the row's name and quality frame; clicks parse the name back into the id. ShowGunById
 * checks the matching toggle, unchecks the rest, and shows the gun's name and level. Return closes
 * the armory and shows the main UI.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 军械库界面：所有枪的列表（行名为武器id），选中的枪显示名字和等级。
/// </summary>
public class UIStorage : UIBase
{
    private UIGrid grid;
    private GameObject item;
    private List<UIToggle> items;
    private UILabel lblName;
    private GameObject btnReturn;

    void Awake()
    {
        base.Awake();
        grid = transform.Find("gun_scrollview/gun_grid").GetComponent<UIGrid>();
        item = transform.Find("gun_scrollview/gun_grid/gun_item").gameObject;
        lblName = transform.Find("gunInfo/lbl_name").GetComponent<UILabel>();
        btnReturn = transform.Find("btnReturn").gameObject;
        UIEventListener.Get(btnReturn).onClick = Return;

        items = new List<UIToggle>();
        foreach (GunData gun in GunMgr.Instance.GetAllGun())
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, item);
            go.name = gun.WeaponID.ToString();
            go.SetActive(true);
            go.transform.Find("lbl_name").GetComponent<UILabel>().text = gun.WeaponConfig.weaponName;
            SetGunQualityTexture(go.GetComponent<UITexture>(), gun.WeaponQualityGrade);
            UIEventListener.Get(go).onClick = OnClickGun;
            items.Add(go.GetComponent<UIToggle>());
        }
        grid.Reposition();
    }

    void OnClickGun(GameObject go)
    {
        // Relies on the row name set in Awake; int.Parse throws if a row's name is not a number.
        ShowGunById(int.Parse(go.name));
    }

    /// <summary>
    /// 选中这把枪（武器id）并显示它
    /// </summary>
    public void ShowGunById(int weaponId)
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Compared as strings: weapon id 1102 checks only the row named 1102.
            items[i].Set(items[i].name == weaponId.ToString());
        }
        GunData gun = GunMgr.Instance.GetGunById(weaponId);
        lblName.text = gun.WeaponConfig.weaponName + "  Lv." + gun.WeaponLv;
    }

    void Return(GameObject go)
    {
        StorageMgr.Instance.CloseSelf();
        HallSys.Instance.ShowMainUI();
    }

    /// <summary>
    /// 按品质设置枪的品质框
    /// </summary>
    public static void SetGunQualityTexture(UITexture texture, int qualityGrade)
    {
        // Quality 3 loads UI/Texture/pinzhi_3. Pixel-perfect is off, so the widget keeps its
        // current size.
        UIHelper.SetTexture(texture, "UI/Texture/pinzhi_" + qualityGrade, false);
    }
}
