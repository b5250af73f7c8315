// Stand-in for Unity's UnityEngine.Collider2D: a 2D hit box around the object.
namespace UnityEngine
{
    /// <summary>
    /// A rectangle of size (times the object's scale) centered on the object; the host sets size
    /// as the sprite or shape would give it.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, 0f));
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds box = bounds;
            return point.x >= box.min.x && point.x <= box.max.x && point.y >= box.min.y && point.y <= box.max.y;
        }
    }
}
