// Stand-in for Unity's UnityEngine.UI.Button.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI button: a press runs onClick when the button is active and interactable.
    /// </summary>
    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// What a tap on the button does, as Unity's pointer click handler.
        /// </summary>
        public void Press()
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }
}
