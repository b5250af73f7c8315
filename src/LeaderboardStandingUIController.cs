using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's standing on one leaderboard, as the server last reported it: the board's title,
/// the rank and the badge that rank earns. With no standing (unranked, or no leaderboards loaded)
/// it hides.
/// </summary>
public class LeaderboardStandingUIController : MonoBehaviour
{
	public TextLocalizer titleText;
	public TextLocalizer rankText;
	public Image badgeIcon;

	/// <summary>
	/// The board for the session's level at the session's difficulty; hidden with no level.
	/// </summary>
	public static void ReloadForSession(LeaderboardStandingUIController controller)
	{
		if (Session.LevelDefinition == null)
		{
			controller.gameObject.SetActive(false);
			return;
		}

		controller.Reload(Session.LeaderboardData.LevelKey(Session.LevelDefinition, Session.GameDifficultyDefinition), null, Session.LevelDefinition, Session.GameDifficultyDefinition);
	}

	/// <summary>
	/// A level board is titled after the level, a region board after the region, and the world
	/// board has neither; the difficulty follows when given.
	/// </summary>
	public void Reload(string key, RegionDefinition regionDefinition = null, LevelDefinition levelDefinition = null, GameDifficultyDefinition gameDifficultyDefinition = null)
	{
		int rank = Session.LeaderboardData.Rank(key);
		gameObject.SetActive(rank > 0);

		if (rank <= 0)
		{
			return;
		}

		string kind = levelDefinition != null ? "level" : regionDefinition != null ? "region" : "world";
		List<string> titleParts = new List<string>();
		LeaderboardDescriptionDefinition descriptionDefinition = MetaData.Instance.leaderboardDescriptionDefinitions.ValueForKey(kind);

		if (descriptionDefinition != null)
		{
			titleParts.Add(descriptionDefinition.displayName);
		}
		if (levelDefinition != null)
		{
			titleParts.Add(levelDefinition.displayName);
		}
		if (regionDefinition != null)
		{
			titleParts.Add(regionDefinition.displayName);
		}
		if (gameDifficultyDefinition != null)
		{
			titleParts.Add(gameDifficultyDefinition.displayName);
		}

		titleText.text = string.Join(" - ", titleParts);
		rankText.text = string.Format("#{0}", rank);

		LeaderboardBadgeDefinition badgeDefinition = BadgeForRank(rank);
		badgeIcon.gameObject.SetActive(badgeDefinition != null);

		if (badgeDefinition != null)
		{
			badgeIcon.sprite = Utility.LoadSprite(badgeDefinition.iconName);
		}
	}

	/// <summary>
	/// Badges are keyed by the lowest rank that still earns them, so a rank earns the badge with the
	/// smallest key at or above it: with keys 1, 10 and 100, rank 7 earns the badge keyed 10.
	/// </summary>
	private static LeaderboardBadgeDefinition BadgeForRank(int rank)
	{
		LeaderboardBadgeDefinition result = null;
		int resultKey = int.MaxValue;

		foreach (KeyValuePair<int, LeaderboardBadgeDefinition> pair in MetaData.Instance.leaderboardBadgeDefinitions)
		{
			if (pair.Key >= rank && pair.Key < resultKey)
			{
				result = pair.Value;
				resultKey = pair.Key;
			}
		}

		return result;
	}
}
