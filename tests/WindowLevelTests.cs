/*
 * Starts from the menu so the persistent GameManager carries the player name and the sound setting
 * into the "new" level. It checks that the level manager takes both, keeps its ads on, and swaps
 * the background texture.
 */
using UnityEngine;
using Xunit;

public class WindowLevelTests {
	[Fact]
	public void TheWindowLevelRunsWithTheGameManagersSettingsAndSwapsItsBackground() {
		PlayerPrefs.SetString("Player Name", "Belle");
		Driver.Start("splash");
		GameObject.FindWithTag("GameManager").GetComponent<GameManager>().setSound(false);
		Application.LoadLevel("new");
		Driver.Wait(2);
		var lm = Camera.main.GetComponent<LevelManagerNEW>();
		Assert.Equal("Belle", lm.nm);
		Assert.False(lm.soundOn);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(lm.ADS_ON);
		var bg = GameObject.FindWithTag("BG").renderer.material;
		// Each call switches the background, here from texture 16 back to 15.
		lm.SwapBG();
		Assert.Equal("LevelManagerNEW.textures[16]", bg.mainTexture.name);
		lm.SwapBG();
		Assert.Equal("LevelManagerNEW.textures[15]", bg.mainTexture.name);
	}
}
