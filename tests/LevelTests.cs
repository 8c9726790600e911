/*
 * Drives whole levels through the Play and Host helpers: each test starts a level, runs a script
 * of timed inputs such as "wait", "hold", "tilt", "touch" and "tap", then checks what is shown,
 * where objects stand, which sounds played and what the host logged. The physics is the simple one
 * of the UnityEngine classes: forces, gravity and drag each fixed step, joints that keep an offset
 * and never break on their own, and triggers found by overlapping box bounds. Most tests use level
 * 1, with its one box and one slot.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	// Every slot counts as filled once the level's one slot is gone; the helicopter waits at the finish.
	static void Win()
	{
		// Removing box_in has the same effect as a delivery in
		// HookTakesTheBoxAndSetsItIntoItsSlot, so the win comes without flying the box there.
		Object.Destroy(Play.Find("box_in"));
		Play.Run("wait 0.1");
	}

	/// <summary>
	/// Counts which of star_glow_1 to star_glow_3 are shown, giving the 0 to 3 rating of a finished
	/// level.
	/// </summary>
	static int StarGlows()
	{
		int lit = 0;
		for (int s = 1; s <= 3; s++) if (Play.Shown("star_glow_" + s)) lit++;
		return lit;
	}

	[Fact]
	public void LevelStartPlacesControlsAtTheEdgesAndTheHelicopterAboveTheFinish()
	{
		Play.Level(1, control: "keys");
		// Host.Log[^1] is the newest entry, so the level must arrive as an additive load.
		Assert.Equal("load additive Level_1", Host.Log[^1]);
		// With keys chosen, the menu and renew buttons sit at ±50, and the up button and the
		// left/right buttons sit on opposite sides.
		Assert.Equal(-50, Play.CameraX("menu_s"), 3);
		Assert.Equal(50, Play.CameraX("renew_s"), 3);
		Assert.Equal(10, Play.CameraX("skip"), 3);
		Assert.Equal(-47.8, Play.CameraX("button_up"), 3);
		Assert.Equal(43.5, Play.CameraX("button_left"), 3);
		Assert.True(Play.Shown("button_up") && Play.Shown("button_right") && !Play.Shown("joy_left"));
		Assert.Equal(-0.15, Play.At("Helicopter").x, 3);
		Assert.Equal(1.35, Play.At("Helicopter").y, 3);
		Assert.False(Play.Find("heli").rigidbody.isKinematic || Play.Find("kruk").rigidbody.isKinematic);
		Play.Run("wait 3");
		// After three seconds the on-screen buttons have faded to alpha 0.1, but they are still
		// shown.
		Assert.Equal(0.1, Play.Alpha("button_up"), 3);
	}

	[Fact]
	public void KeysAndTiltFlyTheHelicopterWhichTurnsToFaceItsWayUnderASoftCeiling()
	{
		Play.Level(1);
		Play.Run("wait 1");
		// The idle rotor pitch is 0.8; climbing pushes it above 0.9.
		Assert.Equal(0.8, Play.Find("rotor_sound").audio.pitch, 2);
		float y = Play.At("heli").y;
		Play.Run("hold UpArrow\nwait 0.5\nrelease UpArrow\nwait 0.5");
		Assert.True(Play.At("heli").y > y + 1);
		Assert.True(Play.Find("rotor_sound").audio.pitch > 0.9f);
		// A negative second tilt value moves the helicopter toward +x with rotatepoint at 0
		// degrees; the opposite tilt turns it to about 180 degrees and shows the side view.
		Play.Run("tilt 0 -0.3\nwait 2");
		Assert.True(Play.At("heli").x > 3);
		Assert.Equal(0, Play.Find("rotatepoint").transform.localEulerAngles.y, 2);
		Play.Run("tilt 0 0.3\nwait 4");
		Assert.Equal(179.9, Play.Find("rotatepoint").transform.localEulerAngles.y, 2);
		Assert.True(Play.Shown("heli_side"));
		// Holding UpArrow for five seconds with no tilt ends between heights 7 and 10, so the
		// climb must be checked by a ceiling.
		Play.Run("tilt 0 0\nhold UpArrow\nwait 5");
		Assert.InRange(Play.At("heli").y, 7, 10);
	}

	[Fact]
	public void TouchesPressTheOnScreenButtonsInKeys()
	{
		Play.Level(1, control: "keys");
		float y = Play.At("heli").y;
		// A finger held on button_up for half a second must lift the helicopter just as UpArrow
		// does.
		Play.Run("touch button_up\nwait 0.5\nuntouch\nwait 0.5");
		Assert.True(Play.At("heli").y > y + 1);
	}

	/// <summary>
	/// Worked cases: the joystick rests at scale 13; a 25-pixel drag on each axis gives 13.5, and
	/// drags of 100 either way end on the clamps 14 and 12.
	/// </summary>
	[Theory]
	[InlineData(25, 25, 13.5, 13.5)]
	[InlineData(100, 100, 14, 14)]
	[InlineData(-100, -100, 12, 12)]
	public void JoystickFollowsTheDragWithinItsClampsAndRestsOnRelease(int dx, int dy, float x, float y)
	{
		Play.Level(1, control: "joy");
		Play.Run("touch joy_left\nwait 0.1");
		// ScreenPoint gives the joystick's position in screen pixels, so the drag can be written
		// as an offset from it.
		Vector3 p = Host.ScreenPoint(Play.Find("joy_left"));
		Play.Run("touch " + (p.x + dx) + " " + (p.y + dy) + "\nwait 0.1");
		Vector3 scale = Play.Find("joy_left").transform.localScale;
		Assert.Equal(x, scale.x, 3);
		Assert.Equal(y, scale.y, 3);
		Assert.Equal(0.5f, Play.Alpha("joy_left"));
		// On release it goes back to 13 and fades from alpha 0.5 to 0 within 1.1 seconds.
		Play.Run("untouch\nwait 1.1");
		Assert.Equal(13, Play.Find("joy_left").transform.localScale.x);
		Assert.Equal(0f, Play.Alpha("joy_left"));
	}

	[Fact]
	public void HookTakesTheBoxAndSetsItIntoItsSlot()
	{
		Play.Level(1);
		// After the shared ToBox script the box hangs by a HingeJoint, and the hook shows kruk3_b
		// in place of kruk.
		Play.Run(Play.ToBox);
		Assert.NotNull(Play.Find("box").hingeJoint);
		Assert.False(Play.Shown("kruk"));
		Assert.True(Play.Shown("kruk3_b"));
		// ToSlot sets the box down at x 16, where a FixedJoint holds it and box_in is removed.
		Play.Run(Play.ToSlot);
		Assert.Null(Play.Find("box_in"));
		Assert.Equal(16, Play.At("box").x, 3);
		Assert.NotNull(Play.Find("box").GetComponent(typeof(FixedJoint)));
		Assert.True(Play.Shown("box_g") && Play.Shown("glow3") && !Play.Shown("glow2"));
		Assert.True(Play.Shown("arrow_back") && Play.Shown("kruk") && !Play.Shown("kruk3_b"));
	}

	[Fact]
	public void HookIsFreedWhenTheBoxJointIsGone()
	{
		Play.Level(1);
		Play.Run(Play.ToBox);
		// No joint breaks by itself, so destroying the hinge is how the box gets lost; the loop
		// then waits up to 60 frames of 0.02 seconds for the electro sound.
		Object.Destroy(Play.Find("box").hingeJoint);
		for (int frame = 0; frame < 60 && Play.Plays("electro_sound") == 0; frame++) Play.Run("wait 0.02");
		Assert.Equal(1, Play.Plays("electro_sound"));
		Assert.True(Play.Shown("kruk"));
		Assert.Equal(0, ((helicopter)Play.Find("heli").GetComponent(typeof(helicopter))).tros.maxDistance);
	}

	[Theory]
	[InlineData("height")]
	[InlineData("tilt")]
	[InlineData("nearer slot")]
	public void BoxThatDoesNotFitItsSlotStaysOnTheHook(string misfit)
	{
		Play.Level(1);
		Play.Run(Play.ToBox);
		// Three ways to miss the slot: a slot mesh 2 high, a box turned 35 degrees about z, or a
		// second Box_in slot at (16, -1.5, 0). Each must leave box_in in place and the box on its
		// hinge.
		if (misfit == "height")
			((MeshFilter)Play.Find("box_in").GetComponent(typeof(MeshFilter))).mesh.bounds = new Bounds(Vector3.zero, new Vector3(1, 2, 1));
		if (misfit == "tilt")
			Play.Find("box").transform.rotation = Quaternion.Euler(0, 0, 35);
		if (misfit == "nearer slot")
		{
			GameObject other = new GameObject("other_slot");
			other.tag = "Box_in";
			other.transform.position = new Vector3(16, -1.5f, 0);
		}
		Play.Run(Play.ToSlot);
		Assert.NotNull(Play.Find("box_in"));
		Assert.NotNull(Play.Find("box").hingeJoint);
	}

	[Fact]
	public void StarNearTheHelicopterIsCollected()
	{
		Play.Level(1);
		// Placed at (4, 2), the helicopter must collect the level's star within a second, playing
		// its sound exactly once.
		Play.Put("heli", 4, 2);
		Play.Run("wait 1");
		Assert.False(Play.Shown("star"));
		Assert.Equal(1, Play.Plays("star_sound"));
	}

	[Theory]
	[InlineData(0, 2, 0)]
	[InlineData(1, 3, 1)]
	[InlineData(1, 2, 2)]
	[InlineData(2, 2, 3)]
	[InlineData(0, 0, 3)]
	public void WinRatesTheStarsCollectedAndSavesTheScore(int collected, int stars, int glows)
	{
		// Worked cases: 1 of 3 collected scores 0.33 and lights one glow, 1 of 2 scores 0.5 and
		// lights two, 2 of 2 lights three, none of 2 lights none, and a level with no stars scores
		// 1 and lights three.
		Play.Level(1);
		// Only the stars made here count. They start at x 40, out of the helicopter's way, and
		// those with a disabled renderer count as collected.
		Object.Destroy(Play.Find("star"));
		for (int i = 0; i < stars; i++)
		{
			GameObject star = new GameObject("far_star");
			star.tag = "Bonus";
			star.transform.position = new Vector3(40 + i, 0, 0);
			((Renderer)star.AddComponent(typeof(Renderer))).enabled = i >= collected;
		}
		Win();
		Assert.Equal(glows, StarGlows());
		Assert.Equal(stars == 0 ? 1f : (float)collected / stars, PlayerPrefs.GetFloat("level_score_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("played_levels"));
		Assert.True(Play.Shown("complete") && Play.Shown("next") && !Play.Shown("skip"));
	}

	[Fact]
	public void RotorContactWithTheWallCrashesTheHelicopter()
	{
		Play.Level(1);
		// At (23, 3) the rotor meets the wall, and within 0.2 seconds damage builds to about 10,
		// with sparks and their sound.
		Play.Put("heli", 23, 3);
		Play.Run("wait 0.2");
		Assert.InRange(Play.Store.damage, 8, 12);
		Assert.True(Play.Shown("iskry"));
		Assert.True(Play.Plays("spark_sound") > 0);
		// Moving clear for 0.04 seconds resets damage to 0 and hides the sparks, so only unbroken
		// contact adds damage.
		Play.Put("heli", 20, 3);
		Play.Run("wait 0.04");
		Assert.Equal(0, Play.Store.damage);
		Assert.False(Play.Shown("iskry"));
		Play.Put("heli", 23, 3);
		// Contact for 0.7 seconds sets damage to 1000 and shows the explosion and the wreck; renew
		// and a faded next appear only three seconds later.
		Play.Run("wait 0.7");
		Assert.Equal(1000, Play.Store.damage);
		Assert.True(Play.Shown("explosion") && Play.Shown("heli_destroy_1"));
		Assert.False(Play.Shown("renew"));
		Play.Run("wait 3");
		Assert.True(Play.Shown("renew") && Play.Shown("next") && Play.Shown("skip") && !Play.Shown("complete"));
		Assert.Equal(0.2f, Play.Alpha("next"));
	}

	[Fact]
	public void ListedPartsNeverDamageTheRotor()
	{
		Play.Level(1);
		// The part has no Rigidbody and is not a trigger, so the test expects zero damage from its
		// name alone.
		GameObject part = new GameObject("tros_col");
		part.AddComponent(typeof(Collider));
		part.transform.position = Play.At("rotor");
		Play.Run("wait 0.2");
		Assert.Equal(0, Play.Store.damage);
	}

	[Fact]
	public void TiltPastHalfExplodesOnceAndTheFadedNextIgnoresTaps()
	{
		Play.Level(1);
		// A 70-degree roll about z is enough on its own, with no contact, and the crash sound must
		// still play only once.
		Play.Find("heli").transform.rotation = Quaternion.Euler(0, 0, 70);
		Play.Run("wait 1");
		Assert.Equal(1000, Play.Store.damage);
		Assert.Equal(1, Play.Plays("crash_sound"));
		// The tap lands while next is faded, so state stays 1 and the overlay stays at 0.7.
		Play.Run("wait 2.6\ntap next\nwait 1");
		Assert.Equal(1, Play.Store.state);
		Assert.Equal(0.7, Play.Alpha("overlay"), 3);
	}

	[Fact]
	public void MenuButtonPausesAndNextResumes()
	{
		Play.Level(1);
		Play.Run("tap menu_s\nwait 0.1");
		Assert.True(Play.Shown("renew") && Play.Shown("tomenu") && Play.Shown("next") && Play.Shown("skip"));
		Play.Run("wait 1");
		Assert.Equal(0f, Time.timeScale);
		Play.Run("tap next\nwait 0.1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData(3, 2, false)]
	[InlineData(29, 30, false)]
	public void SkipIsOfferedOnlyOnTheNewestLevelBeforeTheLast(int played, int level, bool offered)
	{
		// Both cases refuse: with 3 played, level 2 is not the newest open level, and level 30 is
		// the last.
		Play.Level(level, played: played);
		Play.Run("tap menu_s\nwait 0.1");
		Assert.Equal(offered, Play.Shown("skip"));
	}

	[Fact]
	public void RenewAndRenewButtonRestartTheLevel()
	{
		Play.Level(1);
		// One load at the start, one from renew_s and one from renew in the pause menu make three.
		Play.Run("tap renew_s\nwait 0.7\nwait 1\ntap menu_s\nwait 1.1\ntap renew\nwait 0.7");
		Assert.Equal(3, Host.Log.FindAll(l => l == "load additive Level_1").Count);
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 2)]
	public void ToMenuGoesBackAfterAnAdInLite(bool lite, int ads)
	{
		Play.Level(1, lite);
		Play.Run("tap menu_s\nwait 1.1\ntap tomenu\nwait 0.7");
		Assert.Equal("Menu", Host.Scene);
		Assert.Equal(ads, Host.Log.FindAll(l => l == "ad shown").Count);
	}

	[Theory]
	[InlineData(1, false, "load additive Level_2", null)]
	[InlineData(30, false, "load Menu", null)]
	[InlineData(9, false, "load Menu", null)]
	[InlineData(9, true, "load Menu", "purchase com.ralrizo.flycargo_levels")]
	public void NextAfterAWinLoadsTheFollowingLevelOrTheMenu(int level, bool lite, string load, string purchase)
	{
		Play.Level(level, lite);
		Win();
		Play.Run("tap next\nwait 0.7");
		Assert.Equal(load, Host.Log[^1]);
		Assert.True(purchase == null || Play.Logged(purchase));
	}

	[Fact]
	public void CameraFollowsSidewaysSmoothlyWithinTheMarkers()
	{
		Play.Level(1);
		// At x 8 the camera is between 0.1 and 7 after 0.1 seconds and at 8 after three; at x 40
		// it stops at the limit 10, and y stays 0.
		Play.Put("heli", 8, 3);
		Play.Run("wait 0.1");
		Assert.InRange(Play.At("Main Camera").x, 0.1, 7);
		Play.Run("wait 3");
		Assert.Equal(8, Play.At("Main Camera").x, 1);
		Play.Put("heli", 40, 3);
		Play.Run("wait 3");
		Assert.Equal(10, Play.At("Main Camera").x, 1);
		Assert.Equal(0, Play.At("Main Camera").y);
	}

	[Fact]
	public void LayerMovesByTheTargetsXTimesItsFactor()
	{
		Play.Level(1);
		Play.Put("heli", 10, 3);
		Play.Run("wait 0.02");
		// Worked: the helicopter at x 10 puts the background at x 5, a factor of 0.5.
		Assert.Equal(5, Play.At("background").x, 2);
	}

	[Fact]
	public void HiddenItemAppearsWhenItsDelayedAnimationStarts()
	{
		Play.Boot();
		Play.Run(Play.ToLevels + "\ntap but_lev_1\nwait 2.5");
		Assert.False(Play.Shown("hint"));
		Play.Run("wait 0.3");
		Assert.True(Play.Shown("hint"));
	}

	[Fact]
	public void ArrowFadesOnTheBoxAndTheBackArrowOnAnyContact()
	{
		Play.Level(1);
		Play.Run(Play.ToBox + "\nhold RightArrow");
		Animation sign = Play.Find("arrow").animation;
		bool faded = false;
		// isPlaying is ORed in after every frame, so a fade at any point in the 115 frames counts.
		for (int frame = 0; frame < 115; frame++, faded |= sign.isPlaying) Play.Run("wait 0.02");
		Assert.True(faded);
		// The box is in its slot, the back arrow shows; the helicopter touches each arrow.
		Play.Run("release RightArrow\nwait 2");
		foreach (string arrow in new[] { "arrow", "arrow_back" })
		{
			// Only arrow_back should animate when the helicopter touches it; arrow reacts only to
			// the box.
			Play.Put("heli", Play.At(arrow).x, Play.At(arrow).y);
			Play.Run("wait 0.02");
			Assert.Equal(arrow == "arrow_back", Play.Find(arrow).animation.isPlaying);
		}
	}
}
