/*
 * Fills a skill panel with text for the current, next and top level of one talent, taken from
 * RoleTalentMgr config lookups. Awake caches the child labels first, and SetCurData then writes
 * into them. The skill name picks the level cap, and one talent type has its values shown as
 * percentages. Cost labels are written only while the cost panel is active.
 */
using System;
using UnityEngine;
using DG.Tweening;


public class UIRoleSkillEffect : MonoBehaviour {

    /// <summary>
    /// Public, but Awake overwrites it with the found child, so a value set in the Inspector is
    /// replaced.
    /// </summary>
    public GameObject curSkillCost;

    UILabel curSkillDes;
    UILabel nextSkillDes;
    UILabel maxSkillDes;
    UILabel costSkillPoint;
    UILabel costItemNum;

    /// <summary>
    /// Must run before SetCurData, because the labels are only resolved here; a missing child path
    /// throws here.
    /// </summary>
    public void Awake()
    {
        curSkillCost = transform.Find("lblCost/bg").gameObject;
        curSkillDes = transform.Find("lblCur/content").GetComponent<UILabel>();
        nextSkillDes = transform.Find("lblNext/content").GetComponent<UILabel>();
        maxSkillDes = transform.Find("lblMax/content").GetComponent<UILabel>();
        costSkillPoint = transform.Find("lblCost/bg/costPoint").GetComponent<UILabel>();
        costItemNum = transform.Find("lblCost/bg/costItem/num").GetComponent<UILabel>();
    }

    public void SetCurData(StorageTalentModelData data, string name)
    {
        // A stored level of 0 is shown using the level-1 config.
        int curLevel = 1;
        if (data.level != 0)
        {
            curLevel = data.level;
        }
        TalentItem curEquipTalentItem = RoleTalentMgr.QueryEquipConfig(data.mid, curLevel);
        TalentItem nextEquipTalentItem = null;
        TalentItem maxEquipTalentItem = null;
        // The name sets the cap (skill1 20, skill2 10, skill3 5). For example, skill3 at level 5
        // gives 6 > 5, so the next label gets the fixed text and no next item is loaded.
        switch (name)
        {
            case "skill1":
                maxEquipTalentItem = RoleTalentMgr.QueryEquipConfig(data.mid, 20);
                if ((curLevel + 1) <= 20)
                {
                    nextEquipTalentItem = RoleTalentMgr.QueryEquipConfig(data.mid, curLevel + 1);
                    nextSkillDes.text = nextEquipTalentItem.add + nextEquipTalentItem.impactValue;
                }
                else
                {
                    nextSkillDes.text = "已到满级";
                }
                break;
            case "skill2":
                maxEquipTalentItem = RoleTalentMgr.QueryEquipConfig(data.mid, 10);
                if ((curLevel + 1) <= 10)
                {
                    nextEquipTalentItem = RoleTalentMgr.QueryEquipConfig(data.mid, curLevel + 1);
                    nextSkillDes.text = nextEquipTalentItem.add + nextEquipTalentItem.impactValue;
                }
                else
                {
                    nextSkillDes.text = "已到满级";
                }
                break;
            case "skill3":
                maxEquipTalentItem = RoleTalentMgr.QueryEquipConfig(data.mid, 5);
                if ((curLevel + 1) <= 5)
                {
                    nextEquipTalentItem = RoleTalentMgr.QueryEquipConfig(data.mid, curLevel + 1);
                    nextSkillDes.text = nextEquipTalentItem.add + nextEquipTalentItem.impactValue;
                }
                else
                {
                    nextSkillDes.text = "已到满级";
                }
                break;
        }

        // These are default texts, which the block below may overwrite.
        curSkillDes.text = curEquipTalentItem.attr + curEquipTalentItem.impactValue;
        maxSkillDes.text = maxEquipTalentItem.add + maxEquipTalentItem.impactValue;

        if (string.Equals("换弹时间", curEquipTalentItem.add))
        {
            // The current value is negated before formatting, while the max and next values are
            // not.
            curSkillDes.text = curEquipTalentItem.attr + GetPercentNum(-curEquipTalentItem.impactValue);
            maxSkillDes.text = maxEquipTalentItem.add + GetPercentNum(maxEquipTalentItem.impactValue);
            // The fixed text from the switch marks the top level, where nextEquipTalentItem is
            // still null and must not be read.
            if (!string.Equals("已到满级", nextSkillDes.text))
            {
                nextSkillDes.text = nextEquipTalentItem.add + GetPercentNum(nextEquipTalentItem.impactValue);
            }
        }
        // While the panel is inactive, both cost labels keep their earlier text.
        if (curSkillCost.activeSelf)
        {
            costSkillPoint.text = "技能点*" + curEquipTalentItem.spcost;
            costItemNum.text = curEquipTalentItem.upcost + "";
        }
    }

    public static string GetPercentNum(float num)
    {
        // Scales by 100 to two decimals with the current culture, e.g. 0.125 gives "12.50%" and
        // -0.05 gives "-5.00%".
        return (num * 100f).ToString("F2") + "%";
    }
}
