/*
 * Static class of shared keys and names: PlayerPrefs keys for saved data, product IDs for removing
 * ads, labels for logging ad and share events, and object names and tags used to find things in
 * the scene. It also provides FindChildByName, an extension method on Transform that searches the
 * hierarchy depth-first.
 */
using UnityEngine;

//=====================================================
// ※此文件用于存储一些公共字符串，类型为静态只读类型

// ※以下为一些PlayerPrefs存储(或者其他存储)字符串
public static class StringManager
{
    //游戏数据存储
    public const string GameMainData = "GameMainData";
    //存储已解锁的皮肤ID列表
    public const string SkinLockedInfoID = "Skin_LockInfoID";
    //存储选中的皮肤ID
    public const string SkinSelectedID = "Skin_SelectedID";
    //存储任务列表
    public const string MissionList = "MissionList";
    public const string Music = "Music";
    //皮肤赠送数量
    public const string SkinLockAddNum = "SkinAddNum";
    //排行榜分数(这个数值要保存，因为是要在网络排行榜以及本地排行榜上同时显示的)
    public const string RankOrderScore = "RankOrderScore";
    //每日消耗需要清零
    public const string DateStore = "DateStore";
    //第一次玩
    public const string FirstPlayGame = "FirstGame";
    //是否能显示ADS按钮
    public const string IsCanPlayADS = "IsCanPlayADS";
    //是否进排行榜
    public const string IsEnterRank = "IsEnterRank";

    //广告日志用到的行为
    //移除广告
    public const string RemoveAds = "removeads_03";
    /// <summary>
    /// iOS counterpart of RemoveAds.
    /// </summary>
    public const string RemoveAdsIos = "removeads_01";
    //A:
    //玩家死亡
    public const string ADeathPos = "A死亡位置";
    //B:视频
    //解锁皮肤视频,正常金币
    public const string BVedio_UnlockSkin = "B播视频_解皮肤";
    public const string BVedio_UnlockSkin_Success = "B播视频_解皮肤_成功";
    //解锁皮肤视频,金币不足
    public const string BVedio_UnlockSkin_NoDia = "B播视频_解皮肤_金币不足";
    public const string BVedio_UnlockSkin_NoDia_Success = "B播视频_解皮肤_金币不足_成功";
    //复活
    public const string BVedio_Revive = "B播放视频_复活";
    public const string BVedio_Revive_Success = "B播放视频_复活_成功";
    //结算界面
    public const string BVedio_Over = "B播放视频_结算界面";
    public const string BVedio_Over_Success = "B播放视频_结算界面_成功";
    //C: 插屏
    public const string CInserAds = "C播放插屏";
    //D: 分享
    public const string DShare_Skin = "D分享_皮肤";
    public const string DShare_Over = "D分享_结算";
    //E：解锁皮肤
    public const string EUnlockSkin = "E解锁皮肤";
    //F:去广告
    public const string FRemoveAds = "F去广告";
    public const string FRemoveAds_Success = "F去广告_成功";
    //G:第一次进排行粗
    public const string GFirstRank = "G首次进排行";

    /// <summary>
    /// Checks each direct child in order. If a child does not match, it searches that child's whole
    /// subtree before moving on, so the first match in depth-first pre-order wins. For example, a
    /// matching grandchild under the first child beats a matching second child. trans itself is
    /// never compared, and the method returns null when nothing matches.
    /// </summary>
    public static Transform FindChildByName(this Transform trans, string name)
    {
        Transform transform = null;
        foreach (Transform item in trans)
        {
            if (item.name == name)
            {
                return item;
            }
            else
            {
                transform = FindChildByName(item, name);
                if (transform != null)
                {
                    return transform;
                }
            }
        }

        return transform;
    }

    /// <summary>
    /// These names and tags are static but neither const nor readonly, so any code can reassign
    /// them at runtime.
    /// </summary>
    public static string PosBaseTransName = "sign";
    public static string RoadParentName = "NewPathParent";
    public static string ScoreLineName = "scoreLine";

    public static string TunnelCameFollowTrans = "cameraTargetTrans";

    //这里存储其他静态化变量
    public static string Tag_Road_TunnelRoad = "TunnelRoad";
    public static string Tag_PathSignName = "PathSign";
    public static string Tag_AddSpeed = "AddSpeed";
    public static string Tag_Pop = "Pop";
}
