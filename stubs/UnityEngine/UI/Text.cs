// Stand-in for Unity's UnityEngine.UI.Text.
namespace UnityEngine.UI
{
    /// <summary>
    /// A UI label.
    /// </summary>
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }
}
