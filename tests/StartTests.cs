/*
 * Checks start-up: the menu scene after boot, the ad network only in lite builds, and the
 * GlobalStore surviving the switch into a level. The last test replays the README's input and
 * expects exactly three scene loads and a won first level.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void GlobalStoreOpensMenuAndOutlivesEveryLoad()
	{
		Play.Boot();
		Assert.Equal("Menu", Host.Scene);
		Assert.False(Play.Logged("ads started"));
		Play.Run(Play.ToLevels + "\ntap but_lev_1\nwait 1");
		Assert.Equal("Game", Host.Scene);
		Assert.NotNull(Play.Find("GlobalStore"));
		Assert.Equal(1, Play.Store.current_level);
	}

	[Fact]
	public void LiteEditionStartsTheAdNetwork()
	{
		Play.Boot(lite: true);
		Assert.True(Play.Logged("ads started"));
	}

	[Fact]
	public void ReadmeInputWinsLevelOne()
	{
		Play.Boot();
		Play.Run(Play.ReadmeInput());
		Assert.Equal(new[] { "load Menu", "load Game", "load additive Level_1" }, Host.Log);
		Assert.Equal(1, PlayerPrefs.GetInt("played_levels"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("level_score_1"));
		Assert.True(Play.Shown("complete") && Play.Shown("next"));
	}
}
