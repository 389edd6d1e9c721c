/// <summary>
/// Enum Collection
/// </summary>
public enum StateType
{
    GameState = 0,
}

public enum PathBigType
{
    DangBan = 0,
    TanTanWaterBall = 1,
    Tunnel = 2,             //隧道.
}

public enum RoadType
{
    FlatRoad = 0,
    URoad = 1,
    CurveRoad = 2,
    WaterBall = 3,
    Tunnel = 4,         //没有加了隧道.
    None = 5,
}

// record data type
public enum GameDataType
{
    Diamond = 0,
    Music = 1,
    Sound = 2,
    Shake = 3,
    BestScore = 4,
    GameAllTime = 5,
    GameAllDistance = 6,
    None = 7,
}

// 分数类型
public enum UpdateScoreType
{
    BaseScore = 0,
    PopTimeScore = 1,
    CollsionScore = 2,
    ScoreLine = 3,
}

// 底部那组数字的现实类型
public enum DiamondShowType
{
    Single = 0,
    MultiBigInterval = 1,
    MultiSmallInterval = 2,
    None = 3,
}

// 音效配置文件中， 按照顺序查找的各种音效
public enum SoundEffects
{
    /// <summary>
    /// Values follow declaration order, so inserting a member shifts every later value and every
    /// later lookup.
    /// </summary>
    ClickBalloon = 0,
    Death_Flat = 1,
    Death_Obstacle = 2,
    GetDiamond = 3,
    Pop_OnFlat = 4,
    Pop_WaterBall = 5,
    PopSkyPro = 6,
    SignSuccess = 7,
    GetAddSpeed = 8,
    GetExtrolScore = 9,
    ShareSuccess = 10,
    DropWater = 11,
    ClickBtn = 12,
}

//调用平台回掉类型.
public enum CallBackType
{
    /// <summary>
    /// SkinPanel reacts only to VedioUnlockSkin, VedioSkinDiamondNotEnough and ShareUnlockSkin; it
    /// ignores every other value.
    /// </summary>
    VedioUnlockSkin = 0,					//播视频解锁皮肤成功
    VedioSkinDiamondNotEnough = 1,		//因皮肤钻石太少播视频获取钻石
    VedioRevive = 2,						//复活
    VedioOverPanel = 3,						//视频广告加倍钻石
    ShareUnlockSkin = 4,					//分享到群组得到皮肤

	PayItem = 5,							//购买成功
	PayFailed = 6,							//购买失败
	VedioFailure = 7,						//视频观看失败，没有获得奖励
    VedioNoLoaded = 8,                      //视频没有加载到
    None = 9,
}

// 游戏状态 (GameController.GameState 的取值), 别名对应各处调用的名字
public enum GameStateCode
{
    /// <summary>
    /// Start and Wait share 0 with GameStart, and Normal shares 1 with Run, so a check against any
    /// alias matches the same state; Pause is 4, leaving 3 unassigned.
    /// </summary>
    GameStart = 0,          //开始界面
    Start = 0,
    Wait = 0,
    Run = 1,                //运行中
    Normal = 1,
    Death = 2,              //死亡
    Pause = 4,              //暂停
}

// 物品类型 (数据管理器的关卡)
public enum ItemType
{
    /// <summary>
    /// SkinPanel passes this value to SkinDataManager.GetData as the category for every skin it
    /// loads.
    /// </summary>
    Skin = 1,
}

// 皮肤锁定状态
public enum lockState
{
    /// <summary>
    /// These ints are what SkinPanel stores in Skin_LockInfoList. SkinPanel compares them against
    /// InteractiveType, so Lock must stay equal to UnLock (0) and AleadyUnlock equal to CanBeChange
    /// (1).
    /// </summary>
    Lock = 0,
    AleadyUnlock = 1,
}

// 皮肤点击后的交互类型
public enum InteractiveType
{
    /// <summary>
    /// HandleClickSkinBtnEvent matches an item's LockState against these values; 0 routes to
    /// unlocking and 1 to selecting.
    /// </summary>
    UnLock = 0,
    CanBeChange = 1,
}

// 皮肤解锁方式
public enum UnLockType
{
    /// <summary>
    /// HandleLockedItem casts an item's LockType to this enum; any value outside 0 to 2 reaches the
    /// default branch and nothing happens.
    /// </summary>
    DiamondUnLock = 0,
    VedioUnLock = 1,
    ShareToFriendUnLock = 2,
}

// 面板深度
public enum DepthCode
{
    Normal = 3,
}
