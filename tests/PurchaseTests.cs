/*
 * Checks in-app purchases by booting the game, setting IABAndroid.answersPaid, running input
 * scripts through Play and then reading the log, the GlobalStore, PlayerPrefs and object
 * positions. Paid runs expect an unlock or an advanced level; the unpaid run expects everything to
 * stay locked.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	[Fact]
	public void PaidSecondHelicopterUnlocksAndTheNextTapPicksIt()
	{
		Play.Boot();
		IABAndroid.answersPaid = true;
		Play.Run("wait 1.2\ntap touch\nwait 1.2\ntap select_h2\nwait 0.1");
		Assert.True(Play.Logged("purchase com.ralrizo.flycargo_h1"));
		Assert.True(menu.FindChild(Play.Find("select_h2"), "glow").renderer.enabled);
		Assert.False(Play.Shown("unlockheli"));
		// A second tap on the unlocked button selects it, so current_heli becomes 1 and the menu
		// moves to x = -132.
		Play.Run("tap select_h2\nwait 1.2");
		Assert.Equal(1, Play.Store.current_heli);
		Assert.Equal(-132, Play.At("menu").x);
	}

	[Fact]
	public void PaidLevelUnlockOpensLevelTenInLite()
	{
		Play.Boot(lite: true);
		PlayerPrefs.SetInt("played_levels", 9);
		IABAndroid.answersPaid = true;
		// The first tap on but_lev_10 buys the unlock and the second opens the level.
		Play.Run(Play.ToLevels + "\ntap but_lev_10\nwait 0.1\ntap but_lev_10\nwait 1");
		Assert.True(Play.Logged("purchase com.ralrizo.flycargo_levels"));
		Assert.Equal("Game", Host.Scene);
		Assert.Equal(10, Play.Store.current_level);
		Assert.False(Play.Logged("ad shown"));
	}

	[Fact]
	public void PaidSkipCountsTheLevelAsPlayedAndLoadsTheNext()
	{
		Play.Level(1);
		IABAndroid.answersPaid = true;
		Play.Run("tap menu_s\nwait 1.1\ntap skip\nwait 0.7");
		Assert.True(Play.Logged("purchase com.ralrizo.flycargo_skip"));
		Assert.Equal(1, PlayerPrefs.GetInt("played_levels"));
		// Host.Log[^1] is the newest entry, so the additive load of Level_2 must be the last thing
		// logged.
		Assert.Equal("load additive Level_2", Host.Log[^1]);
	}

	[Fact]
	public void UnpaidPurchasesLeaveEverythingLocked()
	{
		Play.Boot(lite: true);
		Play.Run("wait 1.2\ntap touch\nwait 1.2\ntap select_h2\nwait 1.2");
		Assert.True(Play.Logged("purchase com.ralrizo.flycargo_h1_lt"));
		Assert.True(Play.Shown("unlockheli"));
		Assert.Equal(0, Play.At("menu").x);
		Play.Level(1, lite: true);
		Play.Run("tap menu_s\nwait 1.1\ntap skip\nwait 1");
		Assert.True(Play.Logged("purchase com.ralrizo.flycargo_skip_lt"));
		Assert.Equal(0, PlayerPrefs.GetInt("played_levels"));
		// FindLast takes the latest load, so the unpaid skip must not be followed by any newer
		// level load.
		Assert.Equal("load additive Level_1", Host.Log.FindLast(l => l.StartsWith("load")));
	}
}
