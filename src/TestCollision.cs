using UnityEngine;

/// <summary>
/// Logs any collision or trigger contact on this object.
/// </summary>
public class TestCollision : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("collision");
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("trigger");
    }
}
