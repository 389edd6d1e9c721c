/*
 * Keeps the player's saved numbers and switches in PlayerPrefs, reading the stored value on every
 * get and writing it on every set, with no copy held in fields. One instance is made lazily on a
 * DontDestroyOnLoad object, and its Awake also loads the texts for the bridge's language. The
 * diamond, best-score and switch setters raise GameDataChangeEvent with their GameDataType, while
 * the other flags and the skin and rank data are saved without an event. Two timers live only in
 * memory: a coroutine that counts down the diamond gift and reports each second through
 * GiftTimeEvent, and an interstitial-ad gap measured in game time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家存档数据: read through PlayerPrefs on every get and written on every set, so
/// PlayerPrefs.DeleteAll forgets everything. Made on first use and kept across scene loads.
/// </summary>
public class GameData : MonoBehaviour
{
    #region -- 数据 --
    /// <summary>
    /// Set by Awake as well as by the Instance getter.
    /// </summary>
    private static GameData instance;

    //当前语言的文字
    public string[] textArray;

    //重新开始游戏(跳过开门)
    public bool isRestart;

    //数据改变事件
    public delegate void GameDataChangeHandle(GameDataType type);
    /// <summary>
    /// Raised after the new value is stored, so a listener that reads the property sees it.
    /// </summary>
    public event GameDataChangeHandle GameDataChangeEvent;

    //钻石礼包倒计时事件, 参数为剩余秒数
    public delegate void GiftTimeHandle(int num);
    public event GiftTimeHandle GiftTimeEvent;

    //钻石礼包间隔(秒)
    private int giftTime = 180;
    /// <summary>
    /// Remaining seconds, 0 whenever no countdown is running.
    /// </summary>
    private int currentGiftTime;
    private bool isNeedCaltime;
    /// <summary>
    /// The running countdown, kept so that IsNeedCaltime can stop it before starting another.
    /// </summary>
    private IEnumerator giftTimeRoutine;

    //插屏广告间隔(秒, 游戏时间)
    private float inserAdInterval = 60;
    /// <summary>
    /// Time.time of the last StartInserCalTime, used only once isInserCalTime is true.
    /// </summary>
    private float inserStartTime;
    private bool isInserCalTime;
    #endregion

    #region 单例静态方法
    public static GameData Instance
    {
        get
        {
            // Unity's null check also treats a destroyed instance as null, so a new object is made
            // then; AddComponent runs Awake at once, which already sets instance, and the
            // assignment here stores the same component again.
            if (instance == null)
            {
                GameObject go = new GameObject("GameData");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<GameData>();
            }
            return instance;
        }
    }
    #endregion

    #region -- Mono 方法 --
    void Awake()
    {
        instance = this;
        // GameBridge.Instance must be available when GameData is first used.
        textArray = LanguageData.GetTextData(GameBridge.Instance.GetLanguage());
    }
    #endregion

    #region -- 游戏数据 --
    public int DiamondAllNum
    {
        get
        {
            // The key joins StringManager.GameMainData with the enum value's name, such as
            // Diamond; a value never saved reads as 0.
            return PlayerPrefs.GetInt(StringManager.GameMainData + GameDataType.Diamond, 0);
        }
        set
        {
            PlayerPrefs.SetInt(StringManager.GameMainData + GameDataType.Diamond, value);
            OnGameDataChange(GameDataType.Diamond);
        }
    }

    public int BestScore
    {
        get
        {
            return PlayerPrefs.GetInt(StringManager.GameMainData + GameDataType.BestScore, 0);
        }
        set
        {
            PlayerPrefs.SetInt(StringManager.GameMainData + GameDataType.BestScore, value);
            OnGameDataChange(GameDataType.BestScore);
        }
    }

    /// <summary>
    /// Called once per game over; only a beaten best score is saved.
    /// </summary>
    public void UpdateGamedata(int score, int diamondNum, float popTime, float gameTime, int gameDistance,
                               int skipNum, int skipWaterBallNum, int passTunnelNum, int passObstacleNum,
                               int continueScoreLine, bool isRevive)
    {
        // Only a strictly higher score is stored: 120 over a best of 100 saves 120, while an equal
        // 100 writes nothing and raises no event.
        if (score > BestScore)
        {
            BestScore = score;
        }
    }

    //清除所有存档
    public void RemoveStoreData()
    {
        // Empties all of PlayerPrefs, not only the keys this class writes.
        PlayerPrefs.DeleteAll();
    }
    #endregion

    #region -- 设置开关 --
    public bool IsCanPlayBgm
    {
        get
        {
            return GetSwitch(GameDataType.Music);
        }
        set
        {
            SetSwitch(GameDataType.Music, value);
        }
    }

    public bool IsCanPlaySounEffect
    {
        get
        {
            return GetSwitch(GameDataType.Sound);
        }
        set
        {
            SetSwitch(GameDataType.Sound, value);
        }
    }

    public bool IsCanShake
    {
        get
        {
            return GetSwitch(GameDataType.Shake);
        }
        set
        {
            SetSwitch(GameDataType.Shake, value);
        }
    }

    //开关默认打开, 存为 1/0
    private bool GetSwitch(GameDataType type)
    {
        // All three switches build their key from StringManager.Music followed by the type's name;
        // a key never written reads as 1, so a fresh install has music, sound and shake on.
        return PlayerPrefs.GetInt(StringManager.Music + type, 1) == 1;
    }

    private void SetSwitch(GameDataType type, bool value)
    {
        PlayerPrefs.SetInt(StringManager.Music + type, value ? 1 : 0);
        // Each switch change is reported with its own type.
        OnGameDataChange(type);
    }
    #endregion

    #region -- 其他标记 --
    //0: 还没有玩过
    public int IsFirstPlayGame
    {
        get
        {
            return PlayerPrefs.GetInt(StringManager.FirstPlayGame, 0);
        }
        set
        {
            PlayerPrefs.SetInt(StringManager.FirstPlayGame, value);
        }
    }

    //1: 已去广告
    public int IsCanPlayADS
    {
        get
        {
            return PlayerPrefs.GetInt(StringManager.IsCanPlayADS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(StringManager.IsCanPlayADS, value);
        }
    }

    //1: 已进过排行榜
    public int IsEnterRank
    {
        get
        {
            return PlayerPrefs.GetInt(StringManager.IsEnterRank, 0);
        }
        set
        {
            PlayerPrefs.SetInt(StringManager.IsEnterRank, value);
        }
    }
    #endregion

    #region -- 皮肤 --
    public int Skin_SelectedID
    {
        get
        {
            return PlayerPrefs.GetInt(StringManager.SkinSelectedID, 0);
        }
        set
        {
            PlayerPrefs.SetInt(StringManager.SkinSelectedID, value);
        }
    }

    //皮肤解锁状态, 以'/'分隔存储; 没有存储时为空列表
    public List<int> Skin_LockInfoList
    {
        get
        {
            return UnityHelper.MakeList(PlayerPrefs.GetString(StringManager.SkinLockedInfoID, string.Empty));
        }
        set
        {
            // Saved as the numbers joined by '/', so [1, 0, 2] becomes "1/0/2"; null and an empty
            // list both save an empty string.
            string str = value == null ? string.Empty : string.Join("/", value);
            PlayerPrefs.SetString(StringManager.SkinLockedInfoID, str);
        }
    }

    //视频或分享解锁皮肤的已完成次数
    public int GetSkinLockAddNum(int id)
    {
        // Each skin id has its own counter key, StringManager.SkinLockAddNum followed by the id,
        // which reads 0 until saved.
        return PlayerPrefs.GetInt(StringManager.SkinLockAddNum + id, 0);
    }

    public void SaveSkinLockAddNum(int id, int num)
    {
        PlayerPrefs.SetInt(StringManager.SkinLockAddNum + id, num);
    }
    #endregion

    #region -- 排行榜 --
    public string GetRankScoreData()
    {
        return PlayerPrefs.GetString(StringManager.RankOrderScore, string.Empty);
    }

    public void SaveRankData(string scoreStr)
    {
        PlayerPrefs.SetString(StringManager.RankOrderScore, scoreStr);
    }

    /// <summary>
    /// Returns the stored day of the month (0 when none) and stores today's.
    /// </summary>
    public int GetDateStore()
    {
        // Reading always overwrites: with 5 stored on the 6th of the month, the first call returns
        // 5 and a second call that day returns 6.
        int storeDay = PlayerPrefs.GetInt(StringManager.DateStore, 0);
        PlayerPrefs.SetInt(StringManager.DateStore, DateTime.Now.Day);
        return storeDay;
    }
    #endregion

    #region -- 钻石礼包倒计时 --
    /// <summary>
    /// Setting true (re)starts the countdown of giftTime seconds; it turns false by itself when
    /// the countdown ends.
    /// </summary>
    public bool IsNeedCaltime
    {
        get
        {
            return isNeedCaltime;
        }
        set
        {
            // A running countdown is stopped first, so at most one runs; true and false both reset
            // the remaining time to 0, and setting false raises no gift event.
            if (giftTimeRoutine != null)
            {
                StopCoroutine(giftTimeRoutine);
                giftTimeRoutine = null;
            }
            isNeedCaltime = value;
            currentGiftTime = 0;
            if (value)
            {
                giftTimeRoutine = CalGiftTime();
                StartCoroutine(giftTimeRoutine);
            }
        }
    }

    //剩余秒数, 不计时为0
    public int CurrentGiftTime
    {
        get
        {
            return currentGiftTime;
        }
    }

    IEnumerator CalGiftTime()
    {
        // With giftTime at 180, listeners hear 180 at once, then 179 down to 1 a second apart;
        // WaitForSeconds follows scaled game time.
        currentGiftTime = giftTime;
        OnGiftTime(currentGiftTime);
        while (currentGiftTime > 0)
        {
            yield return new WaitForSeconds(1);
            currentGiftTime--;
            if (currentGiftTime > 0)
            {
                OnGiftTime(currentGiftTime);
            }
        }
        // 先结束计时, 再通知0 (监听者会读取 IsNeedCaltime)
        isNeedCaltime = false;
        giftTimeRoutine = null;
        OnGiftTime(0);
    }
    #endregion

    #region -- 插屏广告 --
    //去广告后或上次插屏后的一段时间内不播插屏
    public bool IsCanPlayInserAd
    {
        get
        {
            // Removed ads block interstitials outright. Otherwise, once StartInserCalTime has run,
            // they wait inserAdInterval seconds: started at 100, a Time.time of 130 gives false
            // and 160 gives true, since 60 is not below 60.
            if (IsCanPlayADS == 1)
            {
                return false;
            }
            if (isInserCalTime && Time.time - inserStartTime < inserAdInterval)
            {
                return false;
            }
            return true;
        }
    }

    public void StartInserCalTime()
    {
        isInserCalTime = true;
        inserStartTime = Time.time;
    }
    #endregion

    #region -- 事件 --
    private void OnGameDataChange(GameDataType type)
    {
        // The null check covers an event with no subscribers.
        if (GameDataChangeEvent != null)
        {
            GameDataChangeEvent(type);
        }
    }

    private void OnGiftTime(int num)
    {
        if (GiftTimeEvent != null)
        {
            GiftTimeEvent(num);
        }
    }
    #endregion
}
