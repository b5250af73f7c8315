// Stand-in for Unity's UnityEngine.Events.UnityEvent: a list of callbacks, such as a Button's onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Callbacks run by Invoke: first the persistent ones (what an inspector wires; the host adds
    /// them with AddPersistentListener), then those added at run time. RemoveAllListeners removes
    /// only the run-time ones, as in Unity.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> _persistent = new List<UnityAction>();
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public void AddPersistentListener(UnityAction call)
        {
            _persistent.Add(call);
        }

        public void Invoke()
        {
            List<UnityAction> calls = new List<UnityAction>(_persistent);
            calls.AddRange(_listeners);
            foreach (UnityAction call in calls)
            {
                call();
            }
        }

        /// <summary>
        /// Gives this event other's persistent callbacks; one aimed at an object that was cloned is
        /// aimed at its clone.
        /// </summary>
        internal void CopyPersistent(UnityEvent other, Dictionary<Object, Object> clones)
        {
            foreach (UnityAction call in other._persistent)
            {
                Object clone;
                if (call.Target is Object target && clones.TryGetValue(target, out clone))
                {
                    _persistent.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), clone, call.Method));
                }
                else
                {
                    _persistent.Add(call);
                }
            }
        }
    }
}
