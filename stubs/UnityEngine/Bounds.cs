// Stand-in for UnityEngine.Bounds: the members the game's scripts call, doing what Unity does with them.
namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }

        public Vector3 size { get; set; }

    }
}
