/*
 * Runs the skin selection panel: it lists every skin, highlights the chosen one and unlocks skins
 * with diamonds, video ads or shares. Start loads skin data and the saved lock list, then fills
 * the grid, reusing existing children before it instantiates new ones. Item clicks arrive through
 * SkinSelectEvent. A locked item either spends diamonds at once or starts a platform video or
 * share, and that result comes back later through HandleCallBackEvent. Skin IDs index skinList,
 * itemList and lockInfoList directly, so IDs must match list positions. While the panel is enabled
 * the game state is forced to Death, and it is restored on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkinPanel : MonoBehaviour
{

    /// <summary>
    /// Index into itemList of the highlighted skin. It is seeded from Skin_SelectedID and moved
    /// only after the old item is deselected.
    /// </summary>
    private int currentSelectIndex;
    public GameObject item;
    public Transform itemParent;

    public Transform popBuySkinTrans;

    public UILabel skinPabnelLabel;
    public UILabel getSkinTipLabel;

    public TweenScale getNewSkinTweenScale;
    public TweenAlpha getDiaTweenAlpha;
    public TweenScale getDiaTweenScale;

    public UILabel tipLb;
    public UILabel vedioCanGetDiaNumLb;
    public UILabel vedioGetDiaRewardLb;

    public UIButton returnBtn;

    SkinDataManager skinDataManager;
    /// <summary>
    /// ID of the locked skin whose unlock is in progress. Asynchronous video and share callbacks
    /// read it, so they always apply to the most recently clicked locked item.
    /// </summary>
    private int nowBuySkinID;

    private int vedioGetCoinNum = 50;										//播一次视频能获得的钻石数量(客户端存储)

    /// <summary>
    /// Game state saved on enable so OnDisable can put it back.
    /// </summary>
    private int saveGameState;
    private List<int> lockInfoList = new List<int>();
    private List<SkinData> skinList = new List<SkinData>();
    private List<SkinItem> itemList = new List<SkinItem>();
    /// <summary>
    /// Cleared for 0.3 seconds after each skin change by WaitChangeClickstate, so rapid clicks
    /// cannot switch models mid-animation.
    /// </summary>
    bool isCanChangePlayer = true;
    private void Awake()
    {
        getSkinTipLabel.text = GameData.Instance.textArray[10];
        skinPabnelLabel.text = GameData.Instance.textArray[0];
		tipLb.text = GameData.Instance.textArray[3];

        // This subscription is made once in Awake, not in OnEnable/OnDisable, so it stays in place
        // while the panel is hidden.
        GameBridge.Instance.CallBackEvent += HandleCallBackEvent;
    }

    void OnEnable()
    {
        // The current state must be saved before it is overwritten, or OnDisable would restore
        // Death.
        saveGameState = GameController.Instance.GameState;
        GameController.Instance.GameState = (int)GameStateCode.Death;//防止新手期间，显示领取皮肤提示.

        EventSender.Instance.SkinSelectEvent += HandleClickSkinBtnEvent;
        UIEventListener.Get(returnBtn.gameObject).onDrag += OnDrag;
        UIEventListener.Get(returnBtn.gameObject).onDragEnd += OnDragEnd;

        isCanChangePlayer = true;

        getDiaTweenScale.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        EventSender.Instance.SkinSelectEvent -= HandleClickSkinBtnEvent;
        UIEventListener.Get(returnBtn.gameObject).onDrag -= OnDrag;
        UIEventListener.Get(returnBtn.gameObject).onDragEnd -= OnDragEnd;

        // Hides the new-skin popup so it does not show again the next time the panel opens.
        getNewSkinTweenScale.gameObject.SetActive(false);

        GameController.Instance.GameState = saveGameState;
    }
    // Use this for initialization
    void Start()
    {
        InitData();
        InitAllSkin();

        // With vedioGetCoinNum at 50, this shows "50" here and "+50" on the reward label.
        vedioCanGetDiaNumLb.text = vedioGetCoinNum.ToString();
        vedioGetDiaRewardLb.text = "+" + vedioGetCoinNum;

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPress(GameObject btn, bool isPressed)
    {
        //如果在新手期间就打开皮肤界面，则点击屏幕后，新手结束
        GameController.Instance.GameState = (int)GameStateCode.Death;
    }

    public void OnDrag(GameObject btn, Vector2 delta)
    {
        // Scales raw drag pixels down before rotating the camera; a 50-pixel drag passes a
        // rotation of 1.
        StartEffectController.Instance.CameraRotateController(delta * 0.02f);
    }

    public void OnDragEnd(GameObject obj)
    {
        StartEffectController.Instance.TouchOver();
    }

    void InitData()
    {
        skinDataManager = DataManager.m_SkinDataManager;
        // Loops i from 0 to the dictionary count and asks for each i as an ID, so skin IDs must
        // run 0, 1, 2 … with no gaps.
        for (int i = 0; i < skinDataManager.m_SkinDataDic.Count; i++)
        {
            skinList.Add(skinDataManager.GetData((int)ItemType.Skin, i));
        }

        lockInfoList = GameData.Instance.Skin_LockInfoList;
        // An empty saved list means there are no lock records yet. It is filled with one Lock per
        // skin, skin 0 is unlocked, and the list is saved back.
        if (lockInfoList.Count == 0)
        {
            for (int i = 0; i < skinList.Count; i++)
            {
                lockInfoList.Add((int)lockState.Lock);
            }

            //	默认状态第一个解锁.
            lockInfoList[0] = (int)lockState.AleadyUnlock;
            GameData.Instance.Skin_LockInfoList = lockInfoList;
        }
        // This index is used into itemList without a range check, so the saved ID must be below
        // the skin count.
        currentSelectIndex = GameData.Instance.Skin_SelectedID;

    }

    void InitAllSkin()
    {
        for (int i = 0; i < skinList.Count; i++)
        {
            SkinItem skinItem = null;
            // Children already under the grid are reused first. For example, with 3 children and 5
            // skins, items 0–2 are reused and items 3–4 are instantiated.
            if (i < itemParent.childCount)
            {
                skinItem = itemParent.GetChild(i).GetComponent<SkinItem>();
            }
            else
            {
                GameObject _go = Instantiate(item);
                if (_go != null)
                {

                    Transform _transform = _go.transform;
                    skinItem = _transform.GetComponent<SkinItem>();
                    _transform.parent = itemParent;
                    _transform.localScale = Vector3.one;
                    // Scale and position are reset after reparenting. UIGrid then places the item
                    // when repositionNow is handled.
                    _transform.localPosition = Vector3.zero;
                }
            }

            if (skinItem != null)
            {
                itemList.Add(skinItem);
                // 分别传递ID，图片地址， 解锁状态，解锁所需金额 初始化item
                skinItem.Init(skinList[i].ID, skinList[i].UIPortraitName, lockInfoList[i], skinList[i].UnlockDiamondNum, skinList[i].SkinName, skinList[i].LockType);
            }

        }
        itemParent.GetComponent<UIGrid>().repositionNow = true;

        //选中状态
        itemList[currentSelectIndex].IsBeSelected(true);
    }

    public void OnClickReturnBtn()
    {
        popBuySkinTrans.gameObject.SetActive(false);                        //强制关闭购买界面
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("SkinPanel", false, (int)DepthCode.Normal);


        // The check runs after the panel is hidden. If hiding deactivates this object, OnDisable
        // has already restored the saved state; the forced Death value never equals GameStart.
        if(GameController.Instance.GameState == (int)GameStateCode.GameStart)
        {
            UIManager.Instance.ShowHidePanel("GameMainPanel", true, (int)DepthCode.Normal);
            StartEffectController.Instance.OpenSkinPanelUpDownCamera(false);
        }
    }

    public void OnClickPopVedioGetDiaBtn()
    {
        //播放音效
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        popBuySkinTrans.gameObject.SetActive(false);
        //播放视频，获取钻石
        GameBridge.Instance.VedioBackType = CallBackType.VedioSkinDiamondNotEnough;
        GameBridge.Instance.OnClickPlayVedio();

        //CALLBACK：B播视频_解皮肤_金币不够/金币不够弹框广告观看数
        GameBridge.Instance.OnClickTriggerEvent("B播视频_解皮肤_金币不足", string.Empty);
    }

    public void OnClickClosePop()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        popBuySkinTrans.gameObject.SetActive(false);
    }


    //点击跟换界面的播放音效
    public void HandleClickSkinBtnEvent(object obj, System.EventArgs args)
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);

        // The sender is expected to be the clicked SkinItem; any other sender makes this cast
        // throw.
        SkinItem item = (SkinItem)obj;

        int ID = item.ID;
        int lockState = item.LockState;

        // LockState uses lockState values but is compared against InteractiveType, which relies on
        // both enums sharing 0 and 1.
        if (lockState == (int)InteractiveType.UnLock)
        {
            HandleLockedItem(item);

        }
        else if (lockState == (int)InteractiveType.CanBeChange)
        {
            //表示单机了可选中的item，但不是当前选中的皮肤
            if (currentSelectIndex != ID && isCanChangePlayer)
            {
                HandleBeSelected(ID);
                isCanChangePlayer = false;
                StartCoroutine(WaitChangeClickstate());
            }
        }

    }

    /// <summary>
    /// 一定时间不可切换皮肤，防止模型播放动画不完整.
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitChangeClickstate()
    {
        yield return new WaitForSeconds(0.3f);
        isCanChangePlayer = true;
    }

    //点击了锁定的item，处理逻辑
    void HandleLockedItem(SkinItem item)
    {
        // Stored before branching because the video and share paths finish later, in
        // HandleCallBackEvent.
        nowBuySkinID = item.ID;

        int type = item.LockType;

        switch ((UnLockType)type)
        {
            case UnLockType.DiamondUnLock:
                //直接扣钱	
                DiaUnLockSkin();
                break;
            case UnLockType.VedioUnLock:
                //播放视频，获取	
                GameBridge.Instance.OnClickTriggerEvent("B播视频_解皮肤", string.Empty);
                GameBridge.Instance.VedioBackType = CallBackType.VedioUnlockSkin;
                GameBridge.Instance.OnClickPlayVedio();
                break;
            case UnLockType.ShareToFriendUnLock:
                GameBridge.Instance.ShareBackType = CallBackType.ShareUnlockSkin;
                GameBridge.Instance.OnClickShare();

                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 钻石解锁，如果钻石不足，则弹出不足提示.
    /// </summary>
    void DiaUnLockSkin()
    {
        int needCoin = skinList[nowBuySkinID].UnlockDiamondNum;
        int nowCoin = GameData.Instance.DiamondAllNum;
        // Spending is allowed when the balance equals the price. For example, a price of 200 with
        // 250 owned leaves 50; with 150 owned, the not-enough popup opens.
        if (nowCoin >= needCoin)
        {
            GameData.Instance.DiamondAllNum -= needCoin;
            BuyOrAdsOrShareSuccess();
        }
        else
        {
            popBuySkinTrans.gameObject.SetActive(true);
        }
    }

    /// <summary>
    ///  通过钻石获取成功后调用此方法.
    /// </summary>
    void VedioSuccessGetDia()
    {
        //调用视频广告获得钻石
        GameData.Instance.DiamondAllNum += vedioGetCoinNum;
        // Adds 50 diamonds immediately; only the feedback is delayed.
        StartCoroutine(WaitUpdateDia());
    }

    IEnumerator WaitUpdateDia()
    {
        // Runs in three steps 0.4 seconds apart: the reward pops in with a scale tween, then fades
        // out with an alpha tween, then hides. The whole sequence takes about 1.2 seconds.
        yield return new WaitForSeconds(0.4f);
        //播放获取到新皮肤的音效
        AudioManager.Instance.playSoundEffect(SoundEffects.SignSuccess);

        getDiaTweenScale.gameObject.SetActive(true);
        getDiaTweenScale.ResetToBeginning();
        getDiaTweenAlpha.ResetToBeginning();
        getDiaTweenAlpha.enabled = false;
        getDiaTweenScale.PlayForward();

        yield return new WaitForSeconds(0.4f);
        getDiaTweenAlpha.enabled = true;
        getDiaTweenAlpha.PlayForward();
        yield return new WaitForSeconds(0.4f);
        getDiaTweenScale.gameObject.SetActive(false);
    }

    //CALLBACK: B播视频成功
    void VedioShareConditionSuccess()
    {
        //视频分享获得奖励，通过次数加1
        itemList[nowBuySkinID].CompleteAdsOrShare();

        // Each successful video or share adds one to the item's progress. The unlock fires when
        // progress reaches the item's DiamondNum; with 3 required, the third success unlocks it.
        if (itemList[nowBuySkinID].CurrentLeastNum >= itemList[nowBuySkinID].DiamondNum)
        {
            BuyOrAdsOrShareSuccess();
        }
    }

    IEnumerator WaitForHideTipPanel()
    {
        yield return new WaitForSeconds(1.2f);
        getNewSkinTweenScale.gameObject.SetActive(false);
    }

    /// <summary>
    /// 金钱解锁皮肤或看视频分享解锁皮肤或者通过看视频分享直接获取皮肤.
    /// </summary>
    void BuyOrAdsOrShareSuccess()
    {
        getNewSkinTweenScale.gameObject.SetActive(true);
        getNewSkinTweenScale.ResetToBeginning();
        getNewSkinTweenScale.PlayForward();
        StartCoroutine(WaitForHideTipPanel());

        //旧图标修改
        itemList[currentSelectIndex].IsBeSelected(false);
        //新图标修改
        itemList[nowBuySkinID].IsBeSelected(true);
        itemList[nowBuySkinID].UnlockSkin(skinList[nowBuySkinID].UIPortraitName);
        popBuySkinTrans.gameObject.SetActive(false);

        // The new selection and unlock state are persisted right away, so both survive a restart.
        GameData.Instance.Skin_SelectedID = nowBuySkinID;
        lockInfoList[nowBuySkinID] = (int)lockState.AleadyUnlock;
        GameData.Instance.Skin_LockInfoList = lockInfoList;

        //改变模型，view和logic.
        StartEffectController.Instance.ChangePlayer(skinList[nowBuySkinID].PrefabName);

        //当前选中的对象，已经选择的对象需要标记更改，并切换角色
        currentSelectIndex = nowBuySkinID;

        // The analytics event name has the skin ID appended, so each skin reports separately.
        GameBridge.Instance.OnClickTriggerEvent("E解锁皮肤" + nowBuySkinID, string.Empty);

        Debug.Log("currentSelectIndex  buyafter:" + currentSelectIndex);
    }




    /// <summary>
    /// 更换皮肤.
    /// </summary>
    /// <param name="id"></param>
    void HandleBeSelected(int id)
    {
        //原先选中的，标记为未选中
        itemList[currentSelectIndex].IsBeSelected(false);

        //data
        GameData.Instance.Skin_SelectedID = id;

        //moditify view.
        itemList[id].IsBeSelected(true);

        //当前选中的对象，已经选择的对象需要标记更改，并切换角色
        currentSelectIndex = id;
        // Selecting an already unlocked skin changes only the selection and the model;
        // lockInfoList is not touched.
        string path = skinList[id].PrefabName;
        StartEffectController.Instance.ChangePlayer(path);
    }

    /// <summary>
    /// 回掉处理.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="info"></param>
    public void HandleCallBackEvent(CallBackType type, string info)
    {
        // Results are routed by the callback type set before the video or share began. The two
        // unlock types share one progress handler, while the diamond-shortage video grants coins
        // instead.
        switch (type)
        {
            //解锁皮肤，视频成功回掉.
            case CallBackType.VedioUnlockSkin:
                VedioShareConditionSuccess();

                //CALLBACK：B播视频成功/解皮肤
                GameBridge.Instance.OnClickTriggerEvent("B播视频_解皮肤_成功", string.Empty);
                break;
            //金币不够弹框播放视频回调成功
            case CallBackType.VedioSkinDiamondNotEnough:
                VedioSuccessGetDia();
                GameBridge.Instance.OnClickTriggerEvent("B播视频_解皮肤_金币不足_成功", string.Empty);
                break;

            //解锁皮肤，分享成功回掉. 
            case CallBackType.ShareUnlockSkin:
                VedioShareConditionSuccess();
                GameBridge.Instance.OnClickTriggerEvent("D分享_皮肤", string.Empty);
                break;
            default:
                break;
        }
    }
}
