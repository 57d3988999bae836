/*
 * Builds SQL select statements against the GuideAttr table from integer step numbers and runs them
 * through DataCenter.Instance.GuideAttrDB; one method returns the matching rows and the other only
 * counts them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideModel {

    /// <summary>
    /// 根据指引步骤获取指引信息
    /// </summary>
    public List<GuideAttr> QueryGuideAttr(int guideStep, int guideSubStep)
    {
        // The builder comes from a shared cache and goes back to it in GetStringAndRelease, so it
        // must not be touched after that call.
        System.Text.StringBuilder stringBuilder = LuaInterface.StringBuilderCache.Acquire(256);
        stringBuilder.Append("select * from ");
        stringBuilder.Append(GuideAttr.tableName);
        stringBuilder.Append(" where guideStep = ");
        // For step 2, substep 1 this yields: select * from <table> where guideStep = 2 and
        // guideSubStep = 1.
        stringBuilder.Append(guideStep);
        stringBuilder.Append(" and guideSubStep = ");
        stringBuilder.Append(guideSubStep);
        string sql = LuaInterface.StringBuilderCache.GetStringAndRelease(stringBuilder);

        return DataCenter.Instance.GuideAttrDB.Query(sql);
    }

    /// <summary>
    /// 获取某个大步骤的子指引数量
    /// </summary>
    public int QueryGuideAttrSubstepCount(int guideStep)
    {
        System.Text.StringBuilder stringBuilder = LuaInterface.StringBuilderCache.Acquire(256);
        stringBuilder.Append("select * from ");
        stringBuilder.Append(GuideAttr.tableName);
        stringBuilder.Append(" where guideStep = ");
        stringBuilder.Append(guideStep);
        string sql = LuaInterface.StringBuilderCache.GetStringAndRelease(stringBuilder);

        // Every row of the step is loaded just to read the list's Count.
        List<GuideAttr> attrList = DataCenter.Instance.GuideAttrDB.Query(sql);
        return attrList.Count;
    }

}
