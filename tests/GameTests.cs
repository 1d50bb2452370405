/*
 * Checks the game by feeding the host's text commands through Host.Run and asserting on what was
 * printed, on PlayerPrefs and on engine statics. PlayerPrefs, the ad counters and Screen.width
 * carry over from test to test, so each test sets the keys it reads or compares counters before
 * and after. Every test's first command is a load, which also resets the scene, time scale and
 * quit flag.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so these run one at a time, in this one class.
public class GameTests
{
	// Runs the example's commands and returns what they printed, ending with the scene.
	static string Play(params string[] commands)
	{
		// A fresh writer each call means only this call's output is checked, including sound,
		// animation and Debug.Log lines.
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var command in commands)
			Host.Run(command);
		// Appends the scene dump, so asserts can match object lines, "drawn:" and the status line.
		return output + Host.Show();
	}

	[Fact]
	public void GalleryShowsLevelsAndPlaysTheOpenOne()
	{
		PlayerPrefs.SetInt("LevelUnlocked", 0);
		PlayerPrefs.SetInt("sound", 0);
		// A saved best time of 3 minutes 7 seconds is expected to show as "03:07".
		PlayerPrefs.SetInt("min1", 3);
		PlayerPrefs.SetInt("sec1", 7);
		// 126 frames, long enough for the gallery's buttons to appear, as the asserts show.
		var menu = Play("load MainMenu", "wait 2.1");
		Assert.Contains("bestTime \"Best Time : 03:07\"", menu);
		Assert.Contains("play [play]", menu);
		Assert.Contains("AdColony ad shown", menu);
		// With LevelUnlocked at 0, the second board shows the locked play texture.
		var second = Play("click Right");
		Assert.Contains("board [board2]", second);
		Assert.Contains("play [playLocked]", second);
		Assert.Contains("animation: Right moveUpDown", second);
		Assert.Contains("sound: click", second);
		Assert.Contains("locked [padlock]", second);
		// Clicking play on a locked board stays in MainMenu.
		Assert.Contains("scene MainMenu,", Play("click play"));
		Assert.DoesNotContain("board [", Play("click back"));
		// After "back" hides the board, a fresh wait is needed before play can be clicked again.
		Assert.Contains("scene Level1,", Play("wait 2.1", "click play"));
	}

	[Fact]
	public void CompletingALevelOpensTheNextAndNeverLocksOneAgain()
	{
		PlayerPrefs.SetInt("LevelUnlocked", 0);
		Play("load Level1", "wait 5", "activate LevelCompleted", "wait 1");
		Assert.Contains("play [play]", Play("load MainMenu", "wait 2.1", "click Right"));
		Assert.Contains("scene Level2,", Play("click play"));
		// Finishing Level1 after Level3 must leave LevelUnlocked at 3, so the saved value never
		// goes down.
		Play("load Level3", "activate LevelCompleted", "wait 1", "load Level1", "activate LevelCompleted", "wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocked"));
	}

	[Fact]
	public void GalleryArrowsStopAtTheEndsAndTouchAndEscapeWorkOnAndroid()
	{
		PlayerPrefs.SetInt("LevelUnlocked", 7);
		PlayerPrefs.SetInt("sound", 1);
		Assert.DoesNotContain("animation", Play("load MainMenu", "wait 2.1", "click Left"));
		// Seven steps right from the first board reach board8. With sound set to 1, no sound line
		// is printed.
		var last = Play("click Right", "click Right", "click Right", "click Right", "click Right", "click Right", "click Right");
		Assert.Contains("board [board8]", last);
		Assert.DoesNotContain("sound", last);
		// One more step right at the last board plays no animation.
		Assert.DoesNotContain("animation", Play("click Right"));
		Screen.width = 1280;
		Play("wait 0.1");
		Screen.width = 640;
		Assert.Equal(40, GameObject.Find("bestTime").GetComponent<GUIText>().fontSize);
		Assert.Contains("scene Level8,", Play("touch play"));
		Assert.DoesNotContain("board [", Play("load MainMenu", "wait 2.1", "touch back"));
		Play("key Escape");
		// Stays true until the next load clears it.
		Assert.True(Engine.quit);
		PlayerPrefs.SetInt("sound", 0);
	}

	[Theory]
	[InlineData(0, 1, 1, 1, 2, 0, 0, 0.5f, 1, 0.05f)]
	[InlineData(1, 3500, 140, 4000, 2000, 0.9f, 500, 0.5f, 1, 0.1f)]
	[InlineData(2, 5000, 150, 4000, 1000, 0.8f, 500, 0.5f, 1, 0.2f)]
	[InlineData(3, 5500, 165, 4000, 1000, 0.7f, 800, 0.6f, 0.6f, 0.1f)]
	[InlineData(4, 6500, 175, 1, 2, 0.7f, 800, 0.65f, 0.65f, 0.4f)]
	public void TheActiveBodyTunesTheCar(int body, float mass, float torque, float maxRpm, float minRpm, float suspension, float damper, float radius, float scale, float drag)
	{
		// Seeds values that no body row uses, so row 0, which activates no body and only runs a
		// filler "show", expects them unchanged along with the stub defaults: mass 1, drag 0.05,
		// radius 0.5, suspension 0.
		PlayerCar_Script.EngineTorque = 1;
		PlayerCar_Script.MaxEngineRPM = 1;
		PlayerCar_Script.MinEngineRPM = 2;
		Play("load Level1", body > 0 ? "activate Body" + body : "show", "wait 0.2");
		var car = GameObject.Find("Car").rigidbody;
		var wheel = GameObject.Find("Wheel4").GetComponent<WheelCollider>();
		Assert.Equal(new[] { mass, torque, maxRpm, minRpm, suspension, damper, radius, scale, drag },
			new[] { car.mass, PlayerCar_Script.EngineTorque, PlayerCar_Script.MaxEngineRPM, PlayerCar_Script.MinEngineRPM, wheel.suspensionDistance,
				wheel.suspensionSpring.damper, wheel.radius, GameObject.Find("WheelMesh4").transform.localScale.x, car.angularDrag });
	}

	[Fact]
	public void OnlyTheNamedTriggerCrashesAndANewSceneClearsGameOver()
	{
		var other = Play("load Level1", "wait 0.1", "trigger Barrel", "wait 2");
		Assert.Contains("game over False", other);
		Assert.DoesNotContain("\nExplosion", other);
		// The Explosion and the game-over flag come within 0.5 s, but the GameOver screen only
		// after the further 0.6 s.
		var crash = Play("trigger _collider", "wait 0.5");
		Assert.Contains("\nExplosion", crash);
		Assert.Contains("game over True", crash);
		Assert.DoesNotContain("\nGameOver", crash);
		Assert.Contains("GameOver \"Game Over\"", Play("wait 0.6"));
		Assert.Contains("game over False", Play("load Level2", "wait 0.1"));
	}

	[Fact]
	public void BarrelExplodesPushesTheCarAndGoesAfterTheGameOverScreen()
	{
		var hit = Play("load Level1", "wait 0.1", "collide Barrel", "wait 0.5");
		foreach (var seen in new[] { "sound: barrel", "Fire(Clone)", "Smoke(Clone)", "\nExplosion", "\nBarrel", "game over True" })
			Assert.Contains(seen, hit);
		Assert.DoesNotContain("\nGameOver", hit);
		// The explosion's push shows up as forward velocity.
		Assert.True(GameObject.Find("Car").rigidbody.velocity.z > 0);
		var after = Play("wait 0.3");
		Assert.Contains("\nGameOver", after);
		Assert.DoesNotContain("\nBarrel", after);
	}

	[Fact]
	public void GameOverScreenHidesTheHudShowsAnAdAndTakesATitle()
	{
		// The counter is static, so the test compares it with its value before the game over.
		var ads = ChartBoostManager.shown;
		Assert.DoesNotContain("\nHUD", Play("load Level1", "wait 0.1", "activate GameOver", "wait 0.1"));
		Assert.Equal(ads + 1, ChartBoostManager.shown);
		// Sent between frames. The empty Play only prints the scene.
		GameObject.Find("GameOver").SendMessage("SetTitle", "Fuel Out");
		Assert.Contains("GameOver \"Fuel Out\"", Play());
		Assert.Equal(32, GameObject.Find("GameOver").GetComponent<GUIText>().fontSize);
	}

	[Fact]
	public void FuelDrainsThroughTheColoursBlinksAndRunsOut()
	{
		// The fuel bar drains from green to yellow to red over game time, and then the LowFuel
		// sign appears.
		Assert.Contains("drawn: green", Play("load Level1", "wait 1"));
		var yellow = Play("wait 16");
		Assert.Contains("drawn: yellow", yellow);
		Assert.DoesNotContain("\nLowFuel", yellow);
		var red = Play("wait 15");
		Assert.Contains("drawn: red", red);
		Assert.Contains("\nLowFuel", red);
		var sign = GameObject.Find("LowFuel").guiTexture;
		var alpha = sign.color.a;
		Play("wait 1");
		Assert.True(sign.color.a < alpha);
		// A wait counts frames, so at time scale 0.5 it covers half as much game time.
		Assert.Contains("time scale 0.5,", Play("wait 3"));
		var empty = Play("wait 5");
		Assert.Contains("GameOver \"Fuel Out\"", empty);
		Assert.Contains("time scale 0,", empty);
		Assert.DoesNotContain("\nLowFuel", empty);
	}

	[Fact]
	public void RefuellingInSlowMotionRestoresTimeAndGameOverStopsTheDrain()
	{
		Play("load Level1", "wait 36");
		for (var i = 0; i < 50; i++)
			Host.Run("send HUD increaseHealth");
		Assert.Contains("time scale 1,", Play("wait 6"));
		Play("trigger _collider");
		var fuel = Healthbar.healthWidth;
		Play("wait 0.5");
		// After the crash, fuel no longer falls.
		Assert.Equal(fuel, Healthbar.healthWidth);
	}

	[Fact]
	public void LevelCompletedShowsAndSavesTheTimeThenPauses()
	{
		// A saved 0:00 is treated as no record here, so the run's 5 seconds becomes the best.
		PlayerPrefs.SetInt("min4", 0);
		PlayerPrefs.SetInt("sec4", 0);
		var ads = ChartBoostManager.shown;
		var done = Play("load Level4", "wait 5.5", "activate LevelCompleted", "wait 0.1");
		// 5.5 s of play is shown as "00:05".
		Assert.Contains("LevelCompleted \"Your Time             00:05\" \"Best Time              00:05\"", done);
		Assert.DoesNotContain("\nHUD", done);
		Assert.Contains("time scale 1,", done);
		Assert.Contains("time scale 0,", Play("wait 0.5"));
		Assert.Equal(ads + 1, ChartBoostManager.shown);
		Assert.Equal(5, PlayerPrefs.GetInt("sec4"));
	}

	[Theory]
	[InlineData(1, 0, "00:05")]
	[InlineData(0, 8, "00:05")]
	[InlineData(0, 3, "00:03")]
	public void OnlyABetterTimeReplacesTheSavedOne(int min, int sec, string best)
	{
		PlayerPrefs.SetInt("min5", min);
		PlayerPrefs.SetInt("sec5", sec);
		// A saved 1:00 or 0:08 is worse than the run's 5 s and is replaced, while a saved 0:03 is
		// kept.
		Assert.Contains("Best Time              " + best, Play("load Level5", "wait 5.5", "activate LevelCompleted", "wait 0.1"));
	}
}
