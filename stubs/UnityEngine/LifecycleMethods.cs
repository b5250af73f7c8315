// Part of the Unity stand-in: finds a script type's message methods (Awake, Update...) by name, once per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The message methods a MonoBehaviour type declares, public or not, inherited too; the most
    /// derived declaration wins.
    /// </summary>
    internal sealed class LifecycleMethods
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, LifecycleMethods> _byType = new Dictionary<Type, LifecycleMethods>();
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

        internal MethodInfo awake;
        internal MethodInfo onEnable;
        internal MethodInfo start;
        internal MethodInfo fixedUpdate;
        internal MethodInfo update;
        internal MethodInfo lateUpdate;
        internal MethodInfo onDisable;
        internal MethodInfo onDestroy;

        internal bool Ticks { get { return start != null || fixedUpdate != null || update != null || lateUpdate != null; } }

        internal static LifecycleMethods For(Type type)
        {
            LifecycleMethods methods;
            if (!_byType.TryGetValue(type, out methods))
            {
                methods = new LifecycleMethods();
                methods.awake = Find(type, "Awake", 0);
                methods.onEnable = Find(type, "OnEnable", 0);
                methods.start = Find(type, "Start", 0);
                methods.fixedUpdate = Find(type, "FixedUpdate", 0);
                methods.update = Find(type, "Update", 0);
                methods.lateUpdate = Find(type, "LateUpdate", 0);
                methods.onDisable = Find(type, "OnDisable", 0);
                methods.onDestroy = Find(type, "OnDestroy", 0);
                _byType[type] = methods;
            }
            return methods;
        }

        /// <summary>
        /// The method SendMessage calls: that name, with no parameter or one.
        /// </summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo method;
            if (!_messages.TryGetValue(key, out method))
            {
                method = Find(type, name, 0) ?? Find(type, name, 1);
                _messages[key] = method;
            }
            return method;
        }

        private static MethodInfo Find(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(Flags))
                {
                    if (method.Name == name && method.GetParameters().Length == parameterCount && !method.IsGenericMethodDefinition)
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A call bound to target, for the methods run every frame.
        /// </summary>
        internal static Action Bind(MonoBehaviour target, MethodInfo method)
        {
            if (method == null || method.ReturnType != typeof(void))
            {
                return null;
            }
            return (Action)Delegate.CreateDelegate(typeof(Action), target, method);
        }

        /// <summary>
        /// Calls method on target; an exception is logged, as Unity does, and does not stop the frame.
        /// A Start that returns IEnumerator runs as a coroutine.
        /// </summary>
        internal static void Invoke(MonoBehaviour target, MethodInfo method)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(target, null);
                if (result is IEnumerator routine)
                {
                    target.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
