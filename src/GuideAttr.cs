/// <summary>
/// 新手指引表：每个步骤的子步骤及其界面布局。
/// </summary>
public class GuideAttr
{
    /// <summary>
    /// Name of the config table these rows come from.
    /// </summary>
    public static string tableName = "GuideAttr";
    public int id { get; set; }
    public int guideStep { get; set; }
    /// <summary>
    /// Sub-step within the step; GuideMgr counts these from 1 and asks for one at a time.
    /// </summary>
    public int guideSubStep { get; set; }
    public int arrowType { get; set; }
    public int blackType { get; set; }
    public int blueBgType { get; set; }
    /// <summary>
    /// Positions, sizes and texts stay as strings; GuideMgr passes the whole row to
    /// UIGuide.dealGuideAttrLayout.
    /// </summary>
    public string fingerPosition { get; set; }
    public string guideContent { get; set; }
    public string guideContentPosition { get; set; }
    public string guideContentSize { get; set; }
    public int guideContentType { get; set; }
    public string guideReminderContent { get; set; }
    public string guideReminderSize { get; set; }
    public int guideReminderType { get; set; }
    public int maskType { get; set; }
}
