// Stand-in for Unity's UnityEngine.Input, Screen and Random (not the engine): input set by the host per frame, fixed screen, seeded random.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly Queue<KeyValuePair<Vector3, bool>> mouseQueue = new Queue<KeyValuePair<Vector3, bool>>();
		static Vector3 mouse;
		static bool held, pressed, released;

		public static Vector3 mousePosition { get { return mouse; } }

		/// <summary>
		/// Only button 0 is simulated, so buttons 1 and 2 always read false in this stub, unlike
		/// Unity, which reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }

		// host side: mouse states are applied one per frame, in order
		public static void SetMouse(Vector3 pos, bool down) { mouseQueue.Enqueue(new KeyValuePair<Vector3, bool>(pos, down)); }

		public static void BeginFrame() {
			if (mouseQueue.Count == 0) return;
			KeyValuePair<Vector3, bool> m = mouseQueue.Dequeue();
			mouse = m.Key;
			pressed = m.Value && !held;
			released = !m.Value && held;
			held = m.Value;
		}

		public static void EndFrame() {
			pressed = released = false;
		}

		public static void Reset() {
			EndFrame();
			mouseQueue.Clear();
			held = false;
			mouse = new Vector3(0, 0, 0);
		}
	}

	public static class Screen {
		static readonly int w = 960, h = 640;

		static Screen() {
			string s = Environment.GetEnvironmentVariable("UNITY_SCREEN");
			string[] p = string.IsNullOrEmpty(s) ? null : s.ToLowerInvariant().Split('x');
			if (p != null && p.Length == 2 && int.TryParse(p[0], out int pw) && int.TryParse(p[1], out int ph)) {
				w = pw;
				h = ph;
			}
		}

		public static int width { get { return w; } }

		public static int height { get { return h; } }
	}

	public static class Random {
		/// <summary>
		/// The seed is fixed, so every run draws the same numbers, unlike Unity, whose generator
		/// gets a different seed at each start.
		/// </summary>
		static readonly System.Random rng = new System.Random(20140101);

		public static int Range(int min, int max) {
			return max <= min ? min : rng.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)rng.NextDouble() * (max - min);
		}
	}
}
