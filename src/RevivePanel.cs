/*
 * Offers a timed second chance after a death. Each showing hides the in-game panel and counts down
 * from five seconds; at zero, or on skip, it moves to the game-over panel. Sharing or a finished
 * video revives the player and sets the game back to running. A video pauses the countdown, and it
 * resumes if GameBridge reports a failure or no ad.
 */
using UnityEngine;

public class RevivePanel : MonoBehaviour
{
	private int reviveMaxTimeNum=5;//复活界面持续时间
	private float timer;
	private float reviveMaxNum=2;//最大可复活次数
	private float currentReviveNum;
	private int currentCrossTimeNum=5;//倒计时的
	
	public UILabel reviveTimeLabel;
	public UITexture calTimeBarSp;
	private bool isNeedCalTime;
	public UILabel reviveLabel;

	void Awake()
	{
		reviveLabel.text=GameData.Instance.textArray[7];
	}

	void OnEnable()
	{
		UIManager.Instance.ShowHidePanel("InGamePanel",false,(int)DepthCode.Normal);//隐藏InGamePanel

		timer=0.0f;
		// Counts 0 and 1 allow the countdown. After two revives the count is 2, so the third
		// showing resets it and goes straight to OverPanel.
		if(currentReviveNum>=reviveMaxNum)
		{
			currentReviveNum=0;
			UIManager.Instance.ShowHidePanel("RevivePanel",false,(int)DepthCode.Normal);
			UIManager.Instance.ShowHidePanel("OverPanel",true,(int)DepthCode.Normal);
			isNeedCalTime=false;
		}
		else
		{
			isNeedCalTime=true;
			currentCrossTimeNum=reviveMaxTimeNum;
			UpdateTimeLabel();
		}
	}
	
	// Use this for initialization
	void Start () {
		GameBridge.Instance.CallBackEvent+=HandleCallBackEvent;
	}
	
	// Update is called once per frame
	void Update () {
		if(isNeedCalTime)
		{
			// Each full second lowers the display by one. The timer is reset to 0 rather than
			// reduced by 1, so time past each second is dropped.
			timer+=Time.deltaTime;
			if(timer>=1.0f)
			{
				currentCrossTimeNum--;
				UpdateTimeLabel();
				if(currentCrossTimeNum<=0)//慎用等于，之前GameState=2后，会出现不断改变界面的问题
				{
					ChangeOverPanel();
					isNeedCalTime=false;
				}
				timer=0f;
			}
		}
	}

	void ChangeOverPanel()
	{
		// Resetting here gives the next run its full number of revives.
		currentReviveNum=0;
		UIManager.Instance.ShowHidePanel("RevivePanel",false,(int)DepthCode.Normal);//隐藏RevivePanel
		UIManager.Instance.ShowHidePanel("OverPanel",true,(int)DepthCode.Normal);//显示OverPanel
	}

	void UpdateTimeLabel()
	{
		reviveTimeLabel.text=string.Empty+currentCrossTimeNum;
	}

	#region ButtonRespond

	public void OnClickDiamondRevive()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
	}

	public void OnClickShareRevive()
	{
		Revive();
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
	}

	public void OnClickVedioRevive()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		GameBridge.Instance.VedioBackType=CallBackType.VedioRevive;
		// Stops the countdown while the video plays.
		isNeedCalTime=false;
		GameBridge.Instance.OnClickPlayVedio();

		GameBridge.Instance.OnClickTriggerEvent("B播放视频_复活",string.Empty);
	}

	void Revive()
	{
		currentReviveNum++;
		GameController.Instance.GameState=(int)GameStateCode.Run;
		UIManager.Instance.ShowHidePanel("RevivePanel",false,(int)DepthCode.Normal);
		UIManager.Instance.ShowHidePanel("InGamePanel",true,(int)DepthCode.Normal);
	}

	public void OnClickSkip()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		ChangeOverPanel();
	}

	#endregion

	public void HandleCallBackEvent(CallBackType type,string info)
	{
		switch(type)
		{
		case CallBackType.VedioRevive:
			Revive();

			GameBridge.Instance.OnClickTriggerEvent("B播放视频_复活_成功",string.Empty);
			break;
		case CallBackType.VedioFailure:
			isNeedCalTime=true;
			break;
		case CallBackType.VedioNoLoaded:
			isNeedCalTime=true;
			break;
		}
	}
}
