// Stand-in for UnityEngine.SceneManagement.SceneManager: the active scene is the one the host built.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static Scene sActive = new Scene { name = "Startup", buildIndex = 0 };

        public static Scene GetActiveScene()
        {
            return sActive;
        }
    }
}
