/*
 * Turns one-finger horizontal drags into scaled offsets and routes them by the last announced game
 * state: Run goes to PlayerController, Start goes to StartEffectController. Start subscribes to
 * GameController's state event and caches both targets, and Update polls touches every frame. The
 * cached gameState changes only when a GameState event arrives.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	static bool isInited=false;

	private static InputManager instance = null;

	/// <summary>
	/// Scales pixel deltas; a 50-pixel drag to the right in one frame becomes an x offset of 50 ×
	/// 0.008 = 0.4.
	/// </summary>
	public float inputSensity = 8e-3f;//输入灵敏度 deltaX

	StartEffectController startEffectController;
	PlayerController playInstance;
	Transform cameraMainTrans;

	Vector2 touchStartPos;
	/// <summary>
	/// Set once a second finger appears and cleared only when no fingers remain, so the finger left
	/// after a pinch cannot fire the end callback.
	/// </summary>
	bool getTwoTouch;

	float disBtwTouch;

	bool isMouseDown;


	/// <summary>
	/// Updated each time the game state is announced.
	/// </summary>
	int gameState;


	public static InputManager Instance
	{
		get{
			return instance;
		}
	}

	public static bool IsInited()
	{
		// True only after Awake has run and set the instance.
		if (null != instance && isInited)
			return true;
		else 
			return false;
	}
	void Awake () {
			

		instance = this;

		isInited=true;

	}

	// Use this for initialization
	public void Start () {
		
		GameController.Instance.GameStateEvent += HandleGameStateChangeEvent;

		touchStartPos = Vector2.zero;
		getTwoTouch = false;
		isMouseDown = false;

		playInstance =PlayerController.Instance;
		startEffectController = StartEffectController.Instance;
	}
	public void HandleTouchOrMouseBegin()
	{
		if (gameState == (int)GameStateCode.Run) {
			playInstance.TouchBegin ();
		} else if (gameState == (int)GameStateCode.Start) {
			startEffectController.TouchBegin ();
		}
	}
	public void HandleTouchOrMouseOver()
	{

		if (gameState == (int)GameStateCode.Run) {
			playInstance.TouchOver ();
		} else if (gameState == (int)GameStateCode.Start) {
			startEffectController.TouchOver ();
		}
	}


	//输入时间
	public void HandleTouchOrMouseOn(Vector3 offset)
	{
		if (gameState == (int)GameStateCode.Run) {
			
			playInstance.Move (offset);
		} else if (gameState == (int)GameStateCode.Start) {
			startEffectController.CameraRotateController(offset);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		
		GetTouchEvent ();
	
	}
	void GetTouchEvent()
	{
		if (Input.touchCount == 0) {
			getTwoTouch=false;
			return;
		}
		else if(Input.touchCount == 1){
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				touchStartPos = touch.position;

				HandleTouchOrMouseBegin ();

			}
			else if(touch.phase == TouchPhase.Moved){
				// The delta is measured from the previous frame's position, because touchStartPos
				// is reset after each move; vertical motion is dropped.
				Vector2 offset = touch.position - touchStartPos;

				Vector3 moveOffset=new Vector3(offset.x, 0, 0) * inputSensity;


				HandleTouchOrMouseOn (moveOffset);

				touchStartPos=touch.position;
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				if (getTwoTouch) {
					return;
				}
				HandleTouchOrMouseOver ();

			}

			return;
		}
		else if(Input.touchCount == 2){
			Touch touch01 = Input.GetTouch(0);
			Touch touch02 = Input.GetTouch(1);

			// When one of two fingers lifts, the origin jumps to the remaining finger, so its next
			// Moved delta does not include the gap between the fingers.
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				touchStartPos = touch02.position;

			}
			if (Input.GetTouch (1).phase == TouchPhase.Ended) {
				touchStartPos = touch01.position;
			}
			getTwoTouch = true;
			return;
		}
	}
	//没用到
	bool IsTouchDown(Touch touch)
	{
		return touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved;
	}

	//电脑鼠标
	void GetMouseEvent()
	{
		// The mouse path mirrors the touch path and yields while two or more touches are active.
		if (Input.touchCount >= 2)
			return;

		if (Input.GetMouseButtonDown (0)) 
		{
			touchStartPos = Input.mousePosition;
			isMouseDown = true;
			HandleTouchOrMouseBegin ();


		} else if (Input.GetMouseButtonUp (0)) {
			touchStartPos = Input.mousePosition;
			isMouseDown = false;
			HandleTouchOrMouseOver ();

		} else if (Input.GetMouseButton (0)) {
			// Ignores a held button whose press this component did not see.
			if (!isMouseDown)
				return;
			
			Vector2 offset = (Vector2)Input.mousePosition - touchStartPos;

			offset = new Vector3(offset.x, 0, 0) * inputSensity;
			HandleTouchOrMouseOn (offset);
			touchStartPos = Input.mousePosition;
		}
	}



	Vector3 ScreenToWorld(Vector3 vec)
	{
		return Vector3.zero;
	}
	Vector3 GetTwoScreenPointToWorldOffset(Vector2 vec1,Vector2 vec2,float targetZ)
	{
		return Vector3.zero;
	}
	public void HandleGameStateChangeEvent(StateType type)
	{
		switch (type) {
		case StateType.GameState://GAMEREADY
			// Takes the state number from GameController, not from the event argument.
			gameState=GameController.Instance.GameState;
			break;
		default:
			break;
		}
	}





}
