/*
 * Plays the survival mode through its level manager on the main camera. Each test starts a level
 * with a tap, then drives the enemies, weapons, drops and the player's health, either by calling
 * methods directly or by tapping at an object's screen position. Afterwards it checks the texts
 * shown, the health values and the private fields, which it reads by reflection.
 */
using UnityEngine;
using Xunit;

public class SurvivalTests {
	/// <summary>
	/// The manager is looked up on every access, because Driver.Start loads the scene anew and
	/// earlier components no longer apply.
	/// </summary>
	static LevelManager_S lm => Camera.main.GetComponent<LevelManager_S>();

	/// <summary>
	/// Goes from the welcome screen to level 1 with a tap at the centre, then waits until the
	/// manager reaches high noon, the point where the enemies can be shot.
	/// </summary>
	static void StartLevel() {
		Driver.Start("survival");
		Assert.True(Driver.Shows("Welcome to Survival!"));
		Driver.Wait(0.5f);
		Driver.Click(400, 240);
		Assert.True(Driver.Shows("Level: 1"));
		Setup.Until(() => lm.mMode == LevelManager_S.STATE_HIGHNOON);
	}

	// One enemy standing still with room for many hits; the others out of the way.
	static Enemy_S Target() {
		var e = lm.mEnemies[0];
		foreach (var o in lm.mEnemies) o.gameObject.active = o == e;
		// Health 1000 leaves room for many hits, and the other values are set to the ones that
		// keep this enemy still.
		e.HNTYPE = 2; e.firePhase = 0; e.currentTime = 0; e.waitTime = 100; e.health = 1000;
		return e;
	}

	/// <summary>
	/// Waits 1.1 s first, then taps the object's position. The y value is flipped because
	/// WorldToScreenPoint counts up from the bottom, while Driver takes y from the top.
	/// </summary>
	static void Tap(Component at, float hold = 0) {
		Driver.Wait(1.1f);
		Vector3 p = Camera.main.WorldToScreenPoint(at.transform.position);
		Driver.Hold(p.x, Screen.height - p.y, hold);
	}

	static GameObject Drop(string kind) {
		var d = Object.Instantiate(Resources.Load("drops/" + kind)) as GameObject;
		// Places the drop at the origin, slightly toward the camera, so that Tap can reach it.
		d.transform.position = new Vector3(0, 0, -0.5f);
		return d;
	}

	[Fact]
	public void ALevelStartsWithATapAndTheEnemiesWalkInAndFire() {
		StartLevel();
		Assert.Equal("gui/1", GameObject.Find("Level GUI2").renderer.material.mainTexture.name);
		foreach (var e in lm.mEnemies) Assert.InRange(Camera.main.WorldToScreenPoint(e.transform.position).x, 0, Screen.width);
		Setup.Until(() => !Driver.Shows("<3: 100"));
		Assert.True(Driver.Shows("ct: "));
		Assert.False(Driver.Shows("ct: 0\""));
	}

	[Fact]
	public void ShotsHurtByTheWeaponsDamageAndKillsCountUntilTheLevelIsComplete() {
		StartLevel();
		var e = lm.mEnemies[0];
		// This is the damage for each weapon index. For example, weapon 3 takes health from 100 to
		// 40.
		foreach (var (weapon, damage) in new[] { (0, 10), (1, 6), (2, 15), (3, 60), (4, 5) }) {
			e.health = 100;
			e.ApplyDamage(weapon);
			Assert.Equal(100 - damage, e.health);
		}
		e = Target();
		e.health = 5;
		Tap(e);
		Assert.False(e.isAlive);
		// The killed enemy is alive again 1.7 s later, and the kill is counted with 100 points.
		Driver.Wait(1.7f);
		Assert.True(e.isAlive);
		Assert.True(Driver.Shows("Kills: 1"));
		Assert.True(Driver.Shows("Score: 100"));
		foreach (var o in lm.mEnemies) o.gameObject.active = true;
		// Chips at every live enemy until the level completes, or stops after 100 rounds. The
		// first kill plus these kills must add up to 11, and level 2 then starts with 22 enemies.
		for (int i = 0; i < 100 && lm.mMode != LevelManager_S.STATE_COMPLETE; i++) {
			foreach (var o in lm.mEnemies) if (o.isAlive) o.ApplyDamage(3);
			Driver.Wait(0.5f);
		}
		Assert.Equal(11, (int)Setup.Get(lm, "kills"));
		Driver.Wait(1.1f);
		Assert.True(Driver.Shows("Your Time: "));
		Driver.Click(400, 240);
		Assert.True(Driver.Shows("Level: 2"));
		Assert.Equal(22, lm.enemies_left);
	}

	[Fact]
	public void ADeadEnemyComesBackOnlyWhileMoreThanFiveAreLeft() {
		StartLevel();
		var e = Target();
		// Setting the count to 7 puts it above five, so the first death brings the enemy back to
		// high noon, while the second death leaves it complete.
		lm.enemies_left = 7;
		e.ApplyDamage(3);
		Assert.True(e.isAlive);
		e.health = 1;
		e.ApplyDamage(3);
		Driver.Wait(1.7f);
		Assert.True(e.isAlive);
		Assert.Equal(Enemy_S.STATE_HIGHNOON, (int)Setup.Get(e, "mMode"));
		e.health = 1;
		e.ApplyDamage(3);
		Driver.Wait(1.7f);
		Assert.Equal(Enemy_S.STATE_COMPLETE, (int)Setup.Get(e, "mMode"));
	}

	[Fact]
	public void RifleShotgunAndDynamiteNeedAmmoAndHurtAsTheyShould() {
		StartLevel();
		var e = Target();
		// The three buttons at y 130 select the rifle, the shotgun and the dynamite, which use
		// ammo slots 0, 1 and 2. With an empty slot TouchDown fails, and with one round it
		// succeeds once.
		foreach (var (button, ammo) in new[] { (390, 0), (410, 1), (430, 2) }) {
			Driver.Click(button, 130);
			Assert.False(lm.TouchDown());
			lm.ammo[ammo] = 1;
			Assert.True(lm.TouchDown());
			Assert.False(lm.TouchDown()); // the shot spent the last of its ammo
		}
		e.health = 1000; // a tap on a weapon's button also fires the weapon held
		Tap(e);
		Assert.Equal(1000, e.health);

		Driver.Click(390, 130);
		lm.ammo[0] = 20;
		Tap(e, 0.5f);
		// Holding for 0.5 s fires the rifle at least twice, at 6 damage a shot, and every hit uses
		// one round. For example, health 988 means 2 hits and 18 rounds left.
		Assert.True(e.health <= 1000 - 2 * 6);
		Assert.Equal(20 - (1000 - e.health) / 6, lm.ammo[0]);

		Driver.Click(410, 130);
		lm.ammo[1] = 5;
		e.health = 1000;
		Tap(e);
		Assert.Equal(1000 - 15 - 15, e.health); // the shot, and the plane that it throws
		Driver.Wait(1.2f);
		Assert.False(lm.shotgunPlane.gameObject.active); // faded out

		Driver.Click(430, 130);
		lm.ammo[2] = 3;
		e.health = 1000;
		Tap(e);
		Assert.NotNull(GameObject.Find("grenade(Clone)"));
		// The dynamite deals 60 when it lands and another 60 about 1.6 s later.
		Assert.Equal(1000 - 60, e.health);
		Driver.Wait(1.6f);
		Assert.Equal(1000 - 60 - 60, e.health);
	}

	[Fact]
	public void DropsAddUpToTheirCapsArmorGoesFirstAndTheyBlinkAndGo() {
		StartLevel();
		Target().gameObject.active = false;
		// Health drops to 85. The first health drop brings it to 95 and the second caps it at 100;
		// the armor drop gives 10, and each ammo drop fills its slot to 20, 5 or 3.
		lm.ApplyDamage(15);
		foreach (var (kind, shows) in new[] { ("health", "<3: 95"), ("health", "<3: 100"), ("armor", "Armor: 10"), ("rifle", "\"20\""), ("shotgun", "\"5\""), ("dynamite", "\"3\"") }) {
			var d = Drop(kind);
			Tap(d.transform);
			Driver.Wait(0);
			Assert.True(Driver.Shows(shows), kind);
			Assert.DoesNotContain(d, Engine.objects);
		}
		// 15 damage takes all 10 armor first and the remaining 5 from health, leaving 95.
		lm.ApplyDamage(15);
		Driver.Wait(0);
		Assert.True(Driver.Shows("Armor: 0"));
		Assert.True(Driver.Shows("<3: 95"));

		var left = Drop("health");
		var r = left.GetComponent<MeshRenderer>();
		// A drop left alone starts blinking by about 8.5 s and is gone about 0.6 s after that.
		Driver.Wait(8.5f);
		bool off = false;
		for (int i = 0; i < 30; i++) { Driver.Wait(0); off |= !r.enabled; }
		Assert.True(off);
		Driver.Wait(0.6f);
		Assert.DoesNotContain(left, Engine.objects);
	}

	[Fact]
	public void DeathIsGameOverAndATapStartsANewGame() {
		StartLevel();
		var e = Target();
		e.health = 5;
		Tap(e);
		Driver.Wait(1.7f);
		Assert.True(Driver.Shows("Kills: 1"));
		// 100 damage with full health and no armor ends the game. The next tap returns to the
		// welcome screen, and the tap after that resets the level, kills, score and health.
		lm.ApplyDamage(100);
		Driver.Wait(0);
		Assert.True(Driver.Shows("GAME OVER"));
		Driver.Wait(0.3f);
		Driver.Click(400, 240);
		Assert.True(Driver.Shows("Welcome to Survival!"));
		Driver.Wait(0.3f);
		Driver.Click(400, 240);
		Driver.Wait(0);
		foreach (var shows in new[] { "Level: 1", "Kills: 0", "Score: 0", "<3: 100" }) Assert.True(Driver.Shows(shows), shows);
		Setup.Until(() => lm.mMode == LevelManager_S.STATE_HIGHNOON);
	}

	[Fact]
	public void PauseAndUnpauseByCallFreezeAndRestoreTheState() {
		StartLevel();
		Driver.Wait(0.5f);
		// The level timer read before the pause must be unchanged after unpausing, since the time
		// scale is 0 while paused.
		float time = (float)Setup.Get(lm, "currentTime");
		lm.pause();
		Assert.Equal(LevelManager_S.STATE_PAUSE, lm.mMode);
		Assert.Equal(0, Time.timeScale);
		lm.unpause();
		Assert.Equal(LevelManager_S.STATE_HIGHNOON, lm.mMode);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(time, (float)Setup.Get(lm, "currentTime"));
	}
}
