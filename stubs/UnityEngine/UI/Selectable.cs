// Stand-in for Unity's UnityEngine.UI.Selectable: the base of UI controls.
namespace UnityEngine.UI
{
    /// <summary>
    /// A UI control that can be made non-interactable, directly or by a CanvasGroup above it.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }

        /// <summary>
        /// interactable, and no enabled CanvasGroup on this object or above (up to one that ignores
        /// its parent groups) says otherwise.
        /// </summary>
        public bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        break;
                    }
                }
            }
            return true;
        }
    }
}
