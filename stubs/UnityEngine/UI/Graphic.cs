// Stand-in for Unity's UnityEngine.UI.Graphic: the base of UI elements that draw.
namespace UnityEngine.UI
{
    /// <summary>
    /// A drawn UI element with a tint colour (white by default).
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
