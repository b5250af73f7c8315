// Stand-in for Unity's UnityEngine.Shader: known only by name.
namespace UnityEngine
{
    /// <summary>
    /// A shader, by name.
    /// </summary>
    public sealed class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }
}
