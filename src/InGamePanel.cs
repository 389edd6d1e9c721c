/*
 * In-game HUD that shows the score, diamonds, best score, floating bonus popups and a pause menu.
 * It also has a full-screen button whose drag or click resumes play. The score label is seeded
 * from PlayerCollisionManager.Score on each enable and then advanced by ScoreChangeHandle; bonus
 * types add their points only after their popup has played. firstPlayGame and isPause are shared
 * by OnDrag, Update and OnClickChangeCorlor. OnDrag picks one of three resume paths: first ever
 * play, revive, or ordinary resume. Pausing only stops the player; play restarts when the button
 * is dragged or tapped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGamePanel : MonoBehaviour
{
    #region -- 数据 --

    public Transform pauseTrans;
    public Transform popPausePanelTrans;

    public UILabel diamondNumLabel;

    public UIButton dragToGameBtn;
    public UILabel scoreLabel;
    /// <summary>
    /// Local running total shown on the label. OnEnable re-seeds it, and bonus points arrive only
    /// after their popup delay, so it can briefly trail the manager's score.
    /// </summary>
    private int scoreNum;
    public UILabel bestScoreLabel;

    public UILabel extraScoreLabel;
    public TweenScale tweenScale_ExtraScore; //分数之外的加分

    //碰撞加分
    public UILabel extra_CollsionLabel;
    public TweenPosition tweenPos_Extra_Collsion;

    /// <summary>
    /// Copied from GameData in Start, where 0 means the player has never started a run. The first
    /// OnDrag sets it to 1 both here and in GameData, so that branch runs once.
    /// </summary>
    private int firstPlayGame; //首次开始游戏
    /// <summary>
    /// Set by OnClickChangeCorlor and cleared by OnDrag.
    /// </summary>
    private bool isPause;
    #endregion

    #region -- Mono 方法  --
    // Use this for initialization
    void Start()
    {
        //注意是假的拖拽事件
        UIEventListener listener_Btn = UIEventListener.Get(dragToGameBtn.gameObject);
        listener_Btn.onDrag += OnDrag;
        // Tap and drag both go to OnDrag, so either gesture resumes play.
        listener_Btn.onClick += OnClick;
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        // None refreshes both the diamond and the best-score labels.
        GameDataChangeRespond(GameDataType.None);

        firstPlayGame = GameData.Instance.IsFirstPlayGame;
        // Unity calls OnEnable before Start, so this can turn on the button that OnEnable had
        // hidden when the player is not reviving.
        if (firstPlayGame == 0)
        {
            dragToGameBtn.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Once isPause is set the player stays pinned every frame until OnDrag resumes play.
        if (isPause)
        {
            PlayerController.Instance.GetComponent<Rigidbody>().velocity = Vector3.zero;
            PlayerController.Instance.ControllerGravity(false);
        }
    }

    private void OnEnable()
    {
        // Re-seeded each enable, which also makes up for any delayed bonus that was lost when its
        // coroutine stopped with the disabled object.
        scoreNum = PlayerCollisionManager.Instance.Score;
        scoreLabel.text = scoreNum.ToString();
        PlayerCollisionManager.Instance.ScoreChangeEvent += ScoreChangeHandle;
        popPausePanelTrans.gameObject.SetActive(false);
        // A revive waits for the player to drag before play resumes.
        if (PlayerCollisionManager.Instance.IsRevive)
        {
            dragToGameBtn.gameObject.SetActive(true);
        }
        else
        {
            dragToGameBtn.gameObject.SetActive(false);
        }
        pauseTrans.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        PlayerCollisionManager.Instance.ScoreChangeEvent -= ScoreChangeHandle;
    }
    #endregion

    #region -- 事件监听 --
    /// <summary>
    /// The game state becomes Pause and the player is stopped. Resuming needs OnClickGoOnBtn, which
    /// only reveals the drag button, and then OnDrag, which restores the Normal state.
    /// </summary>
    public void OnClickPauseBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        GameController.Instance.GameState = (int)GameStateCode.Pause;
        PlayerController.Instance.ControllerGravity(false);
        PlayerController.Instance.ZeroSpeed();
        popPausePanelTrans.gameObject.SetActive(true);
        pauseTrans.gameObject.SetActive(false);
    }

    public void OnClickReturnMainPanel()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        LoadSceneManager.Instance.LoadSceneDirect(1);
        LoadSceneManager.Instance.LoadEasyScene(1, "CommonPanel");
        GameBridge.Instance.OnClickHideBanner();
    }

    public void OnClickGoOnBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        popPausePanelTrans.gameObject.SetActive(false);
        dragToGameBtn.gameObject.SetActive(true);
        pauseTrans.gameObject.SetActive(true);
    }

    public void OnClickRestart()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        // isRestart is read by StartEffectController.Start, which skips the door intro, plays a
        // shortened fade and clears the flag.
        GameController.Instance.ChangeMaterial(true);
        GameData.Instance.isRestart = true;
        UIManager.Instance.ShowHidePanel("InGamePanel", false);
        LoadSceneManager.Instance.LoadEasyScene(1, string.Empty);
    }

    public void OnClick(GameObject obj)
    {
        // OnDrag ignores both arguments, so null and zero are enough.
        OnDrag(null, Vector2.zero);
    }
    /// <summary>
    /// All three branches set the state to Normal. A first play also records completion, then
    /// restores speed and gravity. A revive hands the rest to PlayerCollisionManager.WaitRevive. An
    /// ordinary resume restores speed and gravity directly.
    /// </summary>
    public void OnDrag(GameObject btn, Vector2 delta)
    {
        isPause = false;
        if (firstPlayGame == 0)
        {
            firstPlayGame = 1;
            GameData.Instance.IsFirstPlayGame = 1;
            PlayerController.Instance.ReviveAddSpeed();
            PlayerController.Instance.ControllerGravity(true);
            GameController.Instance.GameState = (int)GameStateCode.Normal;
        }
        else
        {
            if (PlayerCollisionManager.Instance.IsRevive)
            {
                GameController.Instance.GameState = (int)GameStateCode.Normal;
                PlayerCollisionManager.Instance.WaitRevive();
            }
            else
            {
                GameController.Instance.GameState = (int)GameStateCode.Normal;
                PlayerController.Instance.ReviveAddSpeed();
                PlayerController.Instance.ControllerGravity(true);
            }
        }
        dragToGameBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// The state is not changed here. isPause makes Update hold the player still every frame until
    /// OnDrag clears it.
    /// </summary>
    public void OnClickChangeCorlor()
    {
        GameController.Instance.ChangeMaterial(false);
        isPause = true;
        PlayerController.Instance.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerController.Instance.ControllerGravity(false);
    }

    #endregion

    #region -- 委托回调 --
    /// <summary>
    /// ScoreLine plays a sound and a scale popup, and its points land after 1.4 s. CollsionScore
    /// shows a moving popup, and its points land after 0.4 s. Any other type is added at once.
    /// Example: with a score of 10 and ScoreLine +5, the popup shows "+5", and the label stays 10
    /// for 1.4 s before becoming 15.
    /// </summary>
    public void ScoreChangeHandle(UpdateScoreType type, int addScore)
    {
        if (type == UpdateScoreType.ScoreLine)
        {
            AudioManager.Instance.playSoundEffect(SoundEffects.GetExtrolScore);
            UpdateScoreLineScore(addScore);
        }else if(type == UpdateScoreType.CollsionScore)
        {
            UpdateCollsionScore(addScore);
        }
        else
        {
            scoreNum += addScore;
            scoreLabel.text = string.Empty + scoreNum;
        }
    }

    private void UpdateScoreLineScore(int num)
    {
        // Reset before playing, so a new bonus restarts the popup even while an earlier one is
        // showing.
        tweenScale_ExtraScore.gameObject.SetActive(true);
        extraScoreLabel.text = "+" + num;
        tweenScale_ExtraScore.ResetToBeginning();
        tweenScale_ExtraScore.PlayForward();
        StartCoroutine(WaitUpdateScore(num));
    }

    private void UpdateCollsionScore(int num)
    {
        extra_CollsionLabel.gameObject.SetActive(true);
        extra_CollsionLabel.text = "+" + num;
        tweenPos_Extra_Collsion.ResetToBeginning();
        tweenPos_Extra_Collsion.PlayForward();
        StartCoroutine(WaitUpdateCollsionScore(num));
    }

    /// <summary>
    /// Each coroutine adds its own amount, so overlapping bonuses are all counted even though they
    /// share one popup.
    /// </summary>
    IEnumerator WaitUpdateScore(int addScore)
    {
        yield return new WaitForSeconds(1.4f);
        tweenScale_ExtraScore.gameObject.SetActive(false);
        scoreNum += addScore;
        scoreLabel.text = string.Empty + scoreNum;

    }

    IEnumerator WaitUpdateCollsionScore(int addScore)
    {
        yield return new WaitForSeconds(0.4f);
        tweenPos_Extra_Collsion.gameObject.SetActive(false);
        scoreNum += addScore;
        scoreLabel.text = string.Empty + scoreNum;

    }

    /// <summary>
    /// None refreshes both labels; each specific type refreshes only its own label.
    /// </summary>
    public void GameDataChangeRespond(GameDataType type)
    {
        if (type == GameDataType.None)
        {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
            bestScoreLabel.text = string.Empty + GameData.Instance.BestScore;
        }
        else if (type == GameDataType.Diamond)
        {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
        }
        else if(type == GameDataType.BestScore)
        {
            bestScoreLabel.text = string.Empty + GameData.Instance.BestScore;
        }
    }
    #endregion
}
