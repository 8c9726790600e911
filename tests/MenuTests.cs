/*
 * Drives the menu scene through Play.Boot and scripted taps and swipes, then checks the layout,
 * which level buttons are open and starred, the saved control type, the page slides and what the
 * host was told in the full and lite editions. Tests that set PlayerPrefs after Boot run a frame
 * before they check, so the menu sees the new values.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Counts the star glows of a level button whose renderers are enabled, found through
	/// menu.FindChild.
	/// </summary>
	static int Stars(int level)
	{
		int lit = 0;
		for (int s = 1; s <= 3; s++)
			if (menu.FindChild(Play.Find("but_lev_" + level), "star_glow_" + s).renderer.enabled) lit++;
		return lit;
	}

	/// <summary>
	/// A level counts as open when its glow_red renderer is disabled.
	/// </summary>
	static bool Open(int level) { return !menu.FindChild(Play.Find("but_lev_" + level), "glow_red").renderer.enabled; }

	[Fact]
	public void TitleFadesInWithItsItemsAgainstTheEdges()
	{
		Play.Boot();
		Play.Run("wait 1.2");
		// By 1.2 seconds the overlay is at 0, the corner is at x 20, and rate_app and props_s are
		// at ±14.5.
		Assert.Equal(0f, Play.Alpha("overlay"));
		Assert.Equal(20, Play.At("corner").x, 3);
		Assert.Equal(-14.5, Play.At("rate_app").x, 3);
		Assert.Equal(14.5, Play.At("props_s").x, 3);
		Assert.Equal(8, Play.Find("back1").transform.localScale.x, 3);
	}

	[Fact]
	public void PlayedLevelsAndTheNextAreOpenWithStarsFromTheirScores()
	{
		Play.Boot();
		PlayerPrefs.SetInt("played_levels", 4);
		PlayerPrefs.SetFloat("level_score_1", 0.3f);
		PlayerPrefs.SetFloat("level_score_2", 0.5f);
		PlayerPrefs.SetFloat("level_score_3", 1f);
		PlayerPrefs.SetFloat("level_score_4", 1.5f);
		Play.Run("wait 0.1");
		// Worked: 4 played opens levels 1 to 5 but not 6; scores 0.3, 0.5 and 1 give 1, 2 and 3
		// stars, while 1.5 and a missing score give none.
		Assert.True(Open(1) && Open(4) && Open(5));
		Assert.False(Open(6));
		Assert.Equal(Color.white, menu.FindChild(Play.Find("but_lev_5"), "number").renderer.material.color);
		Assert.Equal(new[] { 1, 2, 3, 0, 0 }, new[] { Stars(1), Stars(2), Stars(3), Stars(4), Stars(5) });
	}

	[Fact]
	public void ChosenControlIsLitSavedAndRestoredOnTheNextStart()
	{
		// GetTempFileName makes an empty file, so PlayerPrefs.Load finds no values at the first
		// boot, and the second boot reads whatever was saved there.
		string prefs = Path.GetTempFileName();
		Play.Boot(prefs: prefs);
		Play.Run("wait 1.2\ntap props_s\nwait 1.2");
		// Properties slides in to x 0; choosing keys lights glow_keys and moves it back out to
		// 100.
		Assert.Equal(0, Play.At("Properties").x);
		Play.Run("tap control_keys\nwait 1.2");
		Assert.Equal("keys", Play.Store.control_type);
		Assert.True(Play.Shown("glow_keys") && !Play.Shown("glow_accel"));
		Assert.Equal(100, Play.At("Properties").x);
		Play.Boot(prefs: prefs);
		Play.Run("wait 0.1");
		// The file is deleted only after the second boot has read it.
		File.Delete(prefs);
		Assert.Equal("keys", Play.Store.control_type);
		Assert.True(Play.Shown("glow_keys"));
		Assert.Equal(Color.white, Play.Find("control_keys").renderer.material.color);
	}

	[Theory]
	[InlineData("joy", "joy", true)]
	[InlineData("gyro", "accel", false)]
	public void SavedJoystickIsRestoredAndAnUnknownTypeKeepsTheDefault(string saved, string control, bool joyLit)
	{
		Play.Boot();
		// "joy" is restored, the unknown "gyro" keeps the default "accel", and control_gyro stays
		// black in both cases.
		PlayerPrefs.SetString("control_type", saved);
		Play.Run("wait 0.1");
		Assert.Equal(control, Play.Store.control_type);
		Assert.Equal(joyLit, Play.Shown("glow_joy"));
		Assert.Equal(joyLit ? Color.white : Color.black, Play.Find("control_joystik").renderer.material.color);
		Assert.Equal(Color.black, Play.Find("control_gyro").renderer.material.color);
	}

	[Fact]
	public void TitleTapOpensHelicopterSelectAndTheFirstSlidesToLevelPageOne()
	{
		Play.Boot();
		Play.Run("wait 1.2\ntap touch\nwait 1.2");
		Assert.Equal(0, Play.At("SelectHelicopter").x);
		// Choosing the first helicopter moves menu to -132, level page one, with current_heli 0.
		Play.Run("tap select_h1\nwait 1.2");
		Assert.Equal(-132, Play.At("menu").x);
		Assert.Equal(0, Play.At("pages").y);
		Assert.Equal(0, Play.Store.current_heli);
	}

	[Fact]
	public void TapsWaitForTheOverlayToFade()
	{
		Play.Boot();
		// A tap at 0.3 seconds comes before the overlay has faded and is ignored, so
		// SelectHelicopter stays at 132.
		Play.Run("wait 0.3\ntap touch\nwait 1.2");
		Assert.Equal(132, Play.At("SelectHelicopter").x);
	}

	[Fact]
	public void SwipesMoveBetweenLevelPagesAndBackToTheTitle()
	{
		Play.Boot();
		// Pages are 132 apart: page one is at -132 and page two at -264, and a swipe right from
		// page one goes back to the title at 0.
		Play.Run(Play.ToLevels + "\nswipe left\nwait 1.2");
		Assert.Equal(-264, Play.At("menu").x);
		Assert.True(Play.Shown("point2g") && !Play.Shown("point1g"));
		Play.Run("swipe right\nwait 1.2");
		Assert.Equal(-132, Play.At("menu").x);
		Assert.True(Play.Shown("point1g"));
		Play.Run("swipe right\nwait 1.2\ntap touch\nwait 1.2");
		Assert.Equal(0, Play.At("menu").x);
		Assert.Equal(0, Play.At("SelectHelicopter").x);
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 1)]
	public void OpenLevelFadesOutAndLoadsTheGameAfterAnAdInLite(bool lite, int ads)
	{
		Play.Boot(lite);
		// With nothing played, level 2 is locked and the menu stays. Level 1 fades the overlay to
		// 1 in half a second and loads Game half a second later.
		Play.Run(Play.ToLevels + "\ntap but_lev_2\nwait 1");
		Assert.Equal("Menu", Host.Scene);
		Play.Run("tap but_lev_1\nwait 0.5");
		Assert.Equal(1f, Play.Alpha("overlay"));
		Play.Run("wait 0.5");
		Assert.Equal("Game", Host.Scene);
		Assert.Equal(ads, Host.Log.FindAll(l => l == "ad shown").Count);
		Assert.Equal(1, Play.Store.current_level);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LevelTenNeedsTheUnlock(bool lite)
	{
		Play.Boot(lite);
		PlayerPrefs.SetInt("played_levels", 9);
		// With 9 played, level 10 comes next; lite asks for the purchase, and the full edition
		// shows error and errov and quits on the next tap.
		Play.Run(Play.ToLevels + "\ntap but_lev_10\nwait 1");
		Assert.Equal("Menu", Host.Scene);
		Assert.Equal(lite, Play.Logged("purchase com.ralrizo.flycargo_levels"));
		Assert.Equal(!lite, Play.Shown("error") && Play.Shown("errov"));
		Play.Run("tap touch");
		Assert.Equal(!lite, Host.Quitted);
	}

	[Theory]
	[InlineData(false, "open market://details?id=com.ralrizo.flycargo")]
	[InlineData(true, "open market://details?id=com.ralrizo.flycargolt")]
	public void RateOpensTheEditionsStorePage(bool lite, string url)
	{
		Play.Boot(lite);
		Play.Run("wait 1.2\ntap rate_app");
		// Application.OpenURL logs "open" followed by the address, so the last entry names each
		// edition's store page.
		Assert.Equal(url, Host.Log[^1]);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void CornerQuitsAfterAnAdInLite(bool lite, bool ad)
	{
		Play.Boot(lite);
		Play.Run("wait 1.2\ntap corner");
		// In lite the corner shows an ad before quitting; within a second both editions have quit.
		Assert.Equal(ad, Play.Logged("ad shown"));
		Assert.Equal(!ad, Host.Quitted);
		Play.Run("wait 1");
		Assert.True(Host.Quitted);
	}
}
