// Stand-in for Unity's UnityEngine.WaitForSeconds.
namespace UnityEngine
{
    /// <summary>
    /// Yielded from a coroutine: resumes once that many seconds of scaled time have passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }
}
