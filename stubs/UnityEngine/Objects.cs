// Stand-in for Unity: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>
		/// Instantiate on a component gives a shallow copy that is added to no object. Unity
		/// instead clones the component's whole GameObject and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) => original is GameObject g ? Engine.Clone(g, null) : original.Copy();

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) { Engine.doomed.Add((obj, Time.time + t)); }

		public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).transform.root.gameObject.kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, kept;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool active {
			get => self && (transform.parent == null || transform.parent.gameObject.active);
			set { bool was = self; self = value; if (value && !was) Engine.Enable(this); }
		}

		public Renderer renderer => GetComponent<Renderer>();

		// As Unity's serializer does: a new GUIStyle in each null public GUIStyle field.
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null))
				f.SetValue(c, new GUIStyle());
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Advance(new Engine.Routine { owner = this, it = routine }); }
	}

	public class Transform : Component {
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get => up;
			set { up?.children.Remove(this); up = value; up?.children.Add(this); }
		}
		public Transform root => up == null ? this : up.root;

		public Vector3 position {
			get => up == null ? localPosition : up.Point(localPosition);
			set => localPosition = up == null ? value : up.Local(value);
		}
		public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);
		public Vector3 localEulerAngles {
			get => angles;
			set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}
		public Vector3 eulerAngles => up == null ? angles : Add(up.eulerAngles, angles);

		/// <summary>
		/// Only a direct child whose name equals n is found. Unity also follows a path such as
		/// "a/b".
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
		public Transform FindChild(string n) => Find(n);
		public void Rotate(float x, float y, float z) { localEulerAngles = angles + new Vector3(x, y, z); }
		public void Translate(Vector3 v) { position += Direction(v); }

		static float Wrap(float a) => ((a % 360) + 360) % 360;
		static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(Wrap(a.x + b.x), Wrap(a.y + b.y), Wrap(a.z + b.z));

		// Unity's order: about z, then x, then y.
		static Vector3 Turn(Vector3 a, Vector3 v, float sign) {
			if (sign > 0) return Axis(Axis(Axis(v, a.z, 0, 1), a.x, 1, 2), a.y, 2, 0);
			return Axis(Axis(Axis(v, -a.y, 2, 0), -a.x, 1, 2), -a.z, 0, 1);
		}
		static Vector3 Axis(Vector3 v, float deg, int i, int j) {
			double r = deg * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			float[] p = { v.x, v.y, v.z };
			float pi = p[i], pj = p[j];
			p[i] = (float)(pi * c - pj * s);
			p[j] = (float)(pi * s + pj * c);
			return new Vector3(p[0], p[1], p[2]);
		}
		Vector3 Direction(Vector3 v) { v = Turn(angles, v, 1); return up == null ? v : up.Direction(v); }
		Vector3 Point(Vector3 p) { p = localPosition + Turn(angles, Vector3.Scale(localScale, p), 1); return up == null ? p : up.Point(p); }
		Vector3 Local(Vector3 w) {
			if (up != null) w = up.Local(w);
			w = Turn(angles, w - localPosition, -1);
			return new Vector3(Div(w.x, localScale.x), Div(w.y, localScale.y), Div(w.z, localScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
	}

	public class Collider : Component {
		public bool isTrigger;

		/// <summary>
		/// The box is axis-aligned with its size taken from lossyScale and ignores rotation, while
		/// Unity's BoxCollider turns with its transform. A ray that starts inside the box hits at 0
		/// here, where Unity reports no hit.
		/// </summary>
		internal bool Hit(Ray r, out float t) {
			Vector3 c = transform.position, s = lossyHalf();
			float near = 0, far = float.MaxValue;
			t = 0;
			for (int i = 0; i < 3; i++) {
				float o = r.origin[i], d = r.direction[i], lo = c[i] - s[i], hi = c[i] + s[i];
				if (d == 0) {
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			t = near;
			return true;
		}

		internal bool Overlaps(Collider o) {
			Vector3 a = transform.position, b = o.transform.position, sa = lossyHalf(), sb = o.lossyHalf();
			for (int i = 0; i < 3; i++)
				if (Math.Abs(a[i] - b[i]) > sa[i] + sb[i]) return false;
			return true;
		}

		Vector3 lossyHalf() { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; }
	}

	public class BoxCollider : Collider { }

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			float best = maxDistance;
			// Triggers are skipped here, unlike Unity, where raycasts hit triggers by default
			// (queriesHitTriggers).
			foreach (var c in Engine.Colliders().Where(c => !c.isTrigger))
				if (c.Hit(ray, out float t) && t <= best) {
					best = t;
					hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t };
				}
			return hit.collider != null;
		}
	}

	public class Texture2D : Object { }

	public class Material : Object {
		public Texture2D mainTexture;
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
		/// <summary>
		/// The property name is ignored and any name sets mainTexture, while Unity sets the named
		/// property.
		/// </summary>
		public void SetTexture(string property, Texture2D texture) { mainTexture = texture; }
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public void PlayOneShot(AudioClip c) { Engine.Play(c); }
		public void Play() { Engine.Play(clip); }
		/// <summary>
		/// Stop does nothing here, while in Unity it stops the source playing.
		/// </summary>
		public void Stop() { }
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	// Orthographic, looking along +z: orthographicSize is half the view's height in world units.
	public class Camera : Component {
		public float orthographicSize = 1;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			// The ray always points along +z whatever the camera's rotation, while Unity's ray
			// follows the way the camera faces.
			return new Ray(new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A real HTTP GET, made at once: a coroutine that yields it goes on in the next frame.
	public class WWW {
		static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "", error;

		public WWW(string url) {
			try {
				// This GET blocks until the answer arrives or the 10 s timeout ends, unlike
				// Unity's WWW, which loads in the background.
				var r = http.GetAsync(url).Result;
				text = r.Content.ReadAsStringAsync().Result;
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				error = (e.InnerException ?? e).Message;
			}
		}
	}
}
