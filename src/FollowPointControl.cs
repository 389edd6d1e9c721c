using UnityEngine;

public class FollowPointControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate()
	{
		// Resets the world rotation every physics step, so this point follows its parent's
		// position but not its spin.
		transform.rotation = Quaternion.identity;//别让点跟着管道转动了
	}
}
