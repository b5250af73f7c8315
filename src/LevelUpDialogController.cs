using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Announces a hero's level-up. Level-ups happen in battle, so HeroLeveledUp only keeps them;
/// ShowIfAble, called by the maps, queues one dialog per kept level-up, which is forgotten once its
/// dialog shows, so a scene load that drops the queued dialog leaves it for the next map.
/// </summary>
public class LevelUpDialogController : DialogController
{
	private static Dictionary<HeroProgress, int> previousLevels = new Dictionary<HeroProgress, int>();

	public TextLocalizer nameText;
	public Image icon;
	public TextLocalizer previousLevelText;
	public TextLocalizer levelText;
	public TextLocalizer ratingText;
	public Button closeButton;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(Dismiss);
	}

	/// <summary>
	/// Several level-ups of one hero before the next map keep the earliest previous level, so the
	/// dialog shows the whole climb once.
	/// </summary>
	public static void HeroLeveledUp(HeroProgress heroProgress, int previousLevel)
	{
		if (!previousLevels.ContainsKey(heroProgress))
		{
			previousLevels.Add(heroProgress, previousLevel);
		}
	}

	public static void ShowIfAble()
	{
		foreach (KeyValuePair<HeroProgress, int> pair in previousLevels)
		{
			HeroProgress heroProgress = pair.Key;
			int previousLevel = pair.Value;
			LevelUpDialogController controller = Get<LevelUpDialogController>();
			VoidDelegate action = () =>
			{
				previousLevels.Remove(heroProgress);
				controller.ShowWithHeroProgress(heroProgress, previousLevel);
			};
			MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new DialogExecutable(controller, action));
		}
	}

	/// <summary>
	/// Levels are zero-based inside HeroProgress, so the previous one is shown plus one, as
	/// DisplayLevel does.
	/// </summary>
	public void ShowWithHeroProgress(HeroProgress heroProgress, int previousLevel)
	{
		nameText.text = heroProgress.HeroDefinition.displayName;
		icon.sprite = Utility.LoadSprite(heroProgress.HeroDefinition.displayIcon);
		previousLevelText.text = string.Format("{0} {1}", HeroProgress.LevelString, previousLevel + 1);
		levelText.text = heroProgress.LevelFormattedValue;
		ratingText.text = string.Format("{0} {1}", HeroProgress.HeroRatingString, heroProgress.HeroRating);
		Show();
	}
}
