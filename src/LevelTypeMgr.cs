/*
 * Decides whether a game mode is open by comparing story progress with the mode's unlock level.
 */
namespace TFW
{
    /// <summary>
    /// 玩法开启：剧情进度到达配置的关卡后开启。
    /// </summary>
    public static class LevelTypeMgr
    {
        /// <summary>
        /// 该玩法是否已开启；未开启且showTip时提示剧情要进行到哪一关。
        /// </summary>
        public static bool IsModeUnLock(LevelType type, bool showTip)
        {
            LevelTypeAttr attr = SqliteMgr.Instance.GetTable<LevelTypeAttr>(LevelTypeAttr.tableName)[(int)type];
            // A mode with no config row counts as open. Example: unlockLevel 5 opens at story
            // level 5 or later and returns false at level 4.
            if (attr == null || LevelPatternMgr.Instance.GetNormalLevelID() >= attr.unlockLevel)
            {
                return true;
            }
            if (showTip)
            {
                LevelAttr level = DataCenter.Instance.LevelAttrDB[attr.unlockLevel];
                TipMgr.Instance.setTipInfo("剧情进行到【" + level.name + "】时开启");
            }
            return false;
        }
    }
}
