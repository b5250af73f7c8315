// Stand-in for Unity's UnityEngine.HideInInspector.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Hides a field from the inspector; no effect here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
