// Stand-in for Unity's UnityEngine.Collider: a 3D hit box around the object.
namespace UnityEngine
{
    /// <summary>
    /// A box of size (times the object's scale) centered on the object; the host sets size as a
    /// scene would.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); }
        }
    }
}
