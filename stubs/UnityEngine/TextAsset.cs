// Stand-in for Unity's UnityEngine.TextAsset: a text file from Resources.
namespace UnityEngine
{
    /// <summary>
    /// The text of a file shipped under Resources.
    /// </summary>
    public sealed class TextAsset : Object
    {
        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
