/*
 * One entry in the skin list. Init fills it from the id, sprite name, lock state, cost or target,
 * and unlock type. Later calls track selection, unlocking, and ad or share progress. A click
 * passes the item to EventSender's skin-select event.
 */
using UnityEngine;

public class SkinItem : MonoBehaviour
{
	private int id;
	public int ID {
		get {
			return this.id;
		}
	}

	private int lockState;
	public int LockState {
		get {
			return this.lockState;
		}
	}

	public UISprite playerTex;
	public UISprite selectedTex;
	public UISprite diamondTex;
	public UISprite diamondIcon;
	public UISprite adsIocn;
	public UISprite shareIcon;
	public UILabel diaNumLabel;
	public UISprite successEquipSp;
	public UILabel successEquipLabel;
	private int diamondNum;
	public int DiamondNum 
	{
		get
		{
			return diamondNum;
		}
		set
		{
			diamondNum=value;
		}
	}
	public UILabel skinName;

	private int lockType;
	public int LockType 
	{
		get
		{
			return lockType;
		}
		set
		{
			lockType=value;
		}
	}
	private int currentLeastNum;
	public int CurrentLeastNum 
	{
		get
		{
			return currentLeastNum;
		}
		set
		{
			currentLeastNum=value;
		}
	}

	void Awake()
	{
		successEquipLabel.text=GameData.Instance.textArray[13];
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Init(int idTem,string playerTexName,int lockStateTem,int diaNum,string name,int lockTypeTem)
	{
		id=idTem;
		playerTex.spriteName=playerTexName;
		lockState=lockStateTem;

		// The shown number is id+1, so id 0 appears as skin 1.
		skinName.text=GameData.Instance.textArray[1]+(id+1);

		// Lock state 0 means locked. Video and share unlocks show progress as done/target, e.g. 2
		// of 5 shows "2/5", with the done count read from GameData. Any other type shows a diamond
		// price.
		if(lockState==0)
		{
			lockType=lockTypeTem;
			successEquipSp.gameObject.SetActive(false);
			diamondTex.gameObject.SetActive(true);
			diamondNum=diaNum;
			currentLeastNum=GameData.Instance.GetSkinLockAddNum(id);
			if(lockType==(int)UnLockType.VedioUnLock)
			{
				adsIocn.gameObject.SetActive(true);
				diaNumLabel.text=currentLeastNum+"/"+diamondNum.ToString();
			}
			else if(lockType==(int)UnLockType.ShareToFriendUnLock)
			{
				shareIcon.gameObject.SetActive(true);
				diaNumLabel.text=currentLeastNum+"/"+diamondNum.ToString();
			}
			else
			{
				diamondIcon.gameObject.SetActive(true);
				diaNumLabel.text=diamondNum.ToString();
			}
		}
		else if(lockState==1)
		{
			// Unlocked skins other than id 0 use the sprite name with the digit 1 appended.
			if(id!=0)
			{
				playerTex.spriteName=playerTexName+1;
			}
				
			successEquipSp.gameObject.SetActive(true);
			diamondTex.gameObject.SetActive(false);
		}
	}

	#region EventResponse

	public void OnClickItemBtn()
	{
		EventSender.Instance.TriggerSkinSelectEvent(this,null);
	}

	#endregion

	public void IsBeSelected(bool boolValue)
	{
		selectedTex.gameObject.SetActive(boolValue);
		// textArray[2] is shown when selected and textArray[13] otherwise, as in Awake.
		if(boolValue)
		{
			skinName.color=Color.black;
			successEquipLabel.text=GameData.Instance.textArray[2];
		}
		else
		{
			skinName.color=Color.white;
			successEquipLabel.text=GameData.Instance.textArray[13];
		}
	}

	public void UnlockSkin(string playTexName)
	{
		lockState=1;
		// Unlike Init, this appends the digit 1 whatever the id.
		playerTex.spriteName=playTexName+1;
		successEquipSp.gameObject.SetActive(true);
		diamondTex.gameObject.SetActive(false);
	}

	public void CompleteAdsOrShare()
	{
		// Adds one finished ad or share, refreshes the progress label and saves the count for this
		// skin id in GameData.
		currentLeastNum++;
		diaNumLabel.text=currentLeastNum+"/"+diamondNum;
		GameData.Instance.SaveSkinLockAddNum(ID,currentLeastNum);
	}
}
