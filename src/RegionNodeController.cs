/*
 * Map node for one region: shows its sprite, name, lock state and star tally, and handles taps.
 * Setting RegionDefinition loads the art and the name and rebuilds the collider; UpdateLock and
 * UpdateStars must then be called to refresh the rest. A click on an unlocked region records it in
 * Session, asks the WorldMapController to select it, plays a success sound and opens the regional
 * map. A click on a locked region plays a fail sound and shows either the requirement dialog or a
 * generic message when the region has no levels.
 */
using UnityEngine;

public class RegionNodeController : MonoBehaviour, Clickable
{
	public SpriteRenderer image;
	public SpriteRenderer arrowSpriteRenderer;
	public SpriteRenderer lockedSpriteRenderer;
	public TextLocalizer regionNameText;
	public TMPro.TextMeshPro starText;
	public GameObject starCount;

	[HideInInspector]
	public WorldMapController worldMapController;

	private RegionDefinition _regionDefinition;

	void Clickable.ButtonUp()
	{
		// On release the tint goes back to white, undoing the gray set on press.
		SetColor(Color.white);
	}

	void Clickable.ButtonDown()
	{
		SetColor(Color.gray);
	}

	float Clickable.MaxTouchMovedDistance()
	{
		return MapConstants.Instance.maxClickTouchMovedDistance;
	}

	bool Clickable.LocksCameraMovement ()
	{
		return false;
	}

	public void Clicked()
	{
		// worldMapController must already be assigned, which WorldMapController.SetupRegionNodes
		// does before setting the definition.
		if(RegionDefinition.Unlocked)
		{
			Session.RegionDefinition = RegionDefinition;
			worldMapController.SelectRegionNodeController(this);
			MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.regionEnterSuccess);
			NavigationUtility.GoToRegionalMap();
		}
		else
		{
			MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.regionEnterFail);

			// A region with no levels gets a generic localized message instead of the requirement
			// dialog.
			if(RegionDefinition.HasLevels)
			{
				RegionLockedDialogController regionLockedDialogController = DialogController.Get<RegionLockedDialogController>();
				regionLockedDialogController.RegionDefinition = RegionDefinition;
				regionLockedDialogController.Show();
			}
			else
			{
				GenericDialogController.ShowDialogWithMessage(StringUtility.Localize("_region_locked_levels_absent"));
			}
		}
	}

	public void PlayRegionUnlockedParticle()
	{
		ParticleController.PlayParticleInExecuteQueue ("RegionUnlock", transform.position);
	}

	public bool Selected
	{
		get
		{
			// The selection state is the arrow's active flag itself; no separate field is kept.
			return arrowSpriteRenderer.gameObject.activeSelf;
		}
		set
		{
			arrowSpriteRenderer.gameObject.SetActive(value);
		}
	}

	public RegionDefinition RegionDefinition
	{
		get
		{
			return _regionDefinition;
		}
		set
		{
			// Assigning the same definition again is skipped, which avoids reloading the sprite
			// and rebuilding the collider.
			if(RegionDefinition == value)
			{
				return;
			}

			_regionDefinition = value;
			image.sprite = Utility.LoadSprite(RegionDefinition.sprite);
			regionNameText.text = RegionDefinition.displayName;

			// The collider is replaced so that the new PolygonCollider2D builds its outline from
			// the sprite just loaded.
			Destroy(GetComponent<PolygonCollider2D>());
			gameObject.AddComponent<PolygonCollider2D>();
		}
	}

	public void UpdateLock()
	{
		// A node with no definition is treated as locked.
		var locked = RegionDefinition == null || !RegionDefinition.Unlocked;

		// Locked nodes show only the lock sprite; their name and star count are hidden and the
		// image is fully desaturated.
		lockedSpriteRenderer.gameObject.SetActive(locked);
		regionNameText.gameObject.SetActive(!locked);
		starCount.SetActive(!locked);

		if (locked)
		{
			SetSaturation(0f);
		}
		else
		{
			SetSaturation(1f);
		}
	}

	public void UpdateStars()
	{
		// For example, 7 completed stars out of 30 are shown as "7/30".
		starText.text = string.Format("{0}/{1}", RegionDefinition.CompletedStarCount, RegionDefinition.MaximumStarCount);
	}

	private void SetSaturation(float saturation)
	{
		image.material.SetFloat("_Saturation", saturation);
	}

	private void SetColor(Color color)
	{
		image.color = color;
	}
}
