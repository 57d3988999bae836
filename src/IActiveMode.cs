/*
 * Imports tf for CSGetActiveInfoRes, the activity data passed to Show.
 */
using tf;

/// <summary>
/// 活动中心里的一种活动界面：活动中心用它显示、隐藏和关闭活动。
/// </summary>
public interface IActiveMode
{
    void Show(CSGetActiveInfoRes activeData);

    void Hide();

    void Close();
}
