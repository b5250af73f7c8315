// Stand-in for Unity's UnityEngine.Events.UnityAction delegates.
namespace UnityEngine.Events
{
    /// <summary>
    /// A callback with no arguments, as UnityEvent listeners take.
    /// </summary>
    public delegate void UnityAction();
}
