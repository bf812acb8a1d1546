/*
 * Drives the menu scenes through Driver by clicking screen coordinates, then checks the loaded
 * level, the text shown and the engine state. It also covers the persistent GameManager, the intro
 * fog, the how-to-play pages, the spawned birds and tumbleweeds, and the Poisson point sampler
 * used on its own.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void DLightStaysAcrossLoadsAndAPlainObjectDoesNot() {
		Driver.Start("splash");
		new GameObject("plain");
		Application.LoadLevel("credits");
		Driver.Wait(0);
		Assert.NotNull(GameObject.Find("DLight"));
		Assert.Null(GameObject.Find("plain"));
	}

	[Fact]
	public void IntroThinsThenThickensTheFogAndReachesTheMenu() {
		Driver.Start("realsplash");
		float start = RenderSettings.fogDensity;
		Driver.Wait(2.9f);
		float thin = RenderSettings.fogDensity;
		Assert.True(thin < start);
		Driver.Wait(1.5f);
		Assert.True(RenderSettings.fogDensity > thin);
		Assert.Equal("realsplash", Application.loadedLevelName);
		Driver.Wait(1.7f);
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void EachMenuButtonLoadsItsSceneAndSoundOffReachesTheDuel() {
		// The menu buttons sit in one column at x 400, 72 pixels apart, from y 96 down to 312.
		foreach (var (y, scene) in new[] { (96, "main"), (168, "htp"), (240, "hs"), (312, "credits") }) {
			Driver.Start("splash");
			Driver.Click(400, y);
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Driver.Start("splash");
		// The button one row below credits, at y 384, toggles the sound, so its label reads
		// "Sound: Off" on the next frame.
		Driver.Click(400, 384);
		Driver.Wait(0);
		Assert.True(Driver.Shows("Sound: Off"));
		// With sound turned off, the first button still starts the duel, and the listener volume
		// stays at 0.
		Driver.Click(400, 96);
		Driver.Wait(0.1f);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void OneGameManagerKeepsTheNameAndShowsTheBanner() {
		PlayerPrefs.SetString("Player Name", "Wyatt");
		// Hiding the ads and clearing the size first means the banner assertions below can only
		// pass if loading the menu shows the banner again.
		AdMobUnityPlugin.HideAds();
		AdMobUnityPlugin.size = null;
		Driver.Start("splash");
		Driver.Click(400, 96);
		Driver.Wait(0.5f);
		var gm = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		gm.SetInfo(500, 2, "Wyatt");
		Application.LoadLevel("splash");
		Driver.Wait(0.5f);
		Assert.Single(GameObject.FindGameObjectsWithTag("GameManager"));
		Assert.Equal("Wyatt", gm.GetName());
		// After the reload there is still only one GameManager, and it keeps the name, but its
		// score reads -1 even though SetInfo gave it 500.
		Assert.Equal(-1, gm.GetScore());
		Assert.True(AdMobUnityPlugin.shown);
		Assert.Equal("SMART_BANNER middle bottom", $"{AdMobUnityPlugin.size} {AdMobUnityPlugin.x} {AdMobUnityPlugin.y}");
	}

	[Fact]
	public void HowToPlayWalksTenPagesAndBackLeavesFromTheFirst() {
		Driver.Start("htp");
		// Nine clicks on the right-hand arrow move from page 1 to page 10, and a tenth click
		// leaves for the menu.
		for (int page = 1; page < 10; page++) Driver.Click(700, 400);
		Assert.True(Driver.Shows("Time to Win!"));
		Driver.Click(700, 400);
		Assert.Equal("splash", Application.loadedLevelName);
		Driver.Start("htp");
		Driver.Click(100, 400);
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsBackReturnsToTheMenu() {
		Driver.Start("credits");
		Assert.True(Driver.Shows("Credits.cr1"));
		Driver.Click(100, 390);
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void BirdsAndTumbleweedsComeMoveAndGoAfterTwentySeconds() {
		// A fixed seed makes the spawn timing repeatable. The loop gives up after 3000 zero waits,
		// so a missing spawn fails with a null reference below.
		UnityEngine.Random.InitState(3);
		Driver.Start("main");
		GameObject bird = null, tweed = null;
		for (int i = 0; i < 3000 && (bird == null || tweed == null); i++) {
			Driver.Wait(0);
			bird ??= GameObject.Find("Bird(Clone)");
			tweed ??= GameObject.Find("tweed(Clone)");
		}
		Vector3 from = bird.transform.position;
		Driver.Wait(1);
		Assert.NotEqual(from.x, bird.transform.position.x);
		Driver.Wait(20);
		Assert.DoesNotContain(bird, Engine.objects);
		Assert.DoesNotContain(tweed, Engine.objects);
	}

	[Fact]
	public void TestUISwapTurnsTheGuiAndItsTurnedButtonTurnsItBack() {
		Driver.Start("testui");
		var ui = Setup.Find<TestUI>("TestUI");
		Driver.Click(400, 300);
		Assert.Equal(90, ui.angle);
		// Once the GUI is turned, the second click at the same spot no longer hits the swap
		// button, because that button is now drawn at (340, 240).
		Driver.Click(400, 300);
		Assert.Equal(90, ui.angle);
		Driver.Click(340, 240);
		Assert.Equal(0, ui.angle);
	}

	[Fact]
	public void PoissonPointsLieInItsAreaAndResetForgetsThem() {
		// With these arguments, every point is a box 1 wide (pt[2] - pt[0]) and 2 tall (pt[1] -
		// pt[3]), with its left edge between 2.5 and 9.5 and its bottom between 2 and 4.
		var p = new Poisson(2, 10, 1, 5);
		for (int i = 0; i < 50; i++) {
			float[] pt = p.GetPt(0.01f);
			Assert.InRange(pt[0], 2.5f, 9.5f); // at least half a picture inside the area
			Assert.InRange(pt[3], 2, 4);
			Assert.Equal(1f, pt[2] - pt[0], 3);
			Assert.Equal(2f, pt[1] - pt[3], 3);
		}
		// The private list is read by reflection to show that each GetPt call stores one point and
		// that Reset empties the same list in place.
		var pts = (List<float[]>)typeof(Poisson).GetField("pts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p);
		Assert.Equal(50, pts.Count);
		p.Reset();
		Assert.Empty(pts);
	}
}
