using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gathers a battle's report while it runs: the counts, the items collected (rewardCounts, item
/// name to count) and the tutorial chains finished. What it gathers is kept whichever way the
/// battle ends; CompleteReport applies it to the player and balances the player's speed.
/// </summary>
public class BattleReportBuilder
{
	/// <summary>
	/// How far a won battle raises and a lost one lowers the player's time scale multiplier, inside
	/// the bounds of Constants.timeScaleBalanceConstants.
	/// </summary>
	public static float speedStep = 0.1f;

	public BattleReport report = new BattleReport();

	public Dictionary<string, int> rewardCounts = new Dictionary<string, int>();

	public HashSet<string> completedTutorialChains = new HashSet<string>();

	/// <summary>
	/// True once a lost battle has lowered the player's speed; the defeat dialog names it.
	/// </summary>
	public bool SpeedDown { get; private set; }

	public void StartReport()
	{
		report = new BattleReport();
		report.startTime = Time.time;
		rewardCounts.Clear();
		completedTutorialChains.Clear();
		SpeedDown = false;
	}

	public float Duration
	{
		get
		{
			return Time.time - report.startTime;
		}
	}

	/// <summary>
	/// Neutral items are kept whether the battle is won or lost.
	/// </summary>
	public void AddNeutralItemDefinition(ItemDefinition itemDefinition, int count)
	{
		rewardCounts[itemDefinition.name] = rewardCounts.ValueForKey(itemDefinition.name, 0) + count;
	}

	/// <summary>
	/// A chain marked to save immediately reaches the player now, so leaving the battle early does
	/// not replay it; the others are saved with the report.
	/// </summary>
	public void CompleteTutorialChain(string chainName, bool saveImmediately)
	{
		completedTutorialChains.Add(chainName);
		if (saveImmediately)
		{
			SaveTutorialChains();
		}
	}

	/// <summary>
	/// Adds the finished chains the player does not have yet and sends each to the server.
	/// </summary>
	private void SaveTutorialChains()
	{
		if (User.Instance.tutorialsCompleted == null)
		{
			User.Instance.tutorialsCompleted = new HashSet<string>();
		}
		foreach (string chainName in completedTutorialChains)
		{
			if (User.Instance.tutorialsCompleted.Add(chainName))
			{
				MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(new CompleteTutorialChainCommand(chainName));
			}
		}
	}

	/// <summary>
	/// Gives the collected items, saves the tutorial chains and steps the player's speed: up one
	/// step after a win, down one after a loss. The speed is left alone in autoplay and endless
	/// levels, which play at their own speed.
	/// </summary>
	public void CompleteReport(bool won)
	{
		Utility.UpdateItemCounts(rewardCounts, true, "Battle");
		SaveTutorialChains();
		if (Session.autoPlayEnabled || Session.LevelDefinition.Endless)
		{
			return;
		}
		float previousMultiplier = User.Instance.TimeScaleMultiplier;
		User.Instance.TimeScaleMultiplier = previousMultiplier + (won ? speedStep : -speedStep);
		SpeedDown = User.Instance.TimeScaleMultiplier < previousMultiplier;
	}
}
