/*
 * Scene-wide singleton, set in Awake, that switches between Cinemachine virtual cameras by turning
 * one GameObject on and another off. Before a switch, the camera that is taking over is moved to
 * the position of the one being left, so the handoff starts from the same spot.
 * StartCinemachineTunnelCamera goes from common to tunnel, OverCinemachineCamera goes from tunnel
 * to common, and ReviveCommonCameraChange copies positions between the common and revive cameras.
 * SetCame_CommonFollow gives the common and tunnel cameras the same Follow target.
 */
using UnityEngine;
using Cinemachine;

public class CameraManager : MonoBehaviour
{
    private static CameraManager instance;

    public GameObject mainCamera;
    public GameObject startOneCamera;
    public GameObject came_CommonFollow;
    public GameObject came_TunnelFollow;
    public GameObject came_ReviveCamera;
    public GameObject cameEffect;

    public Animator cameraWaterEffectAnimator;

    public static CameraManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // Code that reads Instance before this Awake has run gets null.
        instance = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void CameraEffectControl(bool boolVa)
    {
        cameEffect.SetActive(boolVa);
    }

    public void ChangeStartOneToTwoCamera()
    {
    }

    public void ChangeTwoToCommonCamera()
    {
        startOneCamera.SetActive(false);
        came_CommonFollow.SetActive(true);
    }

    public void ReviveCommonCameraChange(bool isInReviveState, Vector3 pos)
    {
        // Only positions are copied here. Which camera is active stays unchanged.
        if (isInReviveState)
        {
            came_ReviveCamera.transform.position = came_CommonFollow.transform.position;
        }
        else
        {
            came_CommonFollow.transform.position = came_ReviveCamera.transform.position;
        }
    }

    public void StartCinemachineTunnelCamera(Transform targetFollow)
    {
        came_TunnelFollow.transform.position = came_CommonFollow.transform.position;
        came_TunnelFollow.SetActive(true);
        came_CommonFollow.SetActive(false);

        // Entering the tunnel also hides the camera effect object.
        CameraEffectControl(false);

        // This needs a CinemachineVirtualCamera on the tunnel camera object. The Follow target is
        // set after the object is activated.
        came_TunnelFollow.GetComponent<CinemachineVirtualCamera>().Follow = targetFollow;

    }

    public void OverCinemachineCamera()
    {
        came_CommonFollow.transform.position = came_TunnelFollow.transform.position;
        came_CommonFollow.SetActive(true);
        came_TunnelFollow.SetActive(false);
    }


    public void PlayCameraWaterAni()
    {
    }

    public void SetCame_CommonFollow(Transform trans)
    {
        came_CommonFollow.GetComponent<CinemachineVirtualCamera>().Follow = trans;
        came_TunnelFollow.GetComponent<CinemachineVirtualCamera>().Follow = trans;
    }

}
