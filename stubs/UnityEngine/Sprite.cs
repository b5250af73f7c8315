// Stand-in for Unity's UnityEngine.Sprite: an image, known by name.
namespace UnityEngine
{
    /// <summary>
    /// A sprite asset: its name and its size in world units (a placeholder is one unit square; the
    /// host may set another on the sprite Resources.Load gives).
    /// </summary>
    public sealed class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }
}
