/*
 * Keeps this object at the assigned camera's position plus a fixed offset, every frame.
 */
using UnityEngine;

public class BGFollow : MonoBehaviour
{
    public Transform cam;
    public Vector3 dis = new Vector3(0f,-34f,0f);

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {
        transform.position = cam.position + dis;
    }
}
