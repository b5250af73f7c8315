// Part of the Unity stand-in: the engine's loop. The host and tests drive the game through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game as Unity would. Each Frame: input, time (1/60 s times timeScale), Start for new
    /// scripts, FixedUpdate per fixed step, Update, coroutines, LateUpdate, then the destroys that
    /// are due and a scene load that was asked for. Builders (scenes, prefabs, Build) make objects
    /// whose Awake and OnEnable wait until the builder returns, as Unity wakes a loaded scene or an
    /// instantiated prefab only once it is whole.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Func<GameObject>> _prefabs = new Dictionary<string, Func<GameObject>>();
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _ticking = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> _destroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<MonoBehaviour> _pendingWake = new List<MonoBehaviour>();
        private static int _buildDepth;
        internal static int _assetDepth;
        private static string _pendingScene;
        private static LoadSceneMode _pendingMode;
        internal static string _activeScene = "";

        /// <summary>
        /// Called whenever an AudioSource plays a clip (Play or PlayOneShot).
        /// </summary>
        public static Action<AudioSource, AudioClip> SoundPlayed;

        public static void RegisterScene(string name, Action builder)
        {
            _scenes[name] = builder;
        }

        /// <summary>
        /// Registers what Resources.Load(name) gives; each Instantiate of it runs builder for a fresh
        /// object, named name + "(Clone)".
        /// </summary>
        public static void RegisterPrefab(string name, Func<GameObject> builder)
        {
            _prefabs[name] = builder;
        }

        /// <summary>
        /// Runs builder as a scene file loads: Awake and OnEnable of what it adds run when it returns.
        /// </summary>
        public static void Build(Action builder)
        {
            _buildDepth++;
            try
            {
                builder();
            }
            finally
            {
                EndBuild();
            }
        }

        /// <summary>
        /// The screen position of the touch and whether it is held; the next frame reports the change.
        /// </summary>
        public static void SetMouse(Vector3 screenPosition, bool held)
        {
            Input.mousePosition = screenPosition;
            Input._nextHeld = held;
        }

        /// <summary>
        /// GetKeyDown(key) is true during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input._nextKeys.Add(key);
        }

        /// <summary>
        /// Runs frames until seconds of unscaled time have passed.
        /// </summary>
        public static void Advance(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Input.BeginFrame();
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time._unscaledTime += FrameTime;
            Time._deltaTime = FrameTime * Time.timeScale;
            Time._time += Time._deltaTime;
            RunStarts();
            // Time._deltaTime is not capped in this stub, so a large timeScale runs as many fixed
            // steps as fit: timeScale 30 gives a deltaTime of 0.5 s, which with a fixedDeltaTime
            // of 0.02 is 25 FixedUpdate passes in one frame. Unity caps deltaTime at
            // Time.maximumDeltaTime, which bounds these passes.
            while (Time.fixedDeltaTime > 0f && Time._fixedTime + Time.fixedDeltaTime <= Time._time + 1e-6)
            {
                Time._fixedTime += Time.fixedDeltaTime;
                Time._inFixedStep = true;
                try
                {
                    Tick(0);
                }
                finally
                {
                    Time._inFixedStep = false;
                }
            }
            RunStarts();
            Tick(1);
            ResumeCoroutines();
            Tick(2);
            RunDestroys();
            if (_pendingScene != null)
            {
                LoadPendingScene();
            }
            _objects.RemoveAll(o => o._destroyed);
            _ticking.RemoveAll(b => b._destroyed);
            _coroutines.RemoveAll(c => c._done);
        }

        /// <summary>
        /// Clears the world (without running OnDisable or OnDestroy), time, input and every
        /// registration. Debug.Logged, Application and Screen settings stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in _objects)
            {
                gameObject._destroyed = true;
                foreach (Component component in gameObject._components)
                {
                    component._destroyed = true;
                }
            }
            _objects.Clear();
            _ticking.Clear();
            _coroutines.Clear();
            _destroys.Clear();
            _pendingWake.Clear();
            _scenes.Clear();
            _prefabs.Clear();
            _buildDepth = 0;
            _assetDepth = 0;
            _pendingScene = null;
            _activeScene = "";
            SoundPlayed = null;
            Resources.Reset();
            Time.Reset();
            Input.Reset();
        }

        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> live = new List<GameObject>(_objects.Count);
            foreach (GameObject gameObject in _objects)
            {
                if (!gameObject._destroyed)
                {
                    live.Add(gameObject);
                }
            }
            return live;
        }

        internal static void AddObject(GameObject gameObject)
        {
            if (!gameObject._isAsset)
            {
                _objects.Add(gameObject);
            }
        }

        internal static GameObject NewAsset(string name)
        {
            _assetDepth++;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                _assetDepth--;
            }
        }

        internal static bool HasPrefab(string name)
        {
            return name != null && _prefabs.ContainsKey(name);
        }

        /// <summary>
        /// A live instance of a registered prefab, awake once complete unless inside another builder.
        /// </summary>
        internal static GameObject BuildPrefab(string name, Action<GameObject> place)
        {
            GameObject root = null;
            Build(() =>
            {
                root = _prefabs[name]();
                root._name = name + "(Clone)";
                place(root);
            });
            return root;
        }

        /// <summary>
        /// A registered prefab built as an asset: outside the scene, never woken.
        /// </summary>
        internal static GameObject BuildAsset(string name)
        {
            _assetDepth++;
            try
            {
                GameObject root = _prefabs[name]();
                root._name = name;
                root._prefabName = name;
                return root;
            }
            finally
            {
                _assetDepth--;
            }
        }

        internal static void BeginBuild()
        {
            _buildDepth++;
        }

        internal static void EndBuild()
        {
            _buildDepth--;
            if (_buildDepth > 0)
            {
                return;
            }
            while (_pendingWake.Count > 0)
            {
                MonoBehaviour[] pending = _pendingWake.ToArray();
                _pendingWake.Clear();
                foreach (MonoBehaviour behaviour in pending)
                {
                    behaviour._wakePending = false;
                    if (!behaviour._destroyed && !behaviour._awoken && behaviour._gameObject.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        internal static void ComponentAdded(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            behaviour._methods = LifecycleMethods.For(behaviour.GetType());
            behaviour._fixedUpdate = LifecycleMethods.Bind(behaviour, behaviour._methods.fixedUpdate);
            behaviour._update = LifecycleMethods.Bind(behaviour, behaviour._methods.update);
            behaviour._lateUpdate = LifecycleMethods.Bind(behaviour, behaviour._methods.lateUpdate);
            if (!behaviour._gameObject._isAsset && behaviour._gameObject.activeInHierarchy)
            {
                WakeOrQueue(behaviour);
            }
        }

        private static void WakeOrQueue(MonoBehaviour behaviour)
        {
            if (_buildDepth == 0)
            {
                Wake(behaviour);
            }
            else if (!behaviour._wakePending)
            {
                behaviour._wakePending = true;
                _pendingWake.Add(behaviour);
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            behaviour._awoken = true;
            if (behaviour._methods.Ticks)
            {
                _ticking.Add(behaviour);
            }
            LifecycleMethods.Invoke(behaviour, behaviour._methods.awake);
            if (behaviour._enabled && !behaviour._activeEnabled && !behaviour._destroyed && behaviour._gameObject.activeInHierarchy)
            {
                Enable(behaviour);
            }
        }

        private static void Enable(MonoBehaviour behaviour)
        {
            behaviour._activeEnabled = true;
            LifecycleMethods.Invoke(behaviour, behaviour._methods.onEnable);
        }

        private static void Disable(MonoBehaviour behaviour, bool stopCoroutines)
        {
            behaviour._activeEnabled = false;
            if (stopCoroutines)
            {
                StopCoroutines(behaviour, null, true);
            }
            LifecycleMethods.Invoke(behaviour, behaviour._methods.onDisable);
        }

        internal static void EnabledChanged(Behaviour component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || !behaviour._awoken || behaviour._destroyed || !behaviour._gameObject.activeInHierarchy)
            {
                return;
            }
            if (behaviour._enabled && !behaviour._activeEnabled)
            {
                Enable(behaviour);
            }
            else if (!behaviour._enabled && behaviour._activeEnabled)
            {
                Disable(behaviour, false);
            }
        }

        internal static void ActiveChanged(GameObject gameObject, bool wasActive)
        {
            if (gameObject._isAsset || gameObject._destroyed || gameObject.activeInHierarchy == wasActive)
            {
                return;
            }
            if (wasActive)
            {
                Deactivate(gameObject);
            }
            else
            {
                Activate(gameObject);
            }
        }

        private static void Activate(GameObject gameObject)
        {
            foreach (Component component in gameObject._components.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                {
                    return;
                }
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null || behaviour._destroyed)
                {
                    continue;
                }
                if (!behaviour._awoken)
                {
                    WakeOrQueue(behaviour);
                }
                else if (behaviour._enabled && !behaviour._activeEnabled)
                {
                    Enable(behaviour);
                }
            }
            foreach (Transform child in gameObject.transform._children.ToArray())
            {
                if (child._gameObject._activeSelf && gameObject.activeInHierarchy)
                {
                    Activate(child._gameObject);
                }
            }
        }

        private static void Deactivate(GameObject gameObject)
        {
            foreach (Component component in gameObject._components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour._activeEnabled)
                {
                    Disable(behaviour, true);
                }
            }
            foreach (Transform child in gameObject.transform._children.ToArray())
            {
                if (child._gameObject._activeSelf)
                {
                    Deactivate(child._gameObject);
                }
            }
        }

        private static void RunStarts()
        {
            for (int i = 0; i < _ticking.Count; i++)
            {
                MonoBehaviour behaviour = _ticking[i];
                if (!behaviour._started && behaviour._activeEnabled && !behaviour._destroyed)
                {
                    behaviour._started = true;
                    LifecycleMethods.Invoke(behaviour, behaviour._methods.start);
                }
            }
        }

        private static void Tick(int phase)
        {
            int count = _ticking.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour behaviour = _ticking[i];
                if (!behaviour._activeEnabled || !behaviour._started || behaviour._destroyed)
                {
                    continue;
                }
                Action call = phase == 0 ? behaviour._fixedUpdate : (phase == 1 ? behaviour._update : behaviour._lateUpdate);
                if (call == null)
                {
                    continue;
                }
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine._owner = owner;
            coroutine._routine = routine;
            coroutine._stack.Push(routine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Stops owner's coroutines: all of them, or the one started with routine or returned as
        /// that Coroutine.
        /// </summary>
        internal static void StopCoroutines(MonoBehaviour owner, object which, bool all)
        {
            if (which == null && !all)
            {
                return;
            }
            foreach (Coroutine coroutine in _coroutines)
            {
                if (ReferenceEquals(coroutine._owner, owner) && (all || ReferenceEquals(coroutine._routine, which) || ReferenceEquals(coroutine, which)))
                {
                    coroutine._done = true;
                }
            }
        }

        /// <summary>
        /// Runs the coroutine until it yields something to wait on, or ends. A nested IEnumerator
        /// runs at once on the coroutine's stack; a finished one hands back to its caller at once.
        /// </summary>
        private static void Step(Coroutine coroutine)
        {
            coroutine._steppedFrame = Time.frameCount;
            coroutine._waitingFor = null;
            coroutine._resumeAt = 0;
            while (!coroutine._done)
            {
                IEnumerator top = coroutine._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    coroutine._done = true;
                    Debug.LogException(e);
                    return;
                }
                if (coroutine._done)
                {
                    return;
                }
                if (!more)
                {
                    coroutine._stack.Pop();
                    coroutine._done = coroutine._stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    coroutine._stack.Push(nested);
                    continue;
                }
                if (current is Coroutine other)
                {
                    if (other._done)
                    {
                        continue;
                    }
                    coroutine._waitingFor = other;
                }
                else if (current is WaitForSeconds wait)
                {
                    coroutine._resumeAt = Time._time + wait._seconds;
                }
                // Any other yielded value, including null and any other yield instruction, resumes
                // in the next frame's coroutine pass after Update. In Unity, WaitForFixedUpdate
                // resumes after the fixed step and WaitForEndOfFrame at the end of the frame.
                return;
            }
        }

        private static void ResumeCoroutines()
        {
            int count = _coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine coroutine = _coroutines[i];
                if (coroutine._done || coroutine._steppedFrame >= Time.frameCount)
                {
                    continue;
                }
                if (coroutine._owner._destroyed)
                {
                    coroutine._done = true;
                    continue;
                }
                if ((coroutine._waitingFor == null || coroutine._waitingFor._done) && Time._time >= coroutine._resumeAt - 1e-6)
                {
                    Step(coroutine);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            _destroys.Add(new KeyValuePair<Object, double>(obj, Time._time + delay));
        }

        private static void RunDestroys()
        {
            for (int i = 0; i < _destroys.Count; i++)
            {
                if (_destroys[i].Value <= Time._time + 1e-6)
                {
                    Object obj = _destroys[i].Key;
                    _destroys.RemoveAt(i--);
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                DestroyGameObject(gameObject);
            }
            else if (obj is Component component)
            {
                DestroyComponent(component);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject gameObject)
        {
            if (!gameObject._isAsset && gameObject.activeInHierarchy)
            {
                Deactivate(gameObject);
            }
            List<GameObject> tree = new List<GameObject>();
            CollectTree(gameObject, tree);
            foreach (GameObject member in tree)
            {
                foreach (Component component in member._components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour._awoken && !behaviour._destroyed)
                    {
                        StopCoroutines(behaviour, null, true);
                        LifecycleMethods.Invoke(behaviour, behaviour._methods.onDestroy);
                    }
                }
            }
            foreach (GameObject member in tree)
            {
                member._destroyed = true;
                foreach (Component component in member._components)
                {
                    component._destroyed = true;
                }
            }
            Transform transform = gameObject.transform;
            if (transform._parent != null)
            {
                transform._parent._children.Remove(transform);
                transform._parent = null;
            }
        }

        private static void CollectTree(GameObject gameObject, List<GameObject> tree)
        {
            tree.Add(gameObject);
            foreach (Transform child in gameObject.transform._children)
            {
                CollectTree(child._gameObject, tree);
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted.");
                return;
            }
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour._activeEnabled)
                {
                    Disable(behaviour, true);
                }
                StopCoroutines(behaviour, null, true);
                if (behaviour._awoken)
                {
                    LifecycleMethods.Invoke(behaviour, behaviour._methods.onDestroy);
                }
            }
            component._destroyed = true;
            component._gameObject._components.Remove(component);
        }

        internal static bool HasScene(string name)
        {
            return _scenes.ContainsKey(name);
        }

        internal static void RequestScene(string name, LoadSceneMode mode)
        {
            _pendingScene = name;
            _pendingMode = mode;
        }

        /// <summary>
        /// Ends the current scene's root objects (not those kept by DontDestroyOnLoad), unless the
        /// load is additive, then builds the new scene.
        /// </summary>
        private static void LoadPendingScene()
        {
            string name = _pendingScene;
            LoadSceneMode mode = _pendingMode;
            _pendingScene = null;
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject gameObject in LiveObjects())
                {
                    if (!gameObject._destroyed && gameObject.transform._parent == null && !gameObject._dontDestroyOnLoad)
                    {
                        DestroyGameObject(gameObject);
                    }
                }
                _activeScene = name;
            }
            Build(_scenes[name]);
        }
    }
}
