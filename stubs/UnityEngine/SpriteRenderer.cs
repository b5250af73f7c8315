// Stand-in for Unity's UnityEngine.SpriteRenderer: keeps its sprite and tint.
namespace UnityEngine
{
    /// <summary>
    /// Draws a sprite, tinted by color (white by default).
    /// </summary>
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override Vector3 LocalSize
        {
            get { return sprite != null ? sprite.bounds.size : Vector3.one; }
        }
    }
}
