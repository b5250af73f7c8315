using UnityEngine;

/// <summary>
/// A visual effect played on a HUD image, such as the hero's portrait; the effect itself is the
/// object's art.
/// </summary>
public class SimpleEffectController : MonoBehaviour
{
}
