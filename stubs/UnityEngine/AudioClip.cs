// Stand-in for Unity's UnityEngine.AudioClip: a sound, known by name and length.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset; a placeholder clip lasts one second.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }
}
