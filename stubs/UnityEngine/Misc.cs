// Stand-in for Unity: time, screen, input, application and the small static services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Application {
		public static string loadedLevelName;
		/// <summary>
		/// This stub always gives false, unlike Unity, which gives true while playing inside the
		/// editor.
		/// </summary>
		public static bool isEditor => false;
		public static void LoadLevel(string name) { Engine.pending = name; }
	}

	public static class RenderSettings {
		public static bool fog;
		public static float fogDensity;
	}

	public enum KeyCode { Escape, Menu }

	public enum TouchPhase { Began, Moved, Stationary }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// Mouse and keys as the driver set them for this frame; mousePosition's origin is bottom-left.
	public static class Input {
		public static Vector3 mousePosition => new Vector3(Engine.mouse.x, Screen.height - Engine.mouse.y, 0);
		/// <summary>
		/// This stub ignores the button argument, so every button reads the one state the driver
		/// sets, unlike Unity, which tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => Engine.down;
		public static bool GetMouseButton(int button) => Engine.held;
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
	}

	public class TouchScreenKeyboard {
		public string text;
		public static TouchScreenKeyboard Open(string text) => Engine.keyboard = new TouchScreenKeyboard { text = text };
	}

	public static class Resources {
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static Object Load(string path) => registered.TryGetValue(path, out var o) ? o : null;

		// Stand-in only: what the project's asset folders would hold. A GameObject leaves the scene.
		public static void Add(string path, Object o) {
			if (o is GameObject g) Engine.Remove(g);
			registered[path] = o;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier => new Guid(System.Security.Cryptography.MD5.HashData(
			System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToString("N");
	}

	// Kept in a file, one "key<TAB>value" a line.
	public static class PlayerPrefs {
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WesternGun", "playerprefs");

		static Dictionary<string, string> Read() => File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";

		public static void SetString(string key, string value) {
			var all = Read();
			all[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, all.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
