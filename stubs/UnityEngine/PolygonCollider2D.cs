// Stand-in for Unity's UnityEngine.PolygonCollider2D: its shape is kept as the box around it.
namespace UnityEngine
{
    /// <summary>
    /// A 2D collider; here the rectangle of its size. Added to an object with a SpriteRenderer, it
    /// fits that renderer's sprite, as Unity fits its outline.
    /// </summary>
    public sealed class PolygonCollider2D : Collider2D
    {
        internal void FitToSprite()
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer != null && spriteRenderer.sprite != null)
            {
                size = spriteRenderer.sprite.bounds.size;
            }
        }
    }
}
