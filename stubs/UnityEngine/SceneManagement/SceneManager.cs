// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads the scenes the host registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loading. LoadScene takes effect at the end of the current frame: the current scene's
    /// objects end (those kept by DontDestroyOnLoad stay), the registered builder makes the new
    /// scene.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.RequestScene(sceneName, mode);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine._activeScene);
        }
    }
}
