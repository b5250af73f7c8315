// Stand-in for Unity's UnityEngine.LayerMask: the project's layer names.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Layers by name: Unity's built-in ones, and "Clickable" at 8; an unknown name is -1.
    /// </summary>
    public struct LayerMask
    {
        private static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Clickable" };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(_names, layerName);
        }
    }
}
