// Stand-in for Unity's UnityEngine.TrailRenderer: keeps its settings.
namespace UnityEngine
{
    /// <summary>
    /// A trail behind a moving object.
    /// </summary>
    public sealed class TrailRenderer : Renderer
    {
    }
}
