using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a one-shot animation (a toast, a banner) by setting the trigger on the object's Animator,
/// when it has one, and calls back once the animation has run for duration seconds. Activating
/// again restarts it; the earlier callback is then not called.
/// </summary>
public class AnimatorActivator : MonoBehaviour
{
	public string trigger = "Activate";

	public float duration = 1f;

	public void Activate()
	{
		Activate(null);
	}

	public void Activate(VoidDelegate onEnd)
	{
		Animator animator = GetComponent<Animator>();
		if (animator != null)
		{
			animator.SetTrigger(trigger);
		}
		StopAllCoroutines();
		StartCoroutine(WaitForEnd(onEnd));
	}

	private IEnumerator WaitForEnd(VoidDelegate onEnd)
	{
		yield return new WaitForSeconds(duration);
		if (onEnd != null)
		{
			onEnd();
		}
	}
}
