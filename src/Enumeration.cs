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
