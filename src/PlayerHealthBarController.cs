using UnityEngine.UI;

/// <summary>
/// The HUD's hero health and armor, as "left/max".
/// </summary>
public class PlayerHealthBarController : InGameHighlightableRectTransform
{
	public Text healthText;

	public Text armorText;

	void Update()
	{
		PlayerController playerController = GameController.playerController;
		healthText.text = string.Format("{0:0}/{1:0}", playerController.Health, playerController.MaxHealth);
		armorText.text = string.Format("{0:0}/{1:0}", playerController.Armor, playerController.MaxArmor);
	}
}
