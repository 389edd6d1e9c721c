/*
 * Singleton plane kept below the player. In each Update, while isNeedFollowPlayer is true, it
 * copies the player's x and z and keeps its own height. Its height changes only through
 * StartInitDeathPos (player y minus disToPlayer) and ChangeDeathFlatHeight (a collider's y minus
 * disToPlayer). Start caches the player transform, so PlayerController.Instance must exist by
 * then.
 */
using UnityEngine;

public class DeathFlatControl : MonoBehaviour
{
    private static DeathFlatControl instance;
    public float disToPlayer = 12f;
    public bool isNeedFollowPlayer = true;

    Transform playerTrans;

    public static DeathFlatControl Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        playerTrans = PlayerController.Instance.transform;
    }

    void Update()
    {
        if (isNeedFollowPlayer)
        {
            FollowPlayerTrans();
        }
    }
    void FollowPlayerTrans()
    {
        transform.position = new Vector3(playerTrans.position.x, transform.position.y, playerTrans.position.z);
    }

    public void ChangeDeathFlatHeight(Transform collisionTrans)
    {
        // For example, a collider at y 30 with disToPlayer 12 puts the plane at y 18.
        transform.position = new Vector3(playerTrans.position.x, collisionTrans.position.y - disToPlayer, playerTrans.position.z);
    }

    public void StartInitDeathPos()
    {
        //初始化死亡平面距离
        transform.position = new Vector3(playerTrans.position.x, playerTrans.position.y - disToPlayer, playerTrans.position.z);
    }
}
