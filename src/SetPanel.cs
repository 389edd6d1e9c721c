/*
 * Settings panel that toggles background music, sound effects and vibration in GameData, showing
 * each state with a pair of sprites. The sprites are read from btnSelectInfoSpList in pairs, so it
 * needs at least six entries. Start sets them from the saved values. Closing brings back the main
 * panel only while the game is waiting to start.
 */
using System.Collections.Generic;
using UnityEngine;


public class SetPanel : MonoBehaviour
{
	public List<UISprite> btnSelectInfoSpList;

	// Use this for initialization
	void Start () {
		InitBtnSp();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void InitBtnSp()
	{
		if(GameData.Instance.IsCanPlayBgm)
		{
			UpdateMusicBtn(true);
		}
		else
		{
			UpdateMusicBtn(false);
		}
		if(GameData.Instance.IsCanPlaySounEffect)
		{
			UpdateSoundBtn(true);
		}
		else
		{
			UpdateSoundBtn(false);
		}
		if(GameData.Instance.IsCanShake)
		{
			UpdateShakeBtn(true);
		}
		else
		{
			UpdateShakeBtn(false);
		}
	}

	/// <summary>
	/// True shows index 0 and hides 1; false does the reverse. Sound uses 2 and 3, and vibration
	/// uses 4 and 5, in the same way.
	/// </summary>
	void UpdateMusicBtn(bool boolValue)
	{
		btnSelectInfoSpList[0].gameObject.SetActive(boolValue);
		btnSelectInfoSpList[1].gameObject.SetActive(!boolValue);
	}

	void UpdateSoundBtn(bool boolValue)
	{
		btnSelectInfoSpList[2].gameObject.SetActive(boolValue);
		btnSelectInfoSpList[3].gameObject.SetActive(!boolValue);
	}

	void UpdateShakeBtn(bool boolValue)
	{
		btnSelectInfoSpList[4].gameObject.SetActive(boolValue);
		btnSelectInfoSpList[5].gameObject.SetActive(!boolValue);
	}

	#region ButtonRespond

	public void OnClickReturnBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		UIManager.Instance.ShowHidePanel("SetPanel",false,(int)DepthCode.Normal);
		UnityEngine.Debug.Log("Setgamestate:"+GameController.Instance.GameState);
		// In any other game state only this panel is hidden.
		if(GameController.Instance.GameState==(int)GameStateCode.Wait)
		{
			UIManager.Instance.ShowHidePanel("GameMainPanel",true,(int)DepthCode.Normal);
		}
	}

	public void OnClickMusicBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		// The saved setting and its sprites are flipped together so the display matches GameData.
		if(GameData.Instance.IsCanPlayBgm)
		{
			GameData.Instance.IsCanPlayBgm=false;
			UpdateMusicBtn(false);
		}
		else
		{
			GameData.Instance.IsCanPlayBgm=true;
			UpdateMusicBtn(true);
		}
	}

	public void OnClickSoundBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		if(GameData.Instance.IsCanPlaySounEffect)
		{
			GameData.Instance.IsCanPlaySounEffect=false;
			UpdateSoundBtn(false);
		}
		else
		{
			GameData.Instance.IsCanPlaySounEffect=true;
			UpdateSoundBtn(true);
		}
	}

	public void OnClickShakeBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		if(GameData.Instance.IsCanShake)
		{
			GameData.Instance.IsCanShake=false;
			UpdateShakeBtn(false);
		}
		else
		{
			GameData.Instance.IsCanShake=true;
			UpdateShakeBtn(true);
		}
	}

	#endregion
}
