/*
 * Plays duels through Driver and checks LevelManager's modes, score, level, lives and pause, along
 * with the GUI calls and sounds of the last frame. Ready starts at the splash scene, sets
 * GameManager's ADS_ON and then clicks twice to enter the duel. Kill, Lose and Next wait for a
 * mode or for a set time and then click once, and the tests chain them to reach the state they
 * check. Fields that are not public are read through Setup.Get.
 */
using UnityEngine;
using Xunit;

public class DuelTests {
	/// <summary>
	/// This is looked up again on each use, so it follows the main camera of whichever scene is
	/// loaded.
	/// </summary>
	static LevelManager lm => Camera.main.GetComponent<LevelManager>();

	static LevelManager Ready(bool ads = true) {
		Driver.Start("splash");
		GameObject.FindWithTag("GameManager").GetComponent<GameManager>().ADS_ON = ads;
		// Each click lasts one frame: Hold with 0 s calls Wait(0), and Wait rounds up to at least
		// one step.
		Driver.Click(400, 96);
		Driver.Wait(0.5f);
		Driver.Click(400, 240);
		return lm;
	}

	static void Kill() {
		Setup.Until(() => lm.mMode == LevelManager.STATE_LISTEN);
		Driver.Click(400, 240);
		Setup.Until(() => lm.mMode == LevelManager.STATE_KILL);
	}

	static void Lose() {
		Setup.Until(() => lm.mMode == LevelManager.STATE_LOSE || lm.mMode == LevelManager.STATE_DIE);
		// 1.1 s is 33 frames at 1/30 s, because 1.1 × 30 rounds to 33.
		Driver.Wait(1.1f);
		Driver.Click(400, 240);
	}

	static void Next() {
		// 2.1 s is 63 frames.
		Driver.Wait(2.1f);
		Driver.Click(400, 240);
	}

	[Fact]
	public void ATapOnTheEnemyAfterFireKillsHimAndScores() {
		Ready();
		Assert.Equal(1, AudioListener.volume);
		Setup.Until(() => lm.mMode == LevelManager.STATE_HIGHNOON);
		Assert.Contains("SoundManager.sounds[1]", Engine.sounds);
		Setup.Until(() => lm.mMode == LevelManager.STATE_LISTEN);
		Assert.True(Driver.Shows("LevelManager.textures[1]"));
		Assert.Contains("SoundManager.sounds[4]", Engine.sounds);
		Driver.Click(400, 240);
		Driver.Wait(3);
		Assert.Equal(LevelManager.STATE_KILL, lm.mMode);
		Assert.True(lm.myScore > 100);
		Assert.True(Setup.Find<Transform>("hat").gameObject.active);
		Driver.Click(400, 240);
		Assert.Equal(2, lm.level);
		Assert.Equal(LevelManager.STATE_SHOWLVL, lm.mMode);
	}

	[Fact]
	public void AKillScoresLevelAndStreakTimesTheCentisecondsLeftAndALossResetsTheStreak() {
		Ready(false);
		Kill();
		Next();
		Setup.Until(() => lm.myScore == (int)Setup.Get(lm, "currentScore"));
		int before = lm.myScore;
		Kill();
		float fire = lm.fireTimeTotal, at = (float)Setup.Get(lm, "KILLTM");
		// For example, with fireTimeTotal 1.5 and KILLTM 0.73 the expected gain is 200 + (150 −
		// 73) × 2 = 354, with both times floored to centiseconds.
		Assert.Equal(before + 200 + ((int)Mathf.Floor(fire * 100) - (int)Mathf.Floor(at * 100)) * 2, (int)Setup.Get(lm, "currentScore"));
		Next();
		Lose();
		// The loss sets the streak back to 1 but keeps the level at 3.
		Assert.Equal(1, (int)Setup.Get(lm, "levelStreak"));
		Assert.Equal(3, lm.level);
	}

	[Fact]
	public void ATapInTheStareDownIsAFaultAndTheThirdCostsALife() {
		Ready();
		for (int fault = 1; fault <= 2; fault++) {
			Setup.Until(() => lm.mMode == LevelManager.STATE_HIGHNOON);
			Driver.Click(400, 240);
			Assert.Equal(LevelManager.STATE_FAULT_PAUSE, lm.mMode);
			Assert.Contains("SoundManager.sounds[3]", Engine.sounds);
			// This holds only when textures[0] is drawn once for each fault so far, that is once
			// after the first and twice after the second.
			Assert.Equal(fault + 1, Engine.gui.FindAll(g => g.text == "LevelManager.textures[0]").Count + 1);
			// A click at once stays in the pause, and a click only goes on to the next round after
			// the 0.6 s wait (18 frames).
			Driver.Click(400, 240);
			Assert.Equal(LevelManager.STATE_FAULT_PAUSE, lm.mMode);
			Driver.Wait(0.6f);
			Driver.Click(400, 240);
			Assert.Equal(LevelManager.STATE_NEXTROUND, lm.mMode);
		}
		Setup.Until(() => lm.mMode == LevelManager.STATE_HIGHNOON);
		Driver.Click(400, 240);
		// The third fault goes straight to STATE_LOSE without a fault pause.
		Assert.Equal(LevelManager.STATE_LOSE, lm.mMode);
		Assert.True(Driver.Shows("LevelManager.levelTexts[2]"));
	}

	[Fact]
	public void TooSlowLosesALifeAndTheLastEndsTheGame() {
		Ready();
		// Two of the three lives are lost here, and each loss comes back to level 1. The third
		// loss is the game over checked below.
		for (int life = 2; life >= 1; life--) {
			Lose();
			Assert.Equal(LevelManager.STATE_SHOWLVL, lm.mMode);
			Assert.Equal(1, lm.level);
		}
		Setup.Until(() => lm.mMode == LevelManager.STATE_DIE);
		Assert.True(Driver.Shows("LevelManager.levelTexts[0]"));
		Driver.Wait(1.1f);
		Assert.True(Driver.Shows("LevelManager.textures[18]"));
		Assert.False(Driver.Shows("LevelManager.textures[19]"));
		// With no kill scored, textures[19] is not drawn and a click at this point leaves the mode
		// at STATE_DIE. In the upload test the same click opens the upload.
		Driver.Click(600, 300);
		Assert.Equal(LevelManager.STATE_DIE, lm.mMode);
		Driver.Click(200, 300);
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverUploadTakesANameOfAtMostTwentyAndOpensTheHighScores() {
		Ready();
		Kill();
		Next();
		for (int life = 3; life > 1; life--) Lose();
		Setup.Until(() => lm.mMode == LevelManager.STATE_DIE);
		Driver.Wait(1.1f);
		Driver.Click(600, 300);
		Assert.Equal(LevelManager.STATE_UPLOAD, lm.mMode);
		// The text is 25 characters long, and nm keeps only the first 20.
		Driver.Type("Calamity Jane of the West");
		Assert.Equal("Calamity Jane of the", lm.nm);
		int score = lm.myScore;
		Driver.Click(600, 300);
		var gm = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		// The level is 2 because one kill was made before the lives ran out.
		Assert.Equal((score, 2, "Calamity Jane of the"), (gm.GetScore(), gm.GetLevel(), gm.GetName()));
		Assert.Equal("hs", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeAfterTheFirstSecondPausesTimeAndSoundAndItsMenuWorks() {
		Ready();
		// Escape in the first second is ignored, and after Wait(1) the Menu key pauses.
		Driver.Key("Escape");
		Assert.False(lm.isPaused);
		Driver.Wait(1);
		Driver.Key("Menu");
		Assert.True(lm.isPaused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		// This click turns the sound off, which shows as a volume of 0 and lasts past the menu, as
		// soundOn shows at the end.
		Driver.Click(740, 60);
		Assert.Equal(0, AudioListener.volume);
		Driver.Click(400, 200);
		Assert.False(lm.isPaused);
		Assert.Equal(1, Time.timeScale);
		Driver.Wait(1.1f);
		Driver.Key("Escape");
		Driver.Click(400, 320);
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.False(GameObject.FindWithTag("GameManager").GetComponent<GameManager>().soundOn);
	}

	[Fact]
	public void PauseAndUnpauseByCallFreezeAndRestoreTheState() {
		Ready();
		Setup.Until(() => lm.mMode == LevelManager.STATE_NEXTROUND);
		lm.pause();
		Assert.Equal(LevelManager.STATE_PAUSE, lm.mMode);
		Assert.Equal(0, Time.timeScale);
		lm.unpause();
		Assert.Equal(LevelManager.STATE_NEXTROUND, lm.mMode);
		Assert.Equal(1, Time.timeScale);
		Setup.Until(() => lm.mMode == LevelManager.STATE_HIGHNOON);
		Driver.Wait(0.2f);
		// The stare-down time read here must come back unchanged after a pause and unpause.
		float stareDown = (float)Setup.Get(lm, "currentTime");
		lm.pause();
		lm.unpause();
		Assert.Equal(stareDown, (float)Setup.Get(lm, "currentTime"));
	}

	[Fact]
	public void EveryThirdLevelWithAdsShowsTheFullVersionMessageAndXGoesOn() {
		Ready();
		Kill();
		Next();
		Assert.Equal(LevelManager.STATE_SHOWLVL, lm.mMode);
		Kill();
		Next();
		Assert.Equal(LevelManager.STATE_AD, lm.mMode);
		Assert.True(Driver.Shows("full version"));
		// The X is ignored until 3 s have passed (93 frames at 3.1 s).
		Driver.Click(630, 180);
		Assert.Equal(LevelManager.STATE_AD, lm.mMode);
		Driver.Wait(3.1f);
		Driver.Click(630, 180);
		Assert.Equal(LevelManager.STATE_SHOWLVL, lm.mMode);
	}

	[Fact]
	public void NoAdBreakWithoutAds() {
		Ready(false);
		// The level is set to 2 so that the next kill reaches level 3, which with ads on is an ad
		// break.
		lm.level = 2;
		Kill();
		Next();
		Assert.Equal(3, lm.level);
		Assert.Equal(LevelManager.STATE_SHOWLVL, lm.mMode);
	}
}
