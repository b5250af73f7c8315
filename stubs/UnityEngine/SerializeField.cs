// Stand-in for Unity's UnityEngine.SerializeField.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Makes a private field serialized, so Instantiate copies it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
