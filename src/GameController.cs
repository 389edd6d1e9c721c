/*
 * Singleton that holds game-level presentation and score state. ChangeLightCameraFog switches
 * between a start setup and a gameplay setup of light object, post-process profile and fog range.
 * ChangeTunnelFog widens the gameplay fog or restores it. ChangeMaterial picks a colour theme
 * index and writes the matching fog colour, textures and colours into five shared materials. Score
 * and diamond counts arrive through UpdateGameData and go to GameData at game over, and assigning
 * GameState raises GameStateEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;//后处理
using DG.Tweening;

/// <summary>
/// 游戏控制器
/// 主要负责游戏状态、灯光、雾效和材质颜色控制
/// </summary>
public class GameController : MonoBehaviour
{
    private static GameController instance;

    public Transform startLightTrans;//startlight
    public Transform gameLightTrans;

    public PostProcessVolume cameraMainProcess;//camera上的procevolue
    public PostProcessProfile startProcess;
    public PostProcessProfile gameProcess;

    public SpriteRenderer spRender;

    public List<Material> materialList;
    public Material scoreLineMaterial;

    public Color[] fogColorArray;
    public Texture[] flatURoadColorArray;
    public Texture[] uRoadColorArray;
    public Texture[] buildingColorArray;
    public Color[] balloonColorArray;
    public Color[] cloundColorArray;

    /// <summary>
    /// 游戏状态
    /// </summary>
    private int gameState;

    int colorRanIndex;

    int score;
    int diamondNum;
    float popTime;
    float gameTime;
    int gameDistance;
    int skipNum;
    int skipWaterBallNum;
    int passTunnelNum;
    int passObstacleNum;
    int continueScoreLine;
    bool isRevive;


    public delegate void GameStateHandle(StateType type);
    /// <summary>
    /// Raised only from the GameState setter, with StateType.GameState, on every assignment, even
    /// when the value does not change.
    /// </summary>
    public event GameStateHandle GameStateEvent;

    #region 单例静态方法
    public static GameController Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    #region get set

    public int GameState
    {
        get
        {
            return gameState;
        }
        set
        {
            gameState = value;
            if (GameStateEvent != null)
            {
                GameStateEvent(StateType.GameState);//游戏状态改变
            }
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
    }
    public int DiamondNum
    {
        get
        {
            return diamondNum;
        }
    }

    #endregion

    /// <summary>
    /// Of these arguments, only the score, diamond count and revive flag are stored.
    /// </summary>
    public void UpdateGameData(int scoreTem, int diamondNumTem, float popTimeTem,
                               float gameTimeTem, int gameDistanceTem, int skipNumTem,
                               int skipWaterBallNumTem, int passTunnelNumTem, int passObstacleNumTem,
                               int continueScoreLineTem, bool isReviveTem)
    {
        score = scoreTem;
        diamondNum = diamondNumTem;
        isRevive = isReviveTem;
    }

    /// <summary>
    /// Sends the stored score, diamonds and revive flag to GameData, with zeros for the other
    /// fields. UpdateGameData must have run first for current values to be reported.
    /// </summary>
    public void UpdateGameDataWhenGameOver()
    {
        //变量数据一次更新
        GameData.Instance.UpdateGamedata(score, diamondNum, 0, 0, 0, 0, 0, 0, 0, 0,isRevive);
    }

    void Awake()
    {
        instance = this;
        // Asks for 30 fps for the whole application.
        Application.targetFrameRate = 30;
    }

    void Start()
    {
    }

    void Update()
    {

    }

    void OnGUI()
    {
    }

    public void ChangeLightCameraFog(bool isStartLook)
    {
        startLightTrans.gameObject.SetActive(isStartLook);
        gameLightTrans.gameObject.SetActive(!isStartLook);

        if (isStartLook)//startprocess
        {
            cameraMainProcess.profile = startProcess;
            // The fog band is only one unit wide, so fog acts almost like a hard cutoff at 400
            // units in the start view.
            RenderSettings.fogStartDistance = 400;
            RenderSettings.fogEndDistance = 401;
        }
        else//gameprocess
        {
            cameraMainProcess.profile = gameProcess;
            RenderSettings.fogStartDistance = 20;
            RenderSettings.fogEndDistance = 60;
        }

    }


    public void ChangeTunnelFog(bool boolValue)
    {
        if (boolValue)
        {
            // Tunnel fog keeps the start at 20 but moves the end out to 300. false restores the
            // gameplay range of 20 to 60 that ChangeLightCameraFog also sets.
            RenderSettings.fogStartDistance = 20;
            RenderSettings.fogEndDistance = 300;
        }
        else
        {
            RenderSettings.fogStartDistance = 20;
            RenderSettings.fogEndDistance = 60;
        }
    }
    public void ChangeMaterial(bool isFirst)
    {
        if (isFirst)
        {
            // Random.Range(0, n) never returns -1, so the first call accepts any index.
            colorRanIndex = GetDifferentIntNum(-1);
        }
        else
        {
            colorRanIndex = GetDifferentIntNum(colorRanIndex);
        }
        RenderSettings.fogColor = fogColorArray[colorRanIndex];

        // Each theme owns three consecutive flat-road textures, and the integer upper bound is
        // exclusive. For example, theme 2 picks 6, 7 or 8, so flatURoadColorArray needs three
        // entries per fog colour.
        int ran = UnityEngine.Random.Range(colorRanIndex * 3, colorRanIndex * 3 + 3);

        // Slot order in materialList matters (0 through 4). The arrays read by theme index need at
        // least as many entries as fogColorArray.
        materialList[0].mainTexture = flatURoadColorArray[ran];
        materialList[1].mainTexture = uRoadColorArray[colorRanIndex];
        materialList[2].mainTexture = buildingColorArray[colorRanIndex];
        materialList[3].color = balloonColorArray[colorRanIndex];
        materialList[4].color = cloundColorArray[colorRanIndex];
    }

    int GetDifferentIntNum(int num)
    {
        // Draws again until the result differs from num, so back-to-back themes never repeat when
        // two or more exist.
        int ran = UnityEngine.Random.Range(0, fogColorArray.Length);
        while (ran == num)
        {
            ran = UnityEngine.Random.Range(0, fogColorArray.Length);
        }
        return ran;
    }

    public void ChangeScoreLineAlpha()
    {
        // Alpha is set to 0 first, so DOFade always animates from invisible to opaque over half a
        // second.
        Color tem = scoreLineMaterial.color;
        scoreLineMaterial.color = new Color(tem.r, tem.g, tem.b, 0);
        scoreLineMaterial.DOFade(1, 0.5f);
    }
}
