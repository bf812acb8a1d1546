// The engine's part: each scene as the Unity editor would hold it, and the assets that
// Resources.Load finds. Missing art is a blank placeholder named after its place.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the example's world in code: each scene is a builder that runs when the engine loads that
/// name, and the prefabs and textures are made once, at registration.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Engine.Reset runs ahead of every AddScene. The prefabs below are built as ordinary objects
	/// and then leave the scene through Resources.Add, which keeps them only as assets for
	/// Resources.Load.
	/// </summary>
	public static void Register() {
		Engine.Reset();
		// The scene builder switches fog on itself, so while it stays on Driver.Screen prints
		// "fog: 0.150".
		Engine.AddScene("realsplash", () => {
			RenderSettings.fog = true;
			RenderSettings.fogDensity = 0.15f;
			Obj("RealSplash").AddComponent<RealSplash>();
		});
		Engine.AddScene("splash", () => {
			// The splash scene makes the GameManager itself, tagged so that Splash.Start and
			// NeedGameManager can find it.
			Obj("GameManager", "GameManager").AddComponent<GameManager>();
			Obj("DLight").AddComponent<DLight>();
			Obj("Splash").AddComponent<Splash>();
		});
		Engine.AddScene("main", () => Duel(false));
		Engine.AddScene("survival", Survival);
		Engine.AddScene("hs", () => {
			NeedGameManager();
			var h = Obj("HighScores").AddComponent<HighScores>();
			h.texs = Texs("HighScores.texs", 6);
			// The HIGHSCORES_URL environment variable, when set, replaces the fixed local default.
			h.url = Environment.GetEnvironmentVariable("HIGHSCORES_URL") ?? "http://127.0.0.1:8085/scores/highnoon.php";
		});
		Engine.AddScene("htp", () => {
			NeedGameManager();
			var h = Obj("HowToPlay").AddComponent<HowToPlay>();
			// Placeholders are named by field and index, HowToPlay.texts[0] to
			// HowToPlay.texts[29], and the GUI printout shows those names.
			h.texts = Texs("HowToPlay.texts", 30);
			h.scoreTexts = Texs("HowToPlay.scoreTexts", 10);
			h.timerTexts = Texs("HowToPlay.timerTexts", 10);
			Obj("GUIManager").AddComponent<GUIManager>();
		});
		Engine.AddScene("credits", () => {
			NeedGameManager();
			var c = Obj("Credits").AddComponent<Credits>();
			c.t1 = Tex("Credits.t1"); c.t2 = Tex("Credits.t2"); c.ba = Tex("Credits.ba");
			c.sp = Tex("Credits.sp"); c.chr = Tex("Credits.chr"); c.cr1 = Tex("Credits.cr1");
		});
		Engine.AddScene("testui", () => Obj("TestUI").AddComponent<TestUI>().texture = Tex("TestUI.texture"));
		Engine.AddScene("new", () => Duel(true));

		// The bird and tweed prefabs each keep their script on the root and their renderer on a
		// child named Cube.
		var bird = Obj("Bird");
		bird.AddComponent<Bird>();
		Obj("Cube", "Untagged", bird).AddComponent<MeshRenderer>();
		Resources.Add("Bird", bird);
		var tweed = Obj("tweed");
		tweed.AddComponent<TumbleWeed>();
		Obj("Cube", "Untagged", tweed).AddComponent<MeshRenderer>();
		Resources.Add("tweed", tweed);
		// Each pickup is registered under drops/ plus its name and tagged by kind, for example
		// drops/rifle tagged RAmmo. Its collider lets clicks find it, and its TimeOut is given 10.
		foreach (var (drop, tag) in new[] { ("health", "Health"), ("armor", "Armor"), ("rifle", "RAmmo"), ("shotgun", "SAmmo"), ("dynamite", "DAmmo") }) {
			var d = Obj(drop, tag);
			d.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			d.AddComponent<MeshRenderer>();
			d.AddComponent<BoxCollider>();
			d.AddComponent<TimeOut>().time = 10;
			Resources.Add("drops/" + drop, d);
		}
		var grenade = Obj("grenade");
		grenade.AddComponent<Grenade>().dmg = 3;
		grenade.AddComponent<MeshRenderer>();
		Resources.Add("grenade", grenade);
		// Nine enemy sets of ten frames make 90 textures, from enemies/0/walk1 to
		// enemies/8/shootEvil, each named after its own path.
		for (int i = 0; i < 9; i++)
			foreach (var t in new[] { "walk1", "walk2", "walk3", "stand", "draw", "shoot", "fall1", "fall2", "hat", "shootEvil" })
				Resources.Add($"enemies/{i}/{t}", Tex($"enemies/{i}/{t}"));
		for (int i = 0; i < 10; i++) Resources.Add("gui/" + i, Tex("gui/" + i));
	}

	static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null) {
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static Texture2D Tex(string name) => new Texture2D { name = name };

	/// <summary>
	/// Texs("X", 3) gives textures named X[0], X[1] and X[2]; an n of zero gives an empty array.
	/// </summary>
	static Texture2D[] Texs(string place, int n) => Enumerable.Range(0, n).Select(i => Tex($"{place}[{i}]")).ToArray();

	// The menu's GameManager, for a start straight at a scene that reads it.
	static void NeedGameManager() {
		if (GameObject.FindWithTag("GameManager") == null) Obj("GameManager", "GameManager").AddComponent<GameManager>();
	}

	static void ShowLevel() {
		var sl = Obj("ShowLevel");
		sl.AddComponent<ShowLevel>();
		Obj("Level GUI1", "Untagged", sl).AddComponent<MeshRenderer>();
		Obj("Level GUI2", "Untagged", sl).AddComponent<MeshRenderer>();
	}

	/// <summary>
	/// The camera sits at z = -10, tagged MainCamera. Its SoundManager gets 13 placeholder clips
	/// named SoundManager.sounds[0] to SoundManager.sounds[12].
	/// </summary>
	static GameObject MainCamera() {
		var cam = Obj("Main Camera", "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<SoundManager>().sounds = Enumerable.Range(0, 13).Select(i => new AudioClip { name = $"SoundManager.sounds[{i}]" }).ToList();
		return cam;
	}

	/// <summary>
	/// Shared build of the two duel scenes: main passes false and new passes true, and the flag
	/// only chooses which level manager the camera gets.
	/// </summary>
	static void Duel(bool isNew) {
		NeedGameManager();
		ShowLevel();
		var bg = Obj("Background", "BG");
		bg.transform.position = new Vector3(0, 0, 5);
		bg.AddComponent<MeshRenderer>();
		var en = Obj("Enemy", "Enemy");
		en.transform.localEulerAngles = new Vector3(0, 180, 0); // the stance in which his walk reaches his mark
		en.transform.localScale = new Vector3(0.5f, 1, 1);
		var enemy = en.AddComponent<Enemy>();
		en.AddComponent<MeshRenderer>();
		en.AddComponent<BoxCollider>();
		Obj("hat", "Untagged", en).AddComponent<MeshRenderer>();
		var cam = MainCamera();
		if (isNew) {
			cam.AddComponent<LevelManagerNEW>().textures = Texs("LevelManagerNEW.textures", 17).ToList();
		} else {
			// Only this branch hands the level manager the Enemy component through en;
			// LevelManagerNEW gets its 17 textures and nothing else.
			var lm = cam.AddComponent<LevelManager>();
			lm.textures = Texs("LevelManager.textures", 24).ToList();
			lm.levelTexts = Texs("LevelManager.levelTexts", 11);
			lm.scoreTexts = Texs("LevelManager.scoreTexts", 11);
			lm.timerTexts = Texs("LevelManager.timerTexts", 11);
			lm.en = enemy;
		}
		Obj("AmbientManager").AddComponent<AmbientManager>();
		Obj("GUIManager").AddComponent<GUIManager>();
	}

	static void Survival() {
		ShowLevel();
		// Builds six enemies, Enemy0 to Enemy5, with the same bounds. The collider sits on the
		// child EnemyS, so Driver.Objects lists one as "Enemy0/EnemyS Enemy" followed by its
		// screen point.
		for (int i = 0; i < 6; i++) {
			var en = Obj("Enemy" + i, "Enemy");
			var e = en.AddComponent<Enemy_S>();
			e.xmin = -0.9f; e.xmax = 0.9f; e.ymin = -0.8f; e.ymax = 0.2f;
			var body = Obj("EnemyS", "Untagged", en);
			body.AddComponent<MeshRenderer>();
			body.AddComponent<BoxCollider>();
			Obj("hat", "Untagged", en).AddComponent<MeshRenderer>();
		}
		var plane = Obj("ShotgunPlane");
		// The plane starts inactive, so Driver.Objects skips it until something activates it.
		// LevelManager_S reaches it through shotgunPlane.
		plane.active = false;
		plane.transform.localScale = new Vector3(0.6f, 0.6f, 22); // deep enough to reach enemies 10 behind it
		plane.AddComponent<ShotgunPlane>().dmg = 2;
		plane.AddComponent<MeshRenderer>();
		plane.AddComponent<BoxCollider>().isTrigger = true;
		var lm = MainCamera().AddComponent<LevelManager_S>();
		lm.textures = Texs("LevelManager_S.textures", 4).ToList();
		lm.shotgunPlane = plane.transform;
	}
}
