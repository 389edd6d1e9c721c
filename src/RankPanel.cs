/*
 * Builds a simulated leaderboard in which the player, entered as "You" with the best score, is
 * ranked among generated opponents. Opponent scores come from GameData as a '/'-separated string;
 * on first use they are generated and saved instead. On a new day they are nudged upward, then
 * paired with the name list and sorted highest first. After a 1.4-second loading delay the top
 * rankItemNum rows are built from one template, and a separate row shows the player. A BestScore
 * change event re-sorts the list and refreshes the rows through UpdateRank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankPanel : MonoBehaviour
{
	public GameObject rankItemObj;
	public Transform itemParentTrans;
	public RankItem myItem;
	[HideInInspector]
	public List<RankItem> rankItemList=new List<RankItem>();//所有排行条目的集合，主要用于用户登上前三时起作用
	private List<RankData> rankDataList=new List<RankData>();

	public int firstScore=25632;//第一名的分数，基本常量
	/// <summary>
	/// Gap between neighbouring generated scores. changeMin and changeMax bound a random offset,
	/// and changeMax is exclusive.
	/// </summary>
	public int bigInterval=200;
	public int changeMin=50;
	public int changeMax=100;

	public int rankItemNum=20;//页面排行条目数目
	public UILabel rankLabel;
	public UILabel nameLabel;
	public UILabel scoreLabel;

	private List<int> scoreList;//所有玩家的分数集合
	private string[] nameArray;
	private RankData playerData;//用户

	public int changeScorePro=50;//分数变化概率
	public Transform loadingTrans;

	void Awake()
	{
		rankLabel.text=GameData.Instance.textArray[4];
		nameLabel.text=GameData.Instance.textArray[5];
		scoreLabel.text=GameData.Instance.textArray[6];
	}
	// Use this for initialization
	void Start () {
		GameData.Instance.GameDataChangeEvent+=GameDataChangeRespond;
		GameDataChangeRespond(GameDataType.None);

		InitData();
		StartCoroutine(WaitShowRank());
	}

	// Update is called once per frame
	void Update () {
	}

	IEnumerator WaitShowRank()
	{
		yield return new WaitForSeconds(1.4f);
		rankItemObj.SetActive(true);
		myItem.gameObject.SetActive(true);
		loadingTrans.gameObject.SetActive(false);
		InitRank();
	}

	void InitData()
	{
		playerData=new RankData("You",GameData.Instance.BestScore);//player的数据

		nameArray=RankPlayerNameData.PlayerNameArray;//player随机名字的序列
		string tempStr=GameData.Instance.GetRankScoreData();
		// A string with no '/' splits into one element, and this is taken as no stored list: a
		// fresh list is generated and saved. Otherwise every piece must parse as an int.
		string[] playerScoreArray=tempStr.Split('/');
		if(playerScoreArray.Length==1)
		{
			scoreList=SimulateRankScoreData();
		}
		else
		{
			List<string> tempScoreStrList=new List<string>(playerScoreArray);
			scoreList=tempScoreStrList.ConvertAll(int.Parse);//修改伪随机的分数数据
		}
		
		ChangeScoreList();
		MakeRankDataList();
	}

	void ChangeScoreList()
	{
		DateTime time=DateTime.Now;
		int nowDay=time.Day;
		int storeDay=GameData.Instance.GetDateStore();
		// Runs only when a day has been stored (non-zero) and it differs from today's day of the
		// month. Each score then has a changeScorePro-in-100 chance of rising by changeMin to
		// changeMax-1, which is 50–99 with the defaults.
		if(nowDay!=storeDay&&storeDay!=0)
		{
			for(int i=0;i<scoreList.Count;i++)
			{
				if(UnityEngine.Random.Range(0,100)<changeScorePro)
				{
					scoreList[i]+=UnityEngine.Random.Range(changeMin,changeMax);
				}
			}
		}
	}

	void MakeRankDataList()
	{
		// Names and scores are paired by index, so the score list must be at least as long as
		// nameArray. The player is added last.
		for(int i=0;i<nameArray.Length;i++)
		{
			rankDataList.Add(new RankData(nameArray[i],scoreList[i]));
		}
		rankDataList.Add(playerData);
	}

	List<int> SimulateRankScoreData()
	{
		List<int> tempScoreListTem=new List<int>();
		int preScore=firstScore;
		for(int i=0;i<nameArray.Length;i++)
		{
			// With the defaults, position 2 gets 25632-400 minus 50–99, which is 25133 to 25182.
			// The list therefore descends in steps of about 200.
			preScore=firstScore-bigInterval*i-UnityEngine.Random.Range(changeMin,changeMax);
			tempScoreListTem.Add(preScore);
		}
		StoreScoreList(tempScoreListTem);
		return tempScoreListTem;
	}

	void StoreScoreList(List<int> scoreListTem)
	{
		string tempStr=string.Empty;
		for(int i=0;i<scoreListTem.Count;i++)
		{
			if(i!=scoreListTem.Count-1)
			{
				// Joins the scores with '/' and no trailing separator, e.g. [25560,25380] becomes
				// "25560/25380", the form InitData splits.
				tempStr+=scoreListTem[i]+"/";
			}
			else
			{
				tempStr+=scoreListTem[i];
			}		
		}
		GameData.Instance.SaveRankData(tempStr);
	}

	void InitRank()//所有数据处理完毕，开始初始化
	{
		// List.Sort is not stable, so entries with equal scores may come out in either order.
		rankDataList.Sort(delegate(RankData a,RankData b){//核心：排序，从大到小
			return b.Score.CompareTo(a.Score);//此方法的优点在于，不继承IComparable接口，也能排序所有类型的数据
		}
		);
		
		// The first row reuses the template and the rest are clones. rankDataList needs at least
		// rankItemNum entries, and at least three rows must exist for the top-three styling below.
		for(int i=0;i<rankItemNum;i++)
		{
			GameObject itemObjTem=null;
			if(i==0)
			{
				itemObjTem=rankItemObj;
			}
			else
			{
				itemObjTem=GameObject.Instantiate(rankItemObj);
			}
			if(itemObjTem!=null)
			{
				Transform itemTrans=itemObjTem.transform;
				itemTrans.parent=itemParentTrans;
				itemTrans.localScale=Vector3.one;
				itemTrans.localPosition=Vector3.zero;
				RankItem rankItemTem=itemTrans.GetComponent<RankItem>();
	
				if(rankItemTem!=null)
				{
					rankItemTem.Init(i+1,rankDataList[i].PlayerName,rankDataList[i].Score);
					rankItemList.Add(rankItemTem);
				}
			}
		}
		for(int i=0;i<3;i++)//修改前三位置动效配置
		{
			rankItemList[i].ChangeFirstThreeItem();
		}
		// Tells NGUI's UIGrid to lay the rows out again on its next update.
		itemParentTrans.GetComponent<UIGrid>().repositionNow=true;
		UpdateMyRankItem();
	}

	void UpdateMyRankItem()//仅仅修改处于前20名位外的数据，前20名内user的数据将于user进入时间修改
	{
		int currentIndex=rankDataList.IndexOf(playerData);
		// 19 matches the default rankItemNum of 20. Inside the top 20 the shown rank is index+1,
		// and both branches give 1 for index 0. Outside it, the first argument is 60% of the gap
		// to the leader, e.g. leader 25560 and player 1000 give (int)(24560*0.6)=14736.
		if(currentIndex<=19)
		{
			if(GameData.Instance.IsEnterRank==0)//首次进排行榜
			{
				GameBridge.Instance.OnClickTriggerEvent("G首次进排行",string.Empty);
				GameData.Instance.IsEnterRank=1;
			}
			if(currentIndex==0)
			{
				myItem.Init(1,rankDataList[currentIndex].PlayerName,rankDataList[currentIndex].Score);
			}
			else
			{
				myItem.Init(currentIndex+1,rankDataList[currentIndex].PlayerName,rankDataList[currentIndex].Score);
			}
		}
		else
		{
			int behindValue=(int)((rankDataList[0].Score-rankDataList[currentIndex].Score)*0.6f);
			myItem.Init(behindValue,rankDataList[currentIndex].PlayerName,rankDataList[currentIndex].Score);
		}
	}

	public void UpdateRank()//用户最高上升至20名
	{
		// The visible rows change only when the best score reaches the 20th entry; the list is
		// then re-sorted and every row refreshed. Either way the player's score is set again after
		// the check, so the player's own row is always updated.
		if(GameData.Instance.BestScore>=rankDataList[19].Score)
		{
			playerData.Score=GameData.Instance.BestScore;
			rankDataList.Sort(delegate(RankData a,RankData b){//核心：排序，从大到小
				return b.Score.CompareTo(a.Score);
			}
			);
			for(int i=0;i<rankItemList.Count;i++)
			{
				rankItemList[i].Init(i+1,rankDataList[i].PlayerName,rankDataList[i].Score);
			}
		}
		playerData.Score=GameData.Instance.BestScore;
		UpdateMyRankItem();
	}

	#region ButtonResponse

	public void OnClickReturnBtn()
	{
		AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
		UIManager.Instance.ShowHidePanel("RankPanel",false,(int)DepthCode.Normal);
		UIManager.Instance.ShowHidePanel("GameMainPanel",true,(int)DepthCode.Normal);
	}

	public void OnClickShare()
	{

	}

	#endregion

	#region EventResponse

	public void GameDataChangeRespond(GameDataType type)
	{
		switch(type)
		{
		case GameDataType.GameAllTime:
			break;
		case GameDataType.GameAllDistance:
			break;
		case GameDataType.BestScore:
			UpdateRank();
			break;
		case GameDataType.None:
			break;
		}
	}
	#endregion
}
