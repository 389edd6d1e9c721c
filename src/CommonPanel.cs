/*
 * Menu panel that shows the diamond total, runs a timed free-diamond gift and drives a purchase
 * flow through GameBridge. Each OnEnable switches the background music, shows the main panel and
 * hides the in-game and loading panels. It then subscribes to GameData change and gift-timer
 * events and to GameBridge callbacks, and OnDisable removes the same three handlers. Whether the
 * gift can be claimed follows GameData.IsNeedCaltime: while it is true the timer event updates a
 * countdown label, and when the timer reports 0 the panel re-reads the state. A purchase shows a
 * mask that stays up until a PayItem or PayFailed callback arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonPanel : MonoBehaviour
{
    #region -- 数据 --
    public UILabel diamondNumLabel;
    public UILabel giftTimeLabel;
    public TweenScale giftGetDiamondTweenScale;
    public TweenAlpha giftGetDiamondTweenAlpha;
    public UILabel giftDiaLabel;
    public UISprite tanHaoSp;
    /// <summary>
    /// Diamonds added per gift claim; Start also shows this amount on the gift label as "+20".
    /// </summary>
    private int giftDiamondNum = 20;
    /// <summary>
    /// Mirrors !IsNeedCaltime as of the last UpdateGiftState. It is also cleared at the moment of a
    /// claim, so a second tap during the reward animation is rejected.
    /// </summary>
    private bool isCanGetGift;
    public TweenScale giftTweenScale;
    public UILabel alredayBuyLabel;
    public TweenScale tweenScalePopTip;

    public GameObject purchasingMask;
    public UILabel purchasingLabel;
    #endregion


    #region -- Mono 方法 --
    // Use this for initialization
    void Start()
    {
        giftDiaLabel.text ="+" + giftDiamondNum.ToString();

        // Label text is read from GameData.textArray by fixed index.
        alredayBuyLabel.text = GameData.Instance.textArray[11];
    }

    private void OnEnable()
    {
        AudioManager.Instance.ChangeBGM(5, true);
        UIManager.Instance.ShowHidePanel("GameMainPanel");
        UIManager.Instance.ShowHidePanel("InGamePanel",false);
        UIManager.Instance.ShowHidePanel("LoadingPanel", false);
        // The state is refreshed and the diamond label filled right away, because the
        // subscriptions only report later changes.
        UpdateGiftState();
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        GameDataChangeRespond(GameDataType.Diamond);
        GameData.Instance.GiftTimeEvent += HandleGiftTimeEvent;
        tweenScalePopTip.gameObject.SetActive(false);
        giftGetDiamondTweenScale.gameObject.SetActive(false);
        // Each enable adds one handler and OnDisable removes it, so repeated enable/disable cycles
        // do not stack handlers.
        GameBridge.Instance.CallBackEvent += HandleCallBackEvent;
        purchasingLabel.text = GameData.Instance.textArray[14];
    }

    private void OnDisable()
    {
        GameData.Instance.GiftTimeEvent -= HandleGiftTimeEvent;
        GameData.Instance.GameDataChangeEvent -= GameDataChangeRespond;
        GameBridge.Instance.CallBackEvent -= HandleCallBackEvent;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// When IsNeedCaltime is true the gift is still counting down, so the exclamation badge and the
    /// pulsing tween are off. Otherwise both are on and clicks are accepted.
    /// </summary>
    private void UpdateGiftState()
    {
        if (GameData.Instance.IsNeedCaltime)
        {
            tanHaoSp.gameObject.SetActive(false);
            isCanGetGift = false;
            giftTweenScale.enabled = false;
        }
        else
        {
            tanHaoSp.gameObject.SetActive(true);
            isCanGetGift = true;
            giftTweenScale.enabled = true;
        }
        giftTimeLabel.text = FormatTimeShow(GameData.Instance.CurrentGiftTime);
    }
    #endregion

    #region -- 时间显示 --
    /// <summary>
    /// num is the remaining seconds. At 0 the method does not print num; it re-reads GameData so
    /// the badge and pulse switch on once IsNeedCaltime has been cleared.
    /// </summary>
    public void HandleGiftTimeEvent(int num)
    {
        if (num == 0)
        {
            UpdateGiftState();
        }
        else
        {
            giftTimeLabel.text = FormatTimeShow(num) + "";
        }
    }
    /// <summary>
    /// Zero-padded mm:ss. For example, 125 gives min 2 and second 5, so "02:05". Minutes are not
    /// capped, so 6000 gives "100:00".
    /// </summary>
    private string FormatTimeShow(int num)
    {
        int min = num / 60;
        int second = num - min * 60;
        return (min <= 9 ? "0" + min : min + "") + ":" + (second <= 9 ? "0" + second : second + "");
    }

    #endregion

    #region -- 点击隐藏--
    public void OnClickClearBtn()
    {
        GameData.Instance.RemoveStoreData();
    }

    /// <summary>
    /// If IsCanPlayADS is 1, a tip pops up for one second. Otherwise the purchasing mask is shown
    /// and waits for HandleCallBackEvent. GameBridge.OnClickBuy is called in both branches.
    /// </summary>
    public void OnClickRemoveADSBtn()
    {
        Debug.Log("sdhf ");
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        if (GameData.Instance.IsCanPlayADS == 1)
        {            
            tweenScalePopTip.gameObject.SetActive(true);
            // Resetting before PlayForward makes each click replay the pop animation from its
            // start.
            tweenScalePopTip.ResetToBeginning();
            tweenScalePopTip.PlayForward();
            StartCoroutine(WaitHideTip());
        }
        else
        {
            purchasingLabel.text = GameData.Instance.textArray[14];
            purchasingMask.SetActive(true);
        }
        GameBridge.Instance.OnClickBuy();
    }

    IEnumerator WaitHideTip()
    {
        yield return new WaitForSeconds(1);
        tweenScalePopTip.gameObject.SetActive(false);
    }

    public void OnClickGiftBtn()
    {
        if (!isCanGetGift)
        {
            AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
            return;
        }
        AudioManager.Instance.playSoundEffect(SoundEffects.SignSuccess);
        giftGetDiamondTweenScale.gameObject.SetActive(true);
        giftGetDiamondTweenScale.ResetToBeginning();
        giftGetDiamondTweenAlpha.ResetToBeginning();
        giftGetDiamondTweenScale.PlayForward();
        giftGetDiamondTweenAlpha.PlayForward();
        // Stops the gift button's pulse as soon as the reward is claimed.
        giftTweenScale.enabled = false;
        StartCoroutine(WaitChangeDiaNum());
    }
    /// <summary>
    /// Everything before the yield runs as soon as StartCoroutine is called, so the diamonds and
    /// flags change in the same frame as the click. Only hiding the reward popup waits 0.8 s.
    /// </summary>
    IEnumerator WaitChangeDiaNum()
    {
        GameData.Instance.DiamondAllNum += giftDiamondNum;
        GameData.Instance.IsNeedCaltime = true;
        isCanGetGift = false;
        tanHaoSp.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.8f);
        giftGetDiamondTweenScale.gameObject.SetActive(false);
    }

    #endregion

    #region -- 数据改变响应 --
    /// <summary>
    /// None is treated as "refresh everything", which OnEnable relies on through its direct Diamond
    /// call.
    /// </summary>
    public void GameDataChangeRespond(GameDataType type)
    {
        if (type == GameDataType.Diamond || type == GameDataType.None)
        {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
        }
    }
    #endregion


    #region -- 应用宝信息回调 --
    /// <summary>
    /// PayItem hides the mask at once. PayFailed swaps in the text at index 15 and hides the mask
    /// after one second. Other callback types are ignored.
    /// </summary>
    public void HandleCallBackEvent(CallBackType type, string info)
    {
        if(type == CallBackType.PayItem)
        {
            purchasingMask.SetActive(false);
        }else if(type == CallBackType.PayFailed)
        {
            purchasingLabel.text = GameData.Instance.textArray[15];
            StartCoroutine(WaitHidePop());
        }
    }

    IEnumerator WaitHidePop()
    {
        yield return new WaitForSeconds(1);
        purchasingMask.SetActive(false);
    }

    #endregion
}
