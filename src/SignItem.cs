/*
 * One sign-in reward slot. It stores a diamond amount and an index and shows exactly one of three
 * displays: the amount label, the question sprite or the video sprite. When clicked it passes
 * itself to EventSender's sign-select event.
 */
using System;
using UnityEngine;


public class SignItem : MonoBehaviour
{
	public UILabel diaNumLabel;
	public UISprite askSp;
	public UISprite vedioSp;

	private int index;
	private int diaNum;
	public int Index
	{ 
		get
		{ 
			return index;
		}
	}
	public int DiaNum
	{ 
		get
		{ 
			return diaNum;
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClickSignBtn()
	{
		EventSender.Instance.TriggerSignSelectEvent(this,null);
	}

	public void Init(int num,int indexTem)
	{
		diaNum=num;
		index=indexTem;
		diaNumLabel.gameObject.SetActive(true);
		askSp.gameObject.SetActive(false);
		vedioSp.gameObject.SetActive(false);

		UpdateSignLabel();
	}

	void UpdateSignLabel()
	{
		diaNumLabel.text=string.Empty+diaNum;
	}

	/// <summary>
	/// Unlike Init, this keeps the index and replaces only the amount.
	/// </summary>
	public void ShowNumLabel(int num)
	{
		diaNum=num;
		UpdateSignLabel();
		diaNumLabel.gameObject.SetActive(true);
		askSp.gameObject.SetActive(false);
		vedioSp.gameObject.SetActive(false);
	}

	public void ShowAsk()
	{
		diaNumLabel.gameObject.SetActive(false);
		askSp.gameObject.SetActive(true);
		vedioSp.gameObject.SetActive(false);
	}
	public void ShowVedio()
	{
		diaNumLabel.gameObject.SetActive(false);
		askSp.gameObject.SetActive(false);
		vedioSp.gameObject.SetActive(true);
	}
}
