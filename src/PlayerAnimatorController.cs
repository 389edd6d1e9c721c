/*
 * Drives the player model's Animator through named triggers and switches the trail, swim,
 * collision and combo score-line effects around it. Idle variation and delayed effect changes run
 * as coroutines, so StopAllCoroutines in PlaySlideAni or StopAllCroutine cancels them together.
 * currentScoreLineEffectType is the shared state: the trail shows only while it is 0, and swimming
 * hides the score lines without forgetting it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PlayerAnimatorController : MonoBehaviour {
	Animator playerAnimator;
	public GameObject trailObj;//尾巴效果
	public ParticleSystem swimWaterEffect;//游泳的特效水效果
	public ParticleSystem collisionEffect;

	//连击分数效果
	public ParticleSystem firstScoreLineEffect;
	public ParticleSystem secondScoreLineEffect;

	/// <summary>
	/// 0 means no score line, 1 the first line and 2 the second; it changes only when
	/// PlayScoreLineEffect gets isSetValue true.
	/// </summary>
	int currentScoreLineEffectType;//当前特效种类

	//变大特效
	public float scaleRatio = 2;

	void Awake()
	{
		playerAnimator = transform.GetComponent<Animator> ();
		if (playerAnimator == null){
			Debug.LogError ("animator  null");
		}
	}
	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable()
	{

	}





	public void ChangeAvata(Avatar ava){

		if (playerAnimator == null) {

			Debug.Log ("jijiiji");
		}

		playerAnimator.avatar = ava;
	}

	public void PlaySlideAni(){
		// Also cancels a pending swim hide or scale reset, since those are coroutines too.
		StopAllCoroutines ();//关闭所有的idle动作这样就不会闪烁
		playerAnimator.SetTrigger("slideTrigger");
	}		
	public void PlayJumpAni(){
		

		playerAnimator.SetTrigger("jumpTrigger");
	}

	public void PlayFallOffAni(){
		playerAnimator.SetTrigger("fallOffTrigger");
		//变小
		ScalePlayer();
	}
	/// <summary>
	/// regen idle action after 开始游戏播放idle
	/// </summary>
	public void PlayPlayerIdle () {
		// Each call starts another endless loop, which runs until the coroutines on this object
		// are stopped.
		StartCoroutine (WaitChangeIdleState ());
	}

	/// <summary>
	/// SLIDE end    变初始动作
	/// </summary>
	public void PlayIdle1 () {
		playerAnimator.SetTrigger ("idle1Trigger");
	}


	/// <summary>
	/// 停止所有协程序
	/// </summary>
	public void StopAllCroutine(){
		StopAllCoroutines ();
	}

	/// <summary>
	/// Waits the change idle state  //动作1   变成循环
	/// </summary>
	/// <returns>The change idle state.</returns>
	private IEnumerator WaitChangeIdleState(){

		while (true) 
		{
			yield return new WaitForSeconds (5.0f);

			// Int Random.Range excludes 5, so every five seconds each of idle2 to idle6 has a 1/5
			// chance.
			int numRan = Random.Range (0, 5);
			if (numRan == 0) {
				playerAnimator.SetTrigger ("idle2Trigger");
			}
			else if (numRan == 1) {
				playerAnimator.SetTrigger ("idle3Trigger");
			}
			else if (numRan == 2) {
				playerAnimator.SetTrigger ("idle4Trigger");
			}
			else if (numRan == 3) {
				playerAnimator.SetTrigger ("idle5Trigger");
			}
			else if (numRan == 4) {
				playerAnimator.SetTrigger ("idle6Trigger");
			}

		}
	}
	//变形动作
	public void PlayChange(){
		playerAnimator.SetTrigger("changeTrigger");
	}
	//掉洞特效
	public void PlayFallHole(){
		playerAnimator.SetTrigger("fallHoleTrigger");
	}



	//游泳的时候特效
	public void PlaySwimEffect()
	{
		this.swimWaterEffect.gameObject.SetActive (true);
		PlayTailEffect (false);

		// Passing false hides the score lines but keeps the stored type for WaitHideEffect to
		// restore.
		if (currentScoreLineEffectType != 0) {
			PlayScoreLineEffect (0, false);
		}
	}
	//关闭特效
	public void StopSwimEffect()
	{
		StartCoroutine (WaitHideEffect ());//消融效果需要0.2s的完成，所以这里等待0.1秒后才完成

	}
	//撞击酸苹果
	public void PlayCollsionEffect(){
		collisionEffect.gameObject.SetActive (true);
		collisionEffect.Play ();
	}



	// 播放特效尾巴轨迹
	public void PlayTailEffect(bool showHideTail)
	{
		// Showing the trail is refused while a score line is active; hiding it always goes
		// through.
		if (showHideTail && currentScoreLineEffectType != 0)
			return;
		trailObj.SetActive (showHideTail);
	}


	/// <summary>
	/// Trace with type 2 stored: the second score line comes back and the trail stays hidden,
	/// because PlayTailEffect(true) returns early while the type is non-zero.
	/// </summary>
	IEnumerator WaitHideEffect(){
		yield return new WaitForSeconds (0.1f);//消惑效果
		this.swimWaterEffect.gameObject.SetActive (false);
		if (currentScoreLineEffectType != 0) {
			PlayScoreLineEffect (currentScoreLineEffectType, false);
		}
		PlayTailEffect (true);

	}

	///ScalePLayer
	public void ScalePlayer()
	{
		// Squashes the model briefly; WaitSmallScale settles it at a uniform 1.2 after 0.1
		// seconds.
		transform.localScale = new Vector3 (1.4f, 1.2f, 1.4f);
		StartCoroutine(WaitSmallScale());
	}

	IEnumerator WaitSmallScale()
	{
		yield return new WaitForSeconds (0.1f);
		this.transform.localScale = Vector3.one*1.2f;
	}

	//playerScoreLineEffect(只能独立播放，连一和连二只能播放一个)
	public void PlayScoreLineEffect(int effectType, bool isSetValue)
	{

		if (isSetValue) {
			currentScoreLineEffectType = effectType;
		}
		// Type 1 turns the first line on without touching the second, type 2 swaps the two, and
		// any other non-zero value only updates the stored type.
		if (effectType == 1) 
		{
			this.firstScoreLineEffect.gameObject.SetActive (true);
			PlayTailEffect (false);

		} else if (effectType == 2) {
			this.firstScoreLineEffect.gameObject.SetActive (false);
			this.secondScoreLineEffect.gameObject.SetActive (true);
			PlayTailEffect (false);


		} else if (effectType == 0) {
			this.firstScoreLineEffect.gameObject.SetActive (false);
			this.secondScoreLineEffect.gameObject.SetActive (false);
			PlayTailEffect (true);

		}
	}


}
