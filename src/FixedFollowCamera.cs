/*
 * Follows target with damping per axis, keeping the offset it had from the target when Start ran.
 * Each LateUpdate lerps y and z toward the target plus that offset, unless that axis is frozen.
 * ResetPosition puts the object back at the position captured in Start.
 */
using UnityEngine;
public class FixedFollowCamera : MonoBehaviour {

	public Transform target;

	public float smoothTimeX = 0.3f;
	public float smoothTimeY = 0.3f;
	public float smoothTimeZ = 0.3f;

    public bool freazeX;
    public bool freazeY;
    public bool freazeZ;

    float xVelocity=0.0f;
	float yVelocity=0.0f;
    float zVelocity =0.0f;
    

    Vector3 offset;

    Vector3 newPosition;

    Vector3 startPosition;

	void Awake() 
    {

	}
	
	void Start() 
    {
        startPosition = transform.position;

        offset = transform.position - target.position;

	}
	
	void LateUpdate() 
    {
        newPosition = transform.position;
        
        if(!freazeX)
        {
        }
        if(!freazeY)
        {
            // The lerp factor is smoothTime*deltaTime, so a larger value catches up faster. At 0.3
            // and 30 fps, each frame moves 1% of the gap.
            newPosition.y = Mathf.Lerp(transform.position.y, target.position.y + offset.y, smoothTimeY * Time.deltaTime);
        }

        if(!freazeZ)
        {
            newPosition.z = Mathf.Lerp(transform.position.z, target.position.z + offset.z, smoothTimeZ * Time.deltaTime);
        }
        transform.position = newPosition;
	}

    public void ResetPosition()
    {
        transform.position = startPosition;
    }
}
