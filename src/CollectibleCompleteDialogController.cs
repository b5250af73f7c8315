using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Announces a completed collectible set and the stat bonus it now gives. User builds it when the
/// set fills, often in battle, and queues it for a later map scene, so it survives scene loads until
/// dismissed.
/// </summary>
public class CollectibleCompleteDialogController : DialogController
{
	public TextLocalizer nameText;
	public Image icon;
	public TextLocalizer bonusText;
	public Button closeButton;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(Dismiss);
	}

	/// <summary>
	/// The bonus reads as the stat and its change, e.g. "Strength x1.1" or "MaxHealth +20".
	/// </summary>
	public void ShowWithItemDefinition(ItemDefinition itemDefinition)
	{
		CollectibleDefinition collectibleDefinition = itemDefinition.CollectibleDefinition;

		nameText.text = collectibleDefinition.displayName;
		icon.sprite = Utility.LoadSprite(itemDefinition.iconName);
		bonusText.text = string.Format("{0} {1}", collectibleDefinition.stat, HeroProgress.ArmorCustomStatFormattedValue(collectibleDefinition.isMultiplier, collectibleDefinition.value));
		Show();
	}
}
