/// <summary>
/// 常用文字：数量的显示。
/// </summary>
public static class ConstStringTable
{
    /// <summary>
    /// 数量的显示：一万以下照写，一万起以“万”为单位（最多一位小数）。
    /// </summary>
    public static string GetNumIntern(int num)
    {
        // Negative numbers are also below 10000, so they are written out in full.
        if (num < 10000)
            return num.ToString();
        // The "0.#" format rounds to one decimal and drops a trailing zero: 12345 gives "1.2万",
        // and 10000 gives "1万".
        return (num / 10000f).ToString("0.#") + "万";
    }
}
