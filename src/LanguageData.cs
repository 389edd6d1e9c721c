/*
 * Two parallel string tables, Chinese and English, where each index holds the same UI text in both
 * languages, so both must keep the same length and order. GetTextData keeps only the part of the
 * code before the first '-'. It returns the Chinese table for "zh" and the English table for
 * anything else, and records the choice in the static isEnglish flag.
 */
using UnityEngine;
public class LanguageData {
    /// <summary>
    /// 中文：zh 英文：en
    /// </summary>
    public static string[] ChineseDataArray = new string[]
        {
            "皮肤",
            "角色",
            "已装备",
            "钻石不足",
            "排名",
            "姓名",
            "分数",
            "复活",
            "双倍",
			"点击开始",
			"获得新皮肤!",
			"您已购买过该商品",
			"视频未加载完成",
			"已拥有",
			"正在购买中...",
			"购买失败"
        };
    public static string[] EnglishDataArray = new string[]
        {
            "SKIN",
            "Role",
            "Equipped",
            "Lack of GEM",
            "Rank",
            "Name",
            "Score",
            "Revive",
            "DOUBLE!!",
			"Tap to Play",
            "Get New Skin",
            "You've already purchased this",
            "Video loading is incomplete",
            "Owned",
            "Purchasing...",
            "Failed purchase"
        };
    public static bool isEnglish;
    public static string[] GetTextData(string languageCode)
    {
        // For example, "zh-CN" splits into "zh" and "CN", and "zh" matches. A code without '-'
        // passes through unchanged.
        string[] parts = languageCode.Split('-');
        languageCode = parts[0];
        switch (languageCode)
        {
            case "zh":
                isEnglish = false;
                return ChineseDataArray;
            case "en":
                isEnglish = true;
                return EnglishDataArray;
            default:
                isEnglish = true;
                return EnglishDataArray;
        }
    }
}
