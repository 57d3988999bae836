/*
 * Shows tutorial hints one sub-step at a time. The step comes from GuideRecordMgr, the sub-step is
 * held only in this object, and each pair selects a guide row. DoInstruction lays that row out on
 * the guide UI, which is loaded once and reused; FinishInstruction clears the UI and advances the
 * pair.
 */
using System.Collections.Generic;

/// <summary>
/// 新手指引：按指引记录的步骤和当前子步骤，从配置取出指引行显示在指引界面上。
/// </summary>
public class GuideMgr
{
    static GuideMgr instance;
    public static GuideMgr Instance { get { return instance; } }

    public UIGuide uiGuide;

    GuideModel model = new GuideModel();

    /// <summary>
    /// 当前步骤的子步骤，从1开始
    /// </summary>
    int subStep = 1;

    public GuideMgr()
    {
        instance = this;
    }

    /// <summary>
    /// 显示当前子步骤的指引（配置里有才显示），指引界面只打开一次
    /// </summary>
    public void DoInstruction()
    {
        GuideAttr attr = CurrentAttr();
        if (attr == null) return;

        if (uiGuide != null)
        {
            uiGuide.dealGuideAttrLayout(attr);
            return;
        }
        UIManager.Instance.LoadUI("UI/Prefab/Guide", obj =>
        {
            uiGuide = obj as UIGuide;
            uiGuide.dealGuideAttrLayout(attr);
        });
    }

    /// <summary>
    /// 完成当前子步骤：隐藏指引，进入下一个子步骤，最后一个子步骤完成后进入下一步骤；
    /// 配置里没有当前子步骤时什么都不做
    /// </summary>
    public void FinishInstruction()
    {
        if (CurrentAttr() == null) return;

        if (uiGuide != null)
        {
            uiGuide.InitUI();
        }

        int step = GuideRecordMgr.Instance.getGuideStep();
        subStep++;
        // Example: in a step with 3 sub-steps, finishing sub-step 3 makes subStep 4, which is
        // greater than 3, so it wraps to 1 and the recorded step goes up by one.
        if (subStep > model.QueryGuideAttrSubstepCount(step))
        {
            subStep = 1;
            GuideRecordMgr.Instance.SetGuideStep(step + 1);
        }
    }

    GuideAttr CurrentAttr()
    {
        List<GuideAttr> attrs = model.QueryGuideAttr(GuideRecordMgr.Instance.getGuideStep(), subStep);
        return attrs.Count > 0 ? attrs[0] : null;
    }
}
