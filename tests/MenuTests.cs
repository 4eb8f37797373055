/*
 * Checks the level menu in scene 0. On a first run only level 1 is unlocked, and a locked level's
 * button opens nothing and loads nothing. Level 1's button leads to a mission panel whose button
 * starts it. With LeveltoUnlock at 6, level 6 starts at once and level 7 stays locked.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu, scene 0: picking and unlocking levels.</summary>
public class MenuTests
{
	static string Mission() { return Engine.Find("MissionLabel").GetComponent<UILabel>().text; }

	[Fact]
	public void FirstRunOpensLevelOneAndALockedLevelDoesNotStart()
	{
		Program.Begin();
		Assert.Equal(1, PlayerPrefs.GetInt("LeveltoUnlock"));
		Assert.NotNull(Engine.Find("Locklevel_2"));
		Program.Run("click Buttonlevel_2");
		Assert.Null(Engine.Find("MissionPanel_L2"));
		// A locked level neither opens its mission panel nor loads scene 1.
		Assert.DoesNotContain("LoadLevel 1", Engine.Events);
	}

	[Fact]
	public void LevelOneOpensItsMissionPanelWhoseButtonsPlayIt()
	{
		Program.Begin();
		Assert.Null(Engine.Find("MissionPanel_L1"));
		Program.Run("click Buttonlevel_1");
		// Choosing this mission stores 1 as LevelNumber and shows level 1's mission text.
		Program.Run("click Button_L1M3");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber"));
		Assert.Equal("Save Mr. Smith And His Friend Jhonsen From Wild Lions Attack", Mission());
	}

	[Fact]
	public void AnOpenLevelFromFiveStartsAtOnce()
	{
		Program.Begin();
		// LeveltoUnlock is set before scene 0 is reloaded, so the menu rebuilds its locks from the
		// new value.
		Program.Run("set LeveltoUnlock 6");
		Program.Run("load 0");
		Assert.Null(Engine.Find("Locklevel_6"));
		Assert.NotNull(Engine.Find("Locklevel_7"));
		Program.Run("click Buttonlevel_6");
		Assert.Equal("Civilians are In City Park.Don't Let Them Become Prey of Wild Lions", Mission());
	}
}
