// Stand-in for Unity's UnityEngine.YieldInstruction: the base of what a coroutine may yield.
namespace UnityEngine
{
    /// <summary>
    /// Something a coroutine yields to wait on.
    /// </summary>
    public class YieldInstruction
    {
    }
}
