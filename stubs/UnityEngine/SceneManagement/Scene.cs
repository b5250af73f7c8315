// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a loaded scene, known by name.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A scene, by name.
    /// </summary>
    public struct Scene
    {
        public Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }
}
