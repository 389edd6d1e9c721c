/*
 * Each LateUpdate sets this object's z to the player's z and keeps its own x and y. Start caches
 * the player transform from PlayerController.Instance.
 */
using UnityEngine;

public class TunnelCameraTarTransFollow : MonoBehaviour
{
    Transform playerTrans;

    void Start()
    {
        playerTrans = PlayerController.Instance.transform;
    }

    void Update()
    {

    }

    //插口到Z轴 相机看向的位置
    void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, playerTrans.position.z);
    }
}
