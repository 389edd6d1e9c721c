/*
 * Main menu panel that shows the best score and a music toggle, and navigates to other panels.
 * Most navigation buttons play a click sound, show their target panel through UIManager and hide
 * this one. The best-score label is filled in Start and then kept current through
 * GameData.GameDataChangeEvent. The music icons reflect GameData.IsCanPlayBgm: they are refreshed
 * on every enable and flipped by the toggle button. Starting a game raises StartGameEvent with id
 * 1 and hides both this panel and CommonPanel.
 */
using UnityEngine;

public class GameMainPanel : MonoBehaviour
{

    public UISprite musicCloseSp;
    public UISprite musicOpen;
    public UILabel scoreLabel;
    public UILabel playLabel;

    private void Awake()
    {
        // Set in Awake so the label is ready before the panel is first enabled or started.
        playLabel.text = GameData.Instance.textArray[9];
    }
    // Use this for initialization
    void Start()
    {
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        // Filled immediately because the event only reports later changes.
        GameDataChangeRespond(GameDataType.BestScore);
    }

    private void OnEnable()
    {
        InitMusicBg();
    }

    /// <summary>
    /// Music allowed means the "open" icon, so UpdateMusicBtn gets the negation of IsCanPlayBgm.
    /// </summary>
    private void InitMusicBg()
    {
        if (GameData.Instance.IsCanPlayBgm)
        {
            UpdateMusicBtn(false);
        }
        else
        {
            UpdateMusicBtn(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region -- 按钮点击 --
    public void OnClickStartGame()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        
        // Id 1 is the value StartEffectController.StartGame checks before opening the door and
        // starting the fall.
        EventSender.Instance.TriggerStartGameEvent(gameObject, new MyEventArgs(1, string.Empty));
        UIManager.Instance.ShowHidePanel("GameMainPanel", false);
        UIManager.Instance.ShowHidePanel("CommonPanel", false);
    }

    public void OnClickRankBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("RankPanel");
        UIManager.Instance.ShowHidePanel("GameMainPanel", false);
    }

    public void OnClickShareBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
    }

    public void OnClickSetBtnClose()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        // The flag is written back to GameData and the icons are updated to match the new value.
        if (GameData.Instance.IsCanPlayBgm)
        {
            GameData.Instance.IsCanPlayBgm = false;
            UpdateMusicBtn(true);
        }
        else
        {
            GameData.Instance.IsCanPlayBgm = true;
            UpdateMusicBtn(false);
        }
    }
    /// <summary>
    /// true shows the "closed" sprite and hides the "open" one; false does the reverse, so exactly
    /// one is visible.
    /// </summary>
    private void UpdateMusicBtn(bool value)
    {
        musicCloseSp.gameObject.SetActive(value);
        musicOpen.gameObject.SetActive(!value);
    }

    public void OnClickSkinBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("SkinPanel");
        UIManager.Instance.ShowHidePanel("GameMainPanel", false);
        // Lowers the camera rig for the skin view.
        StartEffectController.Instance.OpenSkinPanelUpDownCamera(true);

    }

    public void OnClickSignBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("SignPanel");
        UIManager.Instance.ShowHidePanel("GameMainPanel", false);

    }

    public void OnClickShopBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("ShopPanel");
        UIManager.Instance.ShowHidePanel("GameMainPanel", false);
    }

    #endregion

    #region -- 数据改变响应 --
    /// <summary>
    /// None refreshes the label as well as BestScore.
    /// </summary>
    public void GameDataChangeRespond(GameDataType type)
    {
        if (type == GameDataType.BestScore || type == GameDataType.None)
        {
            scoreLabel.text = string.Empty + GameData.Instance.BestScore;
        }
    }
    #endregion
}
