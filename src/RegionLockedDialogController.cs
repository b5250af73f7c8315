/*
 * Dialog that explains why a region is locked. Assigning RegionDefinition rewrites the message. It
 * shows the requirement level's displayName only when the region has a requirement and is still
 * locked, and a fixed fallback text otherwise. Reset, called from Awake, binds both buttons to
 * Dismiss.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegionLockedDialogController : DialogController
{
	public Text messageText;
	public Button closeButton;
	public Button areaButton;

	private RegionDefinition _regionDefinition;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		// Clearing the listeners first stops repeated Reset calls from adding duplicate Dismiss
		// handlers.
		areaButton.onClick.RemoveAllListeners();
		closeButton.onClick.RemoveAllListeners();
		areaButton.onClick.AddListener(Dismiss);
		closeButton.onClick.AddListener(Dismiss);
	}

	public RegionDefinition RegionDefinition
	{
		get
		{
			return _regionDefinition;
		}
		set
		{
			_regionDefinition = value;
			SetLockedText();
		}
	}

	private void SetLockedText()
	{
		// The fallback text is written first, so each early return below leaves it in place.
		messageText.text = "No requirements set or unlocked";

		if (RegionDefinition.LockingLevelDefinition == null) { return; }
		if (RegionDefinition.Unlocked) { return;}

		messageText.text = RegionDefinition.LockingLevelDefinition.displayName;
	}
}
