// Stand-in for Unity's UnityEngine.Renderer: draws nothing, keeps its materials and settings.
namespace UnityEngine
{
    /// <summary>
    /// A renderer. material is this renderer's own copy of sharedMaterial, made on first use as
    /// Unity does, so changing it touches no other renderer. bounds is its drawing's size (a unit box,
    /// or a sprite's size) scaled with the object.
    /// </summary>
    public class Renderer : Component
    {
        private Material _material;
        private bool _ownMaterial;

        public bool enabled = true;
        public int sortingOrder;

        public Material sharedMaterial
        {
            get { return _material; }
            set
            {
                _material = value;
                _ownMaterial = false;
            }
        }

        public Material material
        {
            get
            {
                if (!_ownMaterial)
                {
                    _material = _material != null ? new Material(_material) : new Material((Shader)null);
                    _ownMaterial = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                _ownMaterial = true;
            }
        }

        public Material[] materials
        {
            get { return new Material[] { material }; }
            set { material = value.Length > 0 ? value[0] : null; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(LocalSize, transform.lossyScale)); }
        }

        internal virtual Vector3 LocalSize
        {
            get { return Vector3.one; }
        }
    }
}
