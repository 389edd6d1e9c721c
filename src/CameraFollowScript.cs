/*
 * Chase camera that, in each LateUpdate while followBool is true, sets itself distance units
 * behind the car along a damped yaw and eases its height toward the car's height plus heightDiff.
 * Start launches a coroutine that copies _angleDamping into the public angleDamping after two
 * seconds, so yaw smoothing starts late.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraFollowScript : MonoBehaviour {	
	public GameObject car;
	[HideInInspector]
	public float angleDamping;
	[SerializeField]
	private float _angleDamping=1.5f;
	public float heightDamping = 1;
	public float distance = 5;
	public float heightDiff = 3;
	private float dstAngleWithDirection;

	public float defaultFOV = 60;
	public float zoomRatio=1.2f;
	private bool followBool = true;

	void Awake () {

	}

	void Start () {
		StartCoroutine(WaitEnableAngleDamping(2));
	}

	void LateUpdate () {
		if(followBool){
			ScriptUpdate();
		}
	}

	void ScriptUpdate () {
		//计算高度
		float currentHeight   = transform.position.y;
		float wantedHeight    = car.transform.position.y+heightDiff;
		// The lerp factor is heightDamping*deltaTime. At 30 fps and heightDamping 1 it is about
		// 0.033, so each frame closes roughly 3% of the height gap.
		float inputHeight   = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);
		float currentAngle    = transform.eulerAngles.y;
		float wantedAngle     = dstAngleWithDirection;
		// angleDamping stays 0 until WaitEnableAngleDamping sets it, so for the first two seconds LerpAngle keeps
		// the current yaw.
		float inputAngle    = Mathf.LerpAngle(currentAngle, wantedAngle, angleDamping*Time.deltaTime);
		Quaternion inputRotation    = Quaternion.Euler(0, inputAngle, 0);
		transform.position = car.transform.position;
		// The camera is put back onto the car before it is pushed back along the rotated forward
		// vector, so the offset never builds up. For example, yaw 0 and distance 5 put it 5 units
		// behind the car on -Z.
		transform.position -= inputRotation * Vector3.forward * distance;
		//没有来自车辆旋转
		Vector3 tagV   = transform.position;
		// Only y takes the damped height. x and z come from the orbit step above.
		tagV.y         = inputHeight;
		transform.position     = tagV;
	}

	IEnumerator WaitEnableAngleDamping (int time) {
		yield return new WaitForSeconds(time);
		angleDamping=_angleDamping;
	}
}
