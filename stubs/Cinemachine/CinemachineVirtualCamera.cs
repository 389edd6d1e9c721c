// Stand-in for Cinemachine's virtual camera: holds the target it follows. Nothing is rendered.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
    }
}
