// Stand-in for Unity's UnityEngine.KeyCode: the keys the game reads.
namespace UnityEngine
{
    /// <summary>
    /// A key; Escape is Android's back button.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }
}
