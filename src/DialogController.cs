using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every dialog. Get builds a dialog (or a row) from its prefab; a dialog stays hidden until
/// Show and is destroyed by Dismiss, which then calls dismissedAction once. The back key goes to the
/// dialog shown last.
/// </summary>
public class DialogController : MonoBehaviour
{
	private static List<DialogController> showingDialogs = new List<DialogController>();
	private static int backButtonFrame = -1;

	public VoidDelegate dismissedAction;

	private bool _showing;

	/// <summary>
	/// Instantiates the prefab named prefabName, or T's name when none is given, and returns its T.
	/// A dialog starts hidden; any other component (a row or a cell) is returned as built.
	/// </summary>
	public static T Get<T>(string prefabName = null) where T : Component
	{
		GameObject prefab = Resources.Load<GameObject>(prefabName ?? typeof(T).Name);
		GameObject instance = Object.Instantiate(prefab);
		T component = instance.GetComponent<T>();

		if (component is DialogController)
		{
			instance.SetActive(false);
		}

		return component;
	}

	public static bool DialogsActive
	{
		get
		{
			return showingDialogs.Count > 0;
		}
	}

	public bool Showing
	{
		get
		{
			return _showing;
		}
	}

	public virtual void Show()
	{
		if (!_showing)
		{
			_showing = true;
			showingDialogs.Add(this);
		}

		gameObject.SetActive(true);
		transform.SetAsLastSibling();
	}

	/// <summary>
	/// dismissedAction is cleared before it runs, so a second Dismiss never calls it again.
	/// </summary>
	public virtual void Dismiss()
	{
		_showing = false;
		showingDialogs.Remove(this);
		gameObject.SetActive(false);
		Destroy(gameObject);

		VoidDelegate action = dismissedAction;
		dismissedAction = null;

		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// The back key goes only to the dialog shown last, once per frame, so the dialog beneath does
	/// not take the same press after the top one closes.
	/// </summary>
	protected virtual void Update()
	{
		if (_showing && Input.GetKeyDown(KeyCode.Escape) && backButtonFrame != Time.frameCount && showingDialogs[showingDialogs.Count - 1] == this)
		{
			backButtonFrame = Time.frameCount;
			HandleBackButton();
		}
	}

	public virtual void HandleBackButton()
	{
		Dismiss();
	}

	/// <summary>
	/// Subclasses wire their buttons here; the base has nothing to wire.
	/// </summary>
	public virtual void Reset()
	{
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	/// <summary>
	/// A dialog destroyed without Dismiss (for example by a scene change) stops counting as showing.
	/// </summary>
	protected virtual void OnDestroy()
	{
		_showing = false;
		showingDialogs.Remove(this);
	}
}
