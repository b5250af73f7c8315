using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hero shown in the level info dialog: name, picture and level. An unowned hero shows as a
/// black silhouette with no level.
/// </summary>
public class PlayerPreviewController : MonoBehaviour
{
	public TextLocalizer nameText;
	public Image icon;
	public TextLocalizer levelText;

	public void SetUpWithHeroDefinition(HeroDefinition heroDefinition)
	{
		HeroProgress heroProgress = User.Instance.GetHeroProgress(heroDefinition.name);

		nameText.text = heroDefinition.displayName;
		icon.sprite = Utility.LoadSprite(heroDefinition.displayIcon);
		icon.color = heroProgress != null ? Color.white : Color.black;
		levelText.text = heroProgress != null ? heroProgress.LevelFormattedValue : string.Empty;
	}
}
