// Stand-in for UnityEngine.SceneManagement.SceneManager: the scene is loaded at the end of the
// frame from the builder that the host registered for it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }
    }
}
