/*
 * Runs the game-over screen. Each time it is enabled it shows the run's score and diamonds, marks
 * a new record, hides the in-game panel and the banner, and may play an interstitial ad. The
 * video-reward button goes through GameBridge: it sets the expected callback type, and
 * HandleCallBackEvent, subscribed in Start, runs the reward animation and adds the diamonds when
 * that type comes back. Replay fades a mask in before reloading the scene. The total-diamond label
 * follows GameData's change event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OverPanel : MonoBehaviour
{
	public TweenAlpha getDiaTweenAlpha;
	public TweenScale getDiaTweenScale;
	public UILabel diamondNumLabel;
	public UILabel scoreLb;
	public UISprite getBestSp;
	public UILabel doubleLabel;

	public UILabel vedioCoinNumlabel;
	public UILabel vedioGetCoinAniLabel;
	/// <summary>
	/// Video reward amount. OnEnable overwrites it with the run's diamond count before any payout,
	/// so the starting 50 is never paid.
	/// </summary>
	private int vedioGetCoinNum=50;

	/// <summary>
	/// JudgeIsPopInsAds counts with this and sets it back to 0 after each interstitial it plays.
	/// </summary>
	private int gameOverNum;//游戏结束次数统计
	public TweenAlpha tweenAlpha_ChangeMask;

	private bool isCanDoubleCoin=true;//视频奖励加倍中的某些按钮是否操作的标准

	void Awake()
	{
		doubleLabel.text=GameData.Instance.textArray[8];

		if(LanguageData.isEnglish)
		{
			getBestSp.spriteName="logo_xinjiluE";
		}
	}

	// Use this for initialization
	void Start () {
		// Subscribe, then call once with None so the diamond label is filled before any change
		// event arrives.
		GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
		GameDataChangeRespond(GameDataType.None);

		GameBridge.Instance.CallBackEvent+=HandleCallBackEvent;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// This runs on every showing, so the double-reward button and its flag are reset for each game
	/// over.
	/// </summary>
	void OnEnable()
	{
		tweenAlpha_ChangeMask.gameObject.SetActive(false);
		doubleLabel.transform.parent.gameObject.SetActive(true);

		isCanDoubleCoin=true;
		vedioGetCoinNum=GameController.Instance.DiamondNum;
		vedioCoinNumlabel.text=vedioGetCoinNum.ToString();
		vedioGetCoinAniLabel.text="+"+vedioGetCoinNum;

		int currentScore=GameController.Instance.Score;
		// The score is compared with the stored best as it stands before
		// UpdateGameDataWhenGameOver runs below. An equal score is not a record.
		if(currentScore>GameData.Instance.BestScore)
		{
			getBestSp.gameObject.SetActive(true);
		}
		else
		{
			getBestSp.gameObject.SetActive(false);
		}
		scoreLb.text=currentScore.ToString();

		UIManager.Instance.ShowHidePanel("InGamePanel",false,(int)DepthCode.Normal);

		GameController.Instance.UpdateGameDataWhenGameOver();

		GameBridge.Instance.OnClickHideBanner();

		JudgeIsPopInsAds();

		GameBridge.Instance.OnClickTriggerEvent("A死亡位置","GroupIndex"+PlayerCollisionManager.Instance.GroupIndex);
	}

	void InitMusicBg()
	{
		if(GameData.Instance.IsCanPlayBgm)
		{
			UpdateMusicBtn(false);
		}
		else
		{
			UpdateMusicBtn(true);
		}
	}

	void UpdateMusicBtn(bool value)
	{
	}

	void JudgeIsPopInsAds()
	{
		if(!GameData.Instance.IsCanPlayInserAd)
		{
			UnityEngine.Debug.Log("IsCanPlayInserAd==false");
			return;
		}

		// The counter rises once per game over while interstitials are allowed. At 4 an ad is
		// forced and the counter goes back to 0. At 2 a roll of 0–99 wins on 0–60 (61 in 100); at
		// 3 it wins on 0–80 (81 in 100). Any ad resets the counter, so at most four game overs
		// pass between ads.
		gameOverNum++;
		if(gameOverNum==4)
		{
			GameBridge.Instance.OnClickPlayInserAd();
			GameData.Instance.StartInserCalTime();
			gameOverNum=0;
		}
		if(gameOverNum>1)
		{
			int randomValue=UnityEngine.Random.Range(0,100);
			if(randomValue<=60+20*(gameOverNum-2))
			{
				GameBridge.Instance.OnClickPlayInserAd();
				gameOverNum=0;
				GameData.Instance.StartInserCalTime();
			}
		}
	}

	#region ButtonRespond

	public void OnClickShareBtn()
	{
		GameBridge.Instance.ShareBackType=CallBackType.None;
		GameBridge.Instance.OnClickShare();
		GameBridge.Instance.OnClickTriggerEvent("D分享_结算",string.Empty);
	}

	public void OnClickReturnMainBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		LoadSceneManager.Instance.LoadEasyScene(1,"CommonPanel");
		UIManager.Instance.ShowHidePanel("OverPanel",false,(int)DepthCode.Normal);
		UIManager.Instance.ShowHidePanel("SkinPanel",false,(int)DepthCode.Normal);
	}

	public void OnClickVedioGetCoinBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		if(!isCanDoubleCoin)
		{
			return;
		}
			
		// HandleCallBackEvent matches on this type to pay the reward.
		GameBridge.Instance.VedioBackType=CallBackType.VedioOverPanel;
		GameBridge.Instance.OnClickPlayVedio();

		GameBridge.Instance.OnClickTriggerEvent("B播放视频_结算界面",string.Empty);
	}

	void VedioSuccess()
	{
		StartCoroutine(WaitUpdateDia());
	}

	/// <summary>
	/// The animation takes about 1.2 s. After 0.4 s the scale popup plays with the fade held off.
	/// After another 0.4 s the diamonds are added to the saved total and the fade starts. The popup
	/// is hidden 0.4 s after that.
	/// </summary>
	IEnumerator WaitUpdateDia()
	{
		yield return new WaitForSeconds(0.4f);
		getDiaTweenScale.gameObject.SetActive(true);
		getDiaTweenScale.ResetToBeginning();
		getDiaTweenAlpha.ResetToBeginning();
		getDiaTweenAlpha.enabled=false;
		getDiaTweenScale.PlayForward();
		AudioManager.Instance.playSoundEffect(SoundEffects.SignSuccess);
		yield return new WaitForSeconds(0.4f);
		GameData.Instance.DiamondAllNum+=vedioGetCoinNum;
		getDiaTweenAlpha.enabled=true;
		getDiaTweenAlpha.PlayForward();
		yield return new WaitForSeconds(0.4f);
		getDiaTweenScale.gameObject.SetActive(false);
	}

	public void OnClickSetBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		// Flips the shared background-music setting in GameData.
		if(GameData.Instance.IsCanPlayBgm)
		{
			GameData.Instance.IsCanPlayBgm=false;
			UpdateMusicBtn(true);
		}
		else
		{
			GameData.Instance.IsCanPlayBgm=true;
			UpdateMusicBtn(false);
		}
	}

	public void OnClickSkinBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		UIManager.Instance.ShowHidePanel("SkinPanel",true,(int)DepthCode.Normal);
	}

	public void OnClickPlayAgainBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		StartCoroutine(WaitChangeScene());
	}

	/// <summary>
	/// Fades the mask in for 0.4 s, then sets isRestart and loads scene 1 with no panel name. The
	/// panel is hidden 0.1 s after the load call.
	/// </summary>
	IEnumerator WaitChangeScene()//直接开始游戏觉得时间线性稍有不妥
	{
		tweenAlpha_ChangeMask.gameObject.SetActive(true);
		tweenAlpha_ChangeMask.ResetToBeginning();
		tweenAlpha_ChangeMask.PlayForward();
		yield return new WaitForSeconds(0.4f);

		GameData.Instance.isRestart=true;
		LoadSceneManager.Instance.LoadEasyScene(1,string.Empty);
		yield return new WaitForSeconds(0.1f);
		UIManager.Instance.ShowHidePanel("OverPanel",false,(int)DepthCode.Normal);
	}

	#endregion

	#region EventRespond

	public void GameDataChangeRespond(GameDataType type)
	{
		switch(type)
		{
		case GameDataType.None:
			// The None case gives the initial fill; Diamond covers later changes.
			diamondNumLabel.text=string.Empty+GameData.Instance.DiamondAllNum;
			break;
		case GameDataType.Diamond:
			diamondNumLabel.text=string.Empty+GameData.Instance.DiamondAllNum;
			break;
		}
	}

	/// <summary>
	/// Failure and not-loaded results change nothing, so isCanDoubleCoin stays true and the player
	/// may try the video again.
	/// </summary>
	public void HandleCallBackEvent(CallBackType type,string info)
	{
		switch(type)
		{
		case CallBackType.VedioOverPanel:
			VedioSuccess();

			GameBridge.Instance.OnClickTriggerEvent("B播放视频_结算界面_成功",string.Empty);

			isCanDoubleCoin=false;//视频成功才不能再点
			doubleLabel.transform.parent.gameObject.SetActive(false);
			break;
		case CallBackType.VedioFailure:
			break;
		case CallBackType.VedioNoLoaded:
			break;
		}
	}

	#endregion
}
