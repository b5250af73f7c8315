/*
 * Shows a toast naming a newly unlocked region and hands the region unlock sound to the animator
 * activator as its callback. A null region shows nothing.
 */
using TMPro;
using UnityEngine;

public class RegionAreaUnlockedController : MonoBehaviour
{
    public TextMeshProUGUI unlockedText;
    public AnimatorActivator animatorActivator;

    public void Activate(RegionDefinition regionDefinition)
    {
        if (regionDefinition == null)
        {
            return;
        }
        
        unlockedText.text = $"Unlocked: {regionDefinition.displayName}!";

        animatorActivator.Activate(() =>
        {
            MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.toastUnlockedRegion);
        });
    }
}
