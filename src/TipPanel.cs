/*
 * Each time the tip is enabled it replays its scale tween and hides itself 1.4 seconds later;
 * Start sets the label text once.
 */
using UnityEngine;
using System.Collections;

public class TipPanel : MonoBehaviour
{
	public UILabel tipLabel;
	public TweenScale tipTween;

	void OnEnable()
	{
		tipTween.ResetToBeginning ();
		tipTween.PlayForward ();
		StartCoroutine (WaitHidePanel ());
	}
	
	IEnumerator WaitHidePanel ()
	{
		yield return new WaitForSeconds (1.4f);
		gameObject.SetActive (false);
	}

	void Start()
	{
		tipLabel.text = GameData.Instance.textArray [12];
	}
	void Update()
	{
		
	}
}
