/*
 * Runs the host as a user would and checks what it printed, what the Server received and which
 * scene it ended on. The example tour is read line by line after a seeded boot, with lines
 * starting with # skipped.
 */
using System;
using System.IO;
using GameServer;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The host: the README's example tour runs to its end, and a name that matches nothing is reported.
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
		// The RegionalMap scene has to be printed after the Game scene, so the battle ended back
		// on the map.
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
		// Each unknown name prints exactly this one line, and the next command still works.
		Assert.Equal("nothing active named Nowhere" + Environment.NewLine, Run("press Nowhere"));
		Assert.Equal("nothing active named Nowhere" + Environment.NewLine, Run("click Nowhere"));
		Assert.Contains("scene: RegionalMap", Run("click RegionNode"));
	}
}
