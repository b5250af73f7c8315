using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A map tutorial run by UITutorialMasterController: a script that highlights buttons and waits
/// for the player. The master starts it when ShouldActivate holds and runs it through Run, which
/// stops it as soon as ShouldCancelTutorial holds. A tutorial that does not persist between
/// scenes is cancelled when a scene loads.
/// </summary>
public abstract class UITutorial : MonoBehaviour
{
	private HighlightDialogController highlightDialogController;
	private bool cancelled;

	protected abstract IEnumerator TutorialScript();

	protected virtual void FinishAction()
	{
	}

	protected abstract bool ShouldActivate { get; }

	public virtual bool PersistsBetweenScenes
	{
		get { return false; }
	}

	protected virtual bool ShouldCancelTutorial
	{
		get { return false; }
	}

	public bool Activatable
	{
		get { return ShouldActivate; }
	}

	public bool Cancelled
	{
		get { return cancelled; }
	}

	/// <summary>
	/// Steps the script itself, checking ShouldCancelTutorial after each step, so a step that
	/// ends availability (a collect) has already been taken when the check runs. A cancelled
	/// script takes no further step. Either way the highlight goes and FinishAction runs.
	/// </summary>
	public IEnumerator Run()
	{
		IEnumerator script = TutorialScript();
		while (!cancelled && script.MoveNext())
		{
			if (ShouldCancelTutorial)
			{
				Cancel();
			}
			else
			{
				yield return script.Current;
			}
		}

		if (!cancelled)
		{
			DismissHighlight();
			FinishAction();
		}
	}

	public void Cancel()
	{
		cancelled = true;
		StopAllCoroutines();
		DismissHighlight();
		FinishAction();
	}

	/// <summary>
	/// Frames a UI element, which needs a RectTransform; one highlight shows at a time.
	/// </summary>
	protected void ShowHighlight(GameObject target)
	{
		DismissHighlight();
		InGameHighlightableRectTransform highlightable = target.GetComponent<InGameHighlightableRectTransform>();
		if (highlightable == null)
		{
			highlightable = target.AddComponent<InGameHighlightableRectTransform>();
		}
		highlightDialogController = DialogController.Get<HighlightDialogController>();
		highlightDialogController.ShowForInGameHighlightable(highlightable);
	}

	protected void DismissHighlight()
	{
		if (highlightDialogController != null)
		{
			highlightDialogController.Dismiss();
		}
		highlightDialogController = null;
	}

	/// <summary>
	/// Highlights the button until it is clicked. The wait checks ShouldCancelTutorial itself,
	/// since Run does not step the script while the script waits on this, and cancels once the
	/// button is destroyed; a click that has happened is never cancelled.
	/// </summary>
	protected IEnumerator WaitForButtonClick(Button button)
	{
		bool clicked = false;
		UnityAction listener = () => clicked = true;
		button.onClick.AddListener(listener);
		ShowHighlight(button.gameObject);

		while (!clicked)
		{
			if (ShouldCancelTutorial || button == null)
			{
				button.onClick.RemoveListener(listener);
				Cancel();
				yield break;
			}
			yield return null;
		}

		button.onClick.RemoveListener(listener);
		DismissHighlight();
	}
}
