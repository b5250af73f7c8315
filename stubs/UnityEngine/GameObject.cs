// Stand-in for Unity's UnityEngine.GameObject: a named object holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene. Its first component is its Transform; AddComponent runs Awake and
    /// OnEnable at once on an active object (after the builder, inside Engine builders).
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _dontDestroyOnLoad;
        internal bool _isAsset;
        internal string _prefabName;

        /// <summary>
        /// This field takes any string, where Unity throws when a tag that is not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// This field takes any int, where Unity only allows layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            _name = name;
            _isAsset = Engine._assetDepth > 0;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Transform transform = rect ? new RectTransform() : new Transform();
            transform._gameObject = this;
            _components.Add(transform);
            this.transform = transform;
            Engine.AddObject(this);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Activates or deactivates the object; OnEnable or OnDisable run through the hierarchy
        /// where its active state in the hierarchy changes.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                return transform is RectTransform ? transform : ReplaceTransform();
            }
            // RequireComponent attributes are not read: Unity's AddComponent also adds the
            // components the type requires, while this stub adds only componentType.
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            if (component is PolygonCollider2D polygon)
            {
                polygon.FitToSprite();
            }
            Engine.ComponentAdded(component);
            return component;
        }

        private RectTransform ReplaceTransform()
        {
            Transform old = transform;
            RectTransform rect = new RectTransform();
            rect._gameObject = this;
            rect.CopyFrom(old);
            rect._parent = old._parent;
            if (old._parent != null)
            {
                old._parent._children[old._parent._children.IndexOf(old)] = rect;
            }
            rect._children.AddRange(old._children);
            foreach (Transform child in rect._children)
            {
                child._parent = rect;
            }
            old._destroyed = true;
            _components[0] = rect;
            transform = rect;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T t && !component._destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in _components)
            {
                if (type.IsInstanceOfType(component) && !component._destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// The first T on this object or its descendants, depth first; inactive objects count only
        /// with includeInactive.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                CollectInChildren(this, includeInactive, found);
            }
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject gameObject, bool includeInactive, List<T> found)
        {
            foreach (Component component in gameObject._components)
            {
                if (component is T t && !component._destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in gameObject.transform._children)
            {
                if (includeInactive || child._gameObject._activeSelf)
                {
                    CollectInChildren(child._gameObject, includeInactive, found);
                }
            }
        }

        /// <summary>
        /// The first active object with that name; "a/b" names an object b whose parent is named a.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject gameObject in Engine.LiveObjects())
            {
                if (gameObject._name == path[path.Length - 1] && gameObject.activeInHierarchy && MatchesPath(gameObject.transform, path))
                {
                    return gameObject;
                }
            }
            return null;
        }

        private static bool MatchesPath(Transform transform, string[] path)
        {
            for (int i = path.Length - 2; i >= 0; i--)
            {
                if (path[i].Length == 0)
                {
                    return i == 0 && transform._parent == null;
                }
                transform = transform._parent;
                if (transform == null || transform._gameObject._name != path[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every active object with that tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject gameObject in Engine.LiveObjects())
            {
                if (gameObject.tag == tag && gameObject.activeInHierarchy)
                {
                    found.Add(gameObject);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Calls the method of that name (public or not, with no parameter or one) on every
        /// MonoBehaviour of this object; an inactive object gets no message.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component component in _components.ToArray())
            {
                if (!(component is MonoBehaviour) || component._destroyed)
                {
                    continue;
                }
                MethodInfo method = LifecycleMethods.FindMessage(component.GetType(), methodName);
                if (method == null)
                {
                    continue;
                }
                received = true;
                object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
                try
                {
                    method.Invoke(component, arguments);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
