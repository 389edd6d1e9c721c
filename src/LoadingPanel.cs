using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splash screen that stays for one second and then loads the scene with the common panels.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
	public UITexture loSp;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(WaitFor());
	}
	
	IEnumerator WaitFor()
	{
		yield return new WaitForSeconds(1.0f);
		LoadSceneManager.Instance.LoadEasyScene(1,"CommonPanel");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
