/*
 * Fills one prize cell of the gamble wheel from either a server jackpot entry or a local lottery
 * row. Both InitData overloads build a goods record, label it as name, "*" and count, choose how
 * the icon is sized, show or hide the corner badge and set the cell background. Awake caches the
 * child widgets by name, so InitData only works after Awake has run.
 */
using UnityEngine;
using tf;

public class UIGambleItem : MonoBehaviour
{
    private UILabel itemName;
    private UITexture icon;
    private UISprite corner;

    private void Awake()
    {
        // The children must be named exactly "Label", "Texture" and "Sprite"; Find returns null
        // otherwise and GetComponent then throws.
        itemName = transform.Find("Label").GetComponent<UILabel>();
        icon = transform.Find("Texture").GetComponent<UITexture>();
        corner = transform.Find("Sprite").GetComponent<UISprite>();
    }

    public void InitData(JackpotGoodsInfo good)
    {
        // The record is built straight from the jackpot fields, with the integer goods_type cast
        // to the GoodsFactory.Types enum.
        GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
        goods.GoodsID = good.goods_id;
        goods.GoodsType = (GoodsFactory.Types)good.goods_type;
        goods.Number = good.goods_num;

        // A goods with Number 5 shows its name, then "*", then 5 as formatted by GetNumIntern.
        itemName.text = GoodsFactory.GetGoodsName(goods) + "*" + ConstStringTable.GetNumIntern(goods.Number);

        //传入特殊图标图片
        if (goods.GoodsType == GoodsFactory.Types.TFire_Gun)
        {
            // Guns, and items whose ItemsDB type is 2, use the SetTexture overload taking 200 and
            // 100; every other goods uses the overload taking true.
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), 200, 100);
        }
        else if (goods.GoodsType == GoodsFactory.Types.TFire_Item)
        {
            //经验药水
            if (DataCenter.Instance.ItemsDB[goods.GoodsID].type == 2)
            {
                UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), 200, 100);
            }
            else
            {
                UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), true);
            }
        }
        else
        {
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), true);
        }

        // Values 0, 1 and 2 give hidden, "xiyou" and "zengpin". Any other value leaves the badge
        // as the previous InitData left it, because the same cells are refilled when the tab
        // changes.
        if (good.norner == 0)
        {
            corner.gameObject.SetActive(false);
        }
        else if (good.norner == 1)
        {
            corner.gameObject.SetActive(true);
            corner.spriteName = "xiyou";
        }
        else if (good.norner == 2)
        {
            corner.gameObject.SetActive(true);
            corner.spriteName = "zengpin";
        }
        // This overload sets the background on every call, while the Lottery overload only sets it
        // when none is loaded yet.
        UIHelper.SetTexture(GetComponent<UITexture>(), "UI/Texture/diban_chou", false);
    }

    public void InitData(Lottery good)
    {
        // Only the first goods of the converted reward is shown, even when the reward converts to
        // several goods.
        GoodsFactory.GoodsStandard goods = GoodsFactory.RewardConvertGoods(DataCenter.Instance.RewardDB[good.rewardId])[0];
        itemName.text = GoodsFactory.GetGoodsName(goods) + "*" + ConstStringTable.GetNumIntern(goods.Number);

        if (goods.GoodsType == GoodsFactory.Types.TFire_Gun)
        {
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), 200, 100);
        }
        else if (goods.GoodsType == GoodsFactory.Types.TFire_Item)
        {
            //经验药水
            if (DataCenter.Instance.ItemsDB[goods.GoodsID].type == 2)
            {
                UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), 200, 100);
            }
            else
            {
                UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), true);
            }
        }
        else
        {
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goods), true);
        }

        // The icon field picks the badge with the same 0, 1, 2 mapping as norner in the jackpot
        // overload.
        if (good.icon == 0)
        {
            corner.gameObject.SetActive(false);
        }
        else if (good.icon == 1)
        {
            corner.gameObject.SetActive(true);
            corner.spriteName = "xiyou";
        }
        else if (good.icon == 2)
        {
            corner.gameObject.SetActive(true);
            corner.spriteName = "zengpin";
        }

        if (GetComponent<UITexture>().mainTexture == null)
        {
            UIHelper.SetTexture(GetComponent<UITexture>(), "UI/Texture/diban_chou", false);
        }
    }
}
