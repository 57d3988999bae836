/// <summary>
/// 屏蔽层：加载中挡住所有点击。
/// </summary>
public class UIBlocking
{
    public void Init()
    {
        UIManager.Instance.LoadUI("UI/Prefab/Blocking", ui =>
        {
            // Registers the loaded layer with UIManager and applies IsBlocked, so a BlockInput
            // call made before loading finished still takes effect.
            UIManager.Instance.blocking = ui.gameObject;
            ui.gameObject.SetActive(UIManager.Instance.IsBlocked);
        });
    }
}
