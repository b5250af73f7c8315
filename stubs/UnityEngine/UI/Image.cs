// Stand-in for Unity's UnityEngine.UI.Image.
namespace UnityEngine.UI
{
    /// <summary>
    /// A UI sprite; fillAmount from 0 to 1 is how much of it shows.
    /// </summary>
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
