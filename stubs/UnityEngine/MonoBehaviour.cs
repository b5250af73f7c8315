// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of the game's scripts.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A script component. Engine finds its Awake, OnEnable, Start, FixedUpdate, Update,
    /// LateUpdate, OnDisable and OnDestroy by name and runs them as Unity does, and runs its
    /// coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal LifecycleMethods _methods;
        internal bool _awoken;
        internal bool _started;
        internal bool _wakePending;
        internal bool _activeEnabled;
        internal System.Action _fixedUpdate;
        internal System.Action _update;
        internal System.Action _lateUpdate;

        /// <summary>
        /// Runs routine until its first yield, then once per frame as it asks. Refused (with an error)
        /// on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, routine, false);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, routine, false);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null, true);
        }
    }
}
