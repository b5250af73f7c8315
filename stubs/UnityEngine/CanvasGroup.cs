// Stand-in for Unity's UnityEngine.CanvasGroup.
namespace UnityEngine
{
    /// <summary>
    /// Fades and locks a UI subtree: alpha multiplies what it holds; interactable false makes the
    /// Selectables under it not interactable.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}
