// Stand-in for the post-processing stack's volume and profile: the volume holds its profile.
// Nothing is rendered.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessProfile : Object
    {
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }
}
