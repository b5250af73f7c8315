// Part of the Unity stand-in: Object.Instantiate, for registered prefabs and live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate. A prefab from Resources.Load runs its registered builder; anything else is
    /// copied as Unity copies it: each component is a new instance given the original's serialized
    /// fields (public or [SerializeField], of serializable types; all fields of engine components),
    /// with references to objects inside the copied hierarchy pointed at their copies, in lists too.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation, bool hasPosition)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy._name = original._name + "(Clone)";
                return copy;
            }
            if (Engine.HasPrefab(source._prefabName))
            {
                GameObject built = Engine.BuildPrefab(source._prefabName, root => Place(root, root.transform.localPosition, root.transform.localEulerAngles, parent, worldSpace, position, rotation, hasPosition));
                if (original is GameObject)
                {
                    return built;
                }
                return built.GetComponent(original.GetType()) ?? FindInChildren(built, original.GetType());
            }
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            Engine.BeginBuild();
            try
            {
                List<Component> copies = new List<Component>();
                GameObject root = Copy(source, null, clones, copies);
                root._name = source._name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in clones)
                {
                    if (pair.Key is Component component && !(component is Transform))
                    {
                        CopyFields(component, (Component)pair.Value, clones);
                    }
                }
                Place(root, source.transform.position, source.transform.eulerAngles, parent, worldSpace, position, rotation, hasPosition);
                foreach (Component copy in copies)
                {
                    Engine.ComponentAdded(copy);
                }
            }
            finally
            {
                Engine.EndBuild();
            }
            return clones[original];
        }

        private static Component FindInChildren(GameObject gameObject, Type type)
        {
            foreach (Transform child in gameObject.transform._children)
            {
                Component found = child._gameObject.GetComponent(type) ?? FindInChildren(child._gameObject, type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Puts a new root where Instantiate says: at position if given, else (without a parent, or
        /// in world space) where the original is, else at the original's local place under parent.
        /// </summary>
        private static void Place(GameObject root, Vector3 originalPosition, Vector3 originalAngles, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation, bool hasPosition)
        {
            Transform transform = root.transform;
            if (parent != null)
            {
                transform.SetParent(parent, false);
            }
            if (hasPosition)
            {
                transform.position = position;
                transform.rotation = rotation;
            }
            else if (parent == null || worldSpace)
            {
                transform.position = originalPosition;
                transform.eulerAngles = originalAngles;
            }
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> clones, List<Component> copies)
        {
            GameObject copy = source.transform is RectTransform ? new GameObject(source._name, typeof(RectTransform)) : new GameObject(source._name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy._activeSelf = source._activeSelf;
            copy.transform.CopyFrom(source.transform);
            if (parent != null)
            {
                copy.transform._parent = parent;
                parent._children.Add(copy.transform);
            }
            clones[source] = copy;
            clones[source.transform] = copy.transform;
            foreach (Component component in source._components)
            {
                if (component is Transform || component._destroyed)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone._gameObject = copy;
                copy._components.Add(clone);
                clones[component] = clone;
                copies.Add(clone);
            }
            foreach (Transform child in source.transform._children)
            {
                Copy(child._gameObject, copy.transform, clones, copies);
            }
            return copy;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> clones)
        {
            if (source is Behaviour behaviour)
            {
                ((Behaviour)copy)._enabled = behaviour._enabled;
            }
            foreach (FieldInfo field in FieldsOf(source.GetType()))
            {
                object value = field.GetValue(source);
                // A UnityEvent field gets the original's persistent listeners here even when it is
                // readonly. Unity does not serialize readonly fields, so its copy keeps only what
                // the field's own initializer made.
                if (value is UnityEvent unityEvent)
                {
                    UnityEvent target = field.GetValue(copy) as UnityEvent;
                    if (target == null || ReferenceEquals(target, unityEvent))
                    {
                        target = new UnityEvent();
                        field.SetValue(copy, target);
                    }
                    target.CopyPersistent(unityEvent, clones);
                }
                else if (!field.IsInitOnly)
                {
                    field.SetValue(copy, Remap(value, clones));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> clones)
        {
            Object clone;
            if (value is Object obj)
            {
                return clones.TryGetValue(obj, out clone) ? clone : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), clones), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, clones));
                }
                return copy;
            }
            // Any other value is shared as it is. A field holding a [Serializable] class gives the
            // copy the original's very instance, and Object references inside such a class or
            // struct still point into the original. Unity instead gives the copy its own instance,
            // with those references pointed at the copies.
            return value;
        }

        private static List<FieldInfo> FieldsOf(Type type)
        {
            List<FieldInfo> fields;
            if (_fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            Assembly engine = typeof(Object).Assembly;
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (field.IsPublic && !field.IsNotSerialized) || field.IsDefined(typeof(SerializeField), true);
                    if (t.Assembly == engine || (serialized && Serializable(field.FieldType)))
                    {
                        fields.Add(field);
                    }
                }
            }
            _fields[type] = fields;
            return fields;
        }

        private static bool Serializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(UnityEvent).IsAssignableFrom(type))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
            {
                return false;
            }
            // An array of arrays or a list of lists passes this check, and Remap copies it level
            // by level. Unity does not serialize nested arrays or lists, so its copy keeps the
            // field's initial value.
            if (type.IsArray)
            {
                return Serializable(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]);
            }
            return (type.IsValueType && type.Assembly == typeof(Object).Assembly) || type.IsSerializable;
        }
    }
}
