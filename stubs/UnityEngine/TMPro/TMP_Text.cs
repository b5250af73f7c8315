// Stand-in for TextMesh Pro's TMPro.TMP_Text: the base of TextMesh Pro labels.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// A TextMesh Pro label: its text and (inherited) colour.
    /// </summary>
    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }
}
