// Stand-in for Unity's UnityEngine.SceneManagement.LoadSceneMode.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Single replaces the current scene; Additive adds to it.
    /// </summary>
    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
