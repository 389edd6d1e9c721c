// Stand-in for UnityEngine.Input, Touch and TouchPhase: the touches of a frame are the ones the
// host sets through Engine.SetTouches. A phone has no mouse, so no mouse button is ever down.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount
        {
            get { return Engine.touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return Engine.touches[index];
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }
    }
}
