// Stand-in for TextMesh Pro's TMPro.TextMeshPro: a label in the world.
namespace TMPro
{
    /// <summary>
    /// A TextMesh Pro label drawn in the world, as on map nodes.
    /// </summary>
    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder;
    }
}
