// Stand-in for Unity's UnityEngine.GUI, GUILayout and GUILayoutOption (not the engine): records what OnGUI draws each frame.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public static class GUI {
		// every draw of the current frame, in screen coordinates: "DrawTexture (x,y,w,h) name WxH"
		public static readonly List<string> drawn = new List<string>();
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.Scale(new Vector3(1, 1, 1));
		public static Color color = Color.white;

		public static void BeginFrame() {
			drawn.Clear();
			matrix = Matrix4x4.Scale(new Vector3(1, 1, 1));
			color = Color.white;
			depth = 0;
		}

		internal static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

		/// <summary>
		/// Nothing is rendered in this stub: the texture is only recorded as text, with its
		/// rectangle passed through the matrix, whereas Unity draws it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) {
			if (image == null) return;
			Vector3 a = matrix.MultiplyPoint(new Vector3(position.xMin, position.yMin, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(position.xMax, position.yMax, 0));
			string alpha = color.a < 1f ? " alpha " + F(color.a) : "";
			drawn.Add("DrawTexture (" + F(a.x) + "," + F(a.y) + "," + F(b.x - a.x) + "," + F(b.y - a.y) + ") " + image.name + " " + image.width + "x" + image.height + alpha);
		}
	}

	public class GUILayoutOption {
		internal readonly float width;

		internal GUILayoutOption(float width) { this.width = width; }
	}

	public static class GUILayout {
		const float SliderHeight = 20f;

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) {
			float v = Mathf.Clamp(value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
			float w = options.Length > 0 ? options[0].width : 100f;
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			if (Input.GetMouseButton(0) && x >= 0 && x <= w && y >= 0 && y <= SliderHeight) {
				v = leftValue + (rightValue - leftValue) * x / w;
			}
			GUI.drawn.Add("HorizontalSlider (" + GUI.F(w) + ") " + GUI.F(v));
			return v;
		}
	}
}
