// Stand-in for Unity's UnityEngine.UI.Outline: an outline effect on a UI graphic.
namespace UnityEngine.UI
{
    /// <summary>
    /// Draws an outline around its object's graphic while enabled.
    /// </summary>
    public class Outline : MonoBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }
}
