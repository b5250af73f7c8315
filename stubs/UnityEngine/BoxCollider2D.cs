// Stand-in for Unity's UnityEngine.BoxCollider2D.
namespace UnityEngine
{
    /// <summary>
    /// A rectangular 2D collider of its size.
    /// </summary>
    public sealed class BoxCollider2D : Collider2D
    {
    }
}
