/*
 * Shows a localized toast for a newly unlocked difficulty and hands the difficulty unlock sound to
 * the animator activator as its callback. A null difficulty does nothing.
 */
using TMPro;
using UnityEngine;

public class RegionDifficultyUnlockedController : MonoBehaviour
{
    public TextLocalizer unlockedText;
    public AnimatorActivator animatorActivator;

    public void Activate(GameDifficultyDefinition gameDifficulty)
    {
        if (gameDifficulty == null)
        {
            return;
        }
        
        unlockedText.text =  StringUtility.Localize("_shared_unlock_difficulty", gameDifficulty.displayName);

        animatorActivator.Activate(() =>
        {
            MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.toastUnlockedDifficulty);
        });
    }
}
