// Stand-in for Unity's UnityEngine.SendMessageOptions.
namespace UnityEngine
{
    /// <summary>
    /// Whether SendMessage logs an error when no component has the method.
    /// </summary>
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
