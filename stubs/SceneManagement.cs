// Stand-in for the Unity engine: the active scene's name. No scene files exist to load.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string activeScene = "";

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>Makes the named scene the active one.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            activeScene = sceneName;
            return new AsyncOperation();
        }
    }
}
