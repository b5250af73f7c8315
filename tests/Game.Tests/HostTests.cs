using System;
using System.IO;
using GameServer;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The host: the README's example tour runs to its end, a name that matches nothing or a point off the
/// screen is reported, and `level` opens one level info as a node's click would.
/// </summary>
public class HostTests : GameTest
{
	[Fact]
	public void ExampleTourPlaysTheFirstLevelAndReturnsToTheMap()
	{
		UnityEngine.Random.InitState(1);
		Boot();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "../../../../../host/example.txt")))
		{
			if (!line.StartsWith("#"))
			{
				host.Run(line);
			}
		}
		string printed = output.ToString();
		Assert.Contains(Server.Requests, r => r.name == "BattleResultCommand" && r.json.Contains("\"won\":true"));
		int battle = printed.IndexOf("scene: Game");
		Assert.True(battle >= 0 && printed.IndexOf("scene: RegionalMap", battle) > battle);
		Assert.DoesNotContain("failed:", printed);
		Assert.DoesNotContain("nothing active", printed);
		Assert.True(host.Quit);
		Assert.Equal("WorldMap", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NameMatchingNothingGetsOneLineAndTheHostGoesOn()
	{
		Boot();
		Assert.Equal("nothing active named Nowhere" + Environment.NewLine, Run("press Nowhere"));
		Assert.Equal("nothing active named Nowhere" + Environment.NewLine, Run("click Nowhere"));
		Assert.Contains("scene: RegionalMap", Run("click RegionNode"));
	}

	[Fact]
	public void OffScreenNodeGetsNoTouchUntilADragBringsItOn()
	{
		Boot();
		Run("click RegionNode");
		Assert.Equal("(1980, 1440) is off screen: no touch" + Environment.NewLine, Run("click LevelNode#4"));
		Assert.Contains("camera at (6.63, 0)", Run("drag -2000 0"));
		Assert.Contains("opened GenericDialogController: Beat the earlier levels", Run("click LevelNode#4"));
	}

	[Fact]
	public void LevelRightAfterBootOpensOneLevelInfo()
	{
		Boot();
		Assert.Contains("opened LevelInfoDialogController: The Brute - Normal", Run("level 4"));
		Assert.Equal("a level info dialog is already open" + Environment.NewLine, Run("level 4"));
	}
}
