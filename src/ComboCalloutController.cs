using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The call-out shown for a while when the combo reaches a count MetaData names; a new call-out
/// replaces the one showing. It is timed on the unscaled clock, as the hits that raise the combo
/// often slow the battle.
/// </summary>
public class ComboCalloutController : MonoBehaviour
{
	public GameObject content;

	public Text calloutText;

	public float showDuration = 1f;

	public void TriggerWithComboCalloutDefinition(ComboCalloutDefinition comboCalloutDefinition)
	{
		calloutText.text = comboCalloutDefinition.text;
		calloutText.color = comboCalloutDefinition.color;
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.defaultComboCallout);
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
