// Stand-in for Unity's UnityEngine.Input: the touch (as mouse button 0) and keys the host delivers through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Input for the current frame. Engine.SetMouse and Engine.PressKey set what the next frame sees;
    /// a button is "down" only in the frame it went down and "up" only in the frame it was released.
    /// </summary>
    public static class Input
    {
        private static bool _held;
        private static bool _down;
        private static bool _up;
        internal static bool _nextHeld;
        internal static readonly List<KeyCode> _nextKeys = new List<KeyCode>();
        private static readonly List<KeyCode> _keys = new List<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount { get { return _held ? 1 : 0; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _up;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keys.Contains(key);
        }

        internal static void BeginFrame()
        {
            _down = _nextHeld && !_held;
            _up = !_nextHeld && _held;
            _held = _nextHeld;
            _keys.Clear();
            _keys.AddRange(_nextKeys);
            _nextKeys.Clear();
        }

        internal static void Reset()
        {
            _held = _down = _up = _nextHeld = false;
            _keys.Clear();
            _nextKeys.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
