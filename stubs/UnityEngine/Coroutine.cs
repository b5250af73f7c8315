// Stand-in for Unity's UnityEngine.Coroutine: a running coroutine, which another may yield to wait for its end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A started coroutine. A nested IEnumerator it yields runs on its stack; it waits on one thing
    /// at a time (next frame, a time, or another coroutine's end).
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool _done;
        internal int _steppedFrame;
        internal double _resumeAt;
        internal Coroutine _waitingFor;
    }
}
