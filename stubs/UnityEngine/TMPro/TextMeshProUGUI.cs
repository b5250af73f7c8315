// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI: a label on a UI canvas.
namespace TMPro
{
    /// <summary>
    /// A TextMesh Pro label on the UI.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
