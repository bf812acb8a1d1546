// The player's side of the engine: frames of 1/30 s, clicks, holds, keys and typing,
// and the printed screen. The example's commands and the tests both go through it.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Driver {
	const float frame = 1 / 30f;

	public static void Start(string scene) {
		Scenes.Register();
		Engine.Load(scene);
		Engine.Step(frame);
	}

	public static void Wait(float seconds) {
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 30)); i++) Engine.Step(frame);
	}

	public static void Click(float x, float y) { Hold(x, y, 0); }

	public static void Hold(float x, float y, float seconds) {
		Engine.mouse = new Vector2(x, y);
		Engine.down = Engine.held = true;
		Wait(seconds);
		Engine.held = false;
	}

	public static void Key(string name) {
		Engine.keys.Add(Enum.Parse<KeyCode>(name));
		Engine.Step(frame);
	}

	public static void Type(string text) {
		if (Engine.keyboard != null) Engine.keyboard.text = text;
		Engine.Step(frame);
	}

	public static bool Shows(string text) => Engine.gui.Any(g => g.text.Contains(text));

	public static string Screen() {
		var s = new StringBuilder($"== {Application.loadedLevelName}  t={Time.timeSinceLevelLoad:0.00}\n");
		foreach (var g in Engine.gui) s.AppendLine(g.ToString());
		if (RenderSettings.fog) s.AppendLine($"fog: {RenderSettings.fogDensity:0.000}");
		s.AppendLine("sounds: " + string.Join(" ", Engine.sounds) + (AudioListener.volume == 0 ? " (sound off)" : "") + (AudioListener.pause ? " (paused)" : ""));
		s.AppendLine($"ad banner: {AdMobUnityPlugin.size} {AdMobUnityPlugin.x} {AdMobUnityPlugin.y} " + (AdMobUnityPlugin.shown ? "shown" : "hidden"));
		return s.ToString();
	}

	// Each active object with a collider, at the screen point (origin top-left) where a click finds it.
	public static string Objects() {
		var s = new StringBuilder();
		foreach (var g in Engine.objects.Where(g => g.active && g.GetComponent<Collider>() != null)) {
			Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
			s.AppendLine($"{g.transform.root.name}/{g.name} {g.transform.root.gameObject.tag} {p.x:0} {UnityEngine.Screen.height - p.y:0}");
		}
		return s.ToString();
	}
}
