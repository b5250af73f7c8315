// Stand-in for Unity's UnityEngine.Animator: plays no animation, keeps what it was told.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An animation controller, kept as a record: parameters hold the last value set for each name
    /// (a trigger is true), currentState the last state played.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string currentState;
        public float speed = 1f;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) && (bool)value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? (int)value : 0;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? (float)value : 0f;
        }

        public void Play(string stateName)
        {
            currentState = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
        }
    }
}
