// Stand-in for Unity: the immediate-mode GUI. Each call is recorded for the driver to print;
// a button is pressed when the frame's click falls in its rect, seen through GUI.matrix.
namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
	}

	public enum ScaleMode { StretchToFill }

	public class GUICall {
		public string kind, text;
		public Rect rect;
		public override string ToString() => $"{kind} {rect} {text}";
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;

		// Recorded as it shows on the screen: the bounding box of the rect seen through the matrix.
		internal static void Add(string kind, Rect r, string text) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			var box = new Rect(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Abs(b.x - a.x), System.Math.Abs(b.y - a.y));
			Engine.gui.Add(new GUICall { kind = kind, rect = box, text = text });
		}
		static string Name(Texture2D t) => t == null ? "(none)" : t.name;

		public static void Label(Rect r, string text, GUIStyle style) { Add("Label", r, '"' + text + '"'); }
		public static void Label(Rect r, Texture2D image, GUIStyle style) { Add("Label", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture2D image) { Add("DrawTexture", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture2D image, ScaleMode mode) { DrawTexture(r, image); }
		public static string TextField(Rect r, string text, GUIStyle style) { Add("TextField", r, '"' + text + '"'); return text; }

		public static bool Button(Rect r, string text) => Pressed("Button", r, '"' + text + '"');
		public static bool Button(Rect r, string text, GUIStyle style) => Button(r, text);
		public static bool Button(Rect r, Texture2D image) => Pressed("Button", r, Name(image));
		public static bool Button(Rect r, Texture2D image, GUIStyle style) => Button(r, image);

		static bool Pressed(string kind, Rect r, string text) {
			Add(kind, r, text);
			return Engine.down && r.Contains(matrix.inverse.MultiplyPoint(Engine.mouse));
		}
	}

	public static class GUIUtility {
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) {
			GUI.matrix = Matrix4x4.AroundPivot(pivot, scale.x, 0, 0, scale.y) * GUI.matrix;
		}

		public static void RotateAroundPivot(float angle, Vector2 pivot) {
			float r = angle * (float)System.Math.PI / 180, c = (float)System.Math.Cos(r), s = (float)System.Math.Sin(r);
			GUI.matrix = Matrix4x4.AroundPivot(pivot, c, -s, s, c) * GUI.matrix;
		}
	}

	public class GUILayoutOption {
		internal float width;
	}

	// Rows of labels, each label as wide as its Width option, a row 20 high.
	public static class GUILayout {
		static float left, x, y;

		public static void BeginArea(Rect r) { left = x = r.x; y = r.y; }
		public static void EndArea() { }
		public static void BeginHorizontal() { x = left; }
		public static void EndHorizontal() { y += 20; }
		public static GUILayoutOption Width(float width) => new GUILayoutOption { width = width };

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) {
			float w = options.Length > 0 ? options[0].width : 100;
			GUI.Add("Label", new Rect(x, y, w, 20), '"' + text + '"');
			x += w;
		}
	}
}
