// Stand-in for Unity: the engine's own part, which the driver (the example) runs.
// Scenes by name in build order, the frame loop with its messages, the frame's input,
// and what a frame shows (GUI calls) and plays (sounds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator it;
			public float until;
			public int frame;
		}

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static string pending;
		static int frame;

		// The frame's input and output, set and read by the driver.
		public static Vector2 mouse;
		public static bool down, held;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static TouchScreenKeyboard keyboard;
		public static readonly List<GUICall> gui = new List<GUICall>();
		public static readonly List<string> sounds = new List<string>();

		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		// A new run: no scenes, no objects, the clock at 0.
		public static void Reset() {
			scenes.Clear(); objects.Clear(); doomed.Clear(); routines.Clear(); touching.Clear(); gui.Clear(); sounds.Clear(); keys.Clear();
			pending = null; keyboard = null; down = held = false; frame = 0;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0; Time.timeScale = 1;
			AudioListener.volume = 1; AudioListener.pause = false;
		}

		// Every object not kept by DontDestroyOnLoad leaves; the scene's builder runs; survivors hear of it.
		public static void Load(string name) {
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) throw new ArgumentException("no scene " + name);
			foreach (var g in objects.Where(g => !g.transform.root.gameObject.kept).ToList()) Remove(g);
			var survivors = objects.ToList();
			gui.Clear();
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			RenderSettings.fog = false; // each scene brings its own render settings
			RenderSettings.fogDensity = 0;
			scenes[index].build();
			foreach (var b in Behaviours(survivors)) Send(b, "OnLevelWasLoaded", index);
		}

		public static void Step(float dt) {
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var b in Behaviours(objects.ToList()))
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); Send(b, "OnEnable"); }
			foreach (var b in Behaviours(objects.ToList()))
				if (!b.started) { b.started = true; Send(b, "Start"); }
			foreach (var b in Behaviours(objects.ToList()))
				if (b.started) Send(b, "Update");
			Triggers();
			foreach (var r in routines.ToList())
				if (r.frame < frame && Time.time >= r.until && r.owner.gameObject.active) Advance(r);
			gui.Clear();
			GUI.matrix = Matrix4x4.identity;
			foreach (var b in Behaviours(objects.ToList()))
				if (b.started) Send(b, "OnGUI");
			foreach (var d in doomed.ToList())
				if (Time.time >= d.due) {
					doomed.Remove(d);
					if (d.obj is GameObject g) Remove(g);
					else if (d.obj is Component c) c.gameObject.components.Remove(c);
				}
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
			down = false;
			keys.Clear();
		}

		// An awoken object that comes back to life hears OnEnable at once (a new one, after its Awake).
		internal static void Enable(GameObject g) {
			foreach (var b in Behaviours(new List<GameObject> { g }))
				if (b.awoken) Send(b, "OnEnable");
		}

		internal static IEnumerable<GameObject> Active() => objects.Where(g => g.active);

		internal static IEnumerable<Collider> Colliders() =>
			Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> among) {
			foreach (var g in among)
				foreach (var c in g.components.ToList())
					if (c is MonoBehaviour b && b.enabled && g.active && objects.Contains(g)) yield return b;
		}

		static void Send(MonoBehaviour b, string message, params object[] args) {
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		// A trigger that comes to overlap another collider is told once per entering.
		static void Triggers() {
			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			// Only the trigger's own object is told, and no Rigidbody is needed. Unity tells both
			// objects and needs a Rigidbody on one of them.
			foreach (var t in all.Where(c => c.isTrigger))
				foreach (var c in all.Where(c => c.gameObject != t.gameObject && t.Overlaps(c))) {
					now.Add((t, c));
					if (!touching.Contains((t, c)))
						foreach (var b in Behaviours(new List<GameObject> { t.gameObject })) Send(b, "OnTriggerEnter", c);
				}
			touching = now;
		}

		// A coroutine runs to its next yield: null and WWW go on next frame, WaitForSeconds in game time.
		internal static void Advance(Routine r) {
			routines.Remove(r);
			if (!r.it.MoveNext()) return;
			r.frame = frame;
			r.until = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		internal static void Play(AudioClip clip) {
			if (clip != null && AudioListener.volume > 0 && !AudioListener.pause) sounds.Add(clip.name);
		}

		internal static void Remove(GameObject g) {
			objects.Remove(g);
			routines.RemoveAll(r => r.owner.gameObject == g);
			foreach (var c in g.transform.children.ToList()) Remove(c.gameObject);
		}

		internal static GameObject Clone(GameObject g, Transform parent) {
			var c = new GameObject(parent == null ? g.name + "(Clone)" : g.name) { tag = g.tag, self = g.self };
			c.transform.parent = parent;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localScale = g.transform.localScale;
			c.transform.localEulerAngles = g.transform.localEulerAngles;
			foreach (var k in g.components.Where(k => !(k is Transform))) {
				var copy = (Component)k.Copy();
				copy.gameObject = c;
				if (copy is Renderer r) r.material = (Material)r.material.Copy();
				c.components.Add(copy);
			}
			foreach (var t in g.transform.children) Clone(t.gameObject, c.transform);
			return c;
		}
	}
}
