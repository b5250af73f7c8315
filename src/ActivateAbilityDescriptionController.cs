using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Names the hero's ability for a while when it activates: its name and its short description
/// with the current hero's magnitude and duration. It is timed on the unscaled clock, as an
/// ability slows the battle when it activates.
/// </summary>
public class ActivateAbilityDescriptionController : MonoBehaviour
{
	public GameObject content;

	public Text nameText;

	public Text descriptionText;

	public float showDuration = 1.5f;

	public void Activate(AbilityDescriptionDefinition abilityDescriptionDefinition)
	{
		HeroProgress heroProgress = User.Instance.CurrentHeroProgress;
		nameText.text = abilityDescriptionDefinition.displayName;
		descriptionText.text = abilityDescriptionDefinition.FormatAbilityShortDescription(heroProgress.ModuleActiveAbilityMagnitude, heroProgress.ModuleActiveAbilityDuration);
		StopAllCoroutines();
		StartCoroutine(Show());
	}

	private IEnumerator Show()
	{
		content.SetActive(true);
		float endTime = Time.unscaledTime + showDuration;
		while (Time.unscaledTime < endTime)
		{
			yield return null;
		}
		content.SetActive(false);
	}
}
