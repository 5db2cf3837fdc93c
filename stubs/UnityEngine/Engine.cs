// Stand-in for the Unity player loop (not the engine) plus UnityEngine.Time, Application, Debug, LayerMask and SystemLanguage:
// Engine runs frames at a fixed frame time (Start, Update, coroutines, LateUpdate, OnGUI, end-of-frame destroys) and
// records every reported event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly float FrameTime = 1f / float.Parse(Environment.GetEnvironmentVariable("UNITY_FPS") ?? "30", CultureInfo.InvariantCulture);
		public static int frameCount;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<string> log = new List<string>();
		public static bool echo = true;

		internal static double time, realtime;
		internal static float timeScale = 1f;
		internal static string pendingLevel;
		static bool stepping;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		const double Eps = 1e-6;

		class Invocation {
			public MonoBehaviour owner;
			public string method;
			public double due;
			public bool done;
		}

		public static void Report(string kind, string text) {
			log.Add(kind + ": " + text);
			if (echo) Console.WriteLine("[" + kind + "] " + text);
		}

		// the live root objects of the scene (inactive ones too, no asset templates), in creation order
		public static List<GameObject> Roots() {
			return objects.FindAll(g => !g.isDestroyed && (object)g.transform.parentTransform == null && !g.isAsset);
		}

		public static void Step() {
			stepping = true;
			Input.BeginFrame();
			if (pendingLevel != null) LoadPending();
			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour b = behaviours[i];
				if (!b.started && Runs(b)) {
					b.started = true;
					Message(b, "Start");
				}
			}
			Pass("Update");
			RunInvokes();
			RunCoroutines();
			Pass("LateUpdate");
			GUI.BeginFrame();
			Pass("OnGUI");
			Input.EndFrame();
			for (int i = 0; i < doomed.Count; i++) {
				if (time + Eps < doomed[i].Value) continue;
				Object o = doomed[i].Key;
				doomed.RemoveAt(i--);
				DestroyNow(o);
			}
			Sweep();
			stepping = false;
			frameCount++;
			realtime += FrameTime;
			time += FrameTime * timeScale;
		}

		public static void Run(float seconds) {
			double end = realtime + seconds - Eps;
			while (realtime < end) Step();
		}

		public static void Reset() {
			pendingLevel = null;
			while (objects.Count > 0) {
				foreach (GameObject g in objects.ToArray()) DestroyNow(g.transform.root.gameObject);
				Sweep();
			}
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			time = realtime = 0;
			timeScale = 1f;
			frameCount = 0;
			log.Clear();
			Input.Reset();
			GUI.BeginFrame();
		}

		static void Sweep() {
			objects.RemoveAll(g => g.isDestroyed);
			behaviours.RemoveAll(b => b.isDestroyed);
		}

		static void LoadPending() {
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in Roots()) if (!g.dontDestroy) DestroyNow(g);
			Sweep();
			Report("scene", level);
			scenes[level]();
		}

		static bool Runs(MonoBehaviour b) { return !b.isDestroyed && b.enabledState && b.owner.activeInHierarchy; }

		static void Pass(string message) {
			int n = behaviours.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour b = behaviours[i];
				if (b.started && Runs(b)) Message(b, message);
			}
		}

		internal static void Message(Behaviour b, string message) {
			MonoBehaviour m = b as MonoBehaviour;
			if ((object)m == null) return;
			MethodInfo[] ms = Methods(m.GetType(), message);
			foreach (MethodInfo mi in ms) {
				if (mi.GetParameters().Length != 0) continue;
				if (Call(m, mi, null) is IEnumerator e) m.StartCoroutine(e);
				return;
			}
		}

		// methods of that name with at most one parameter, declared on the script's classes (private ones too), most derived first
		internal static MethodInfo[] Methods(Type type, string name) {
			if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(flags))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1
						&& !list.Exists(o => o.GetBaseDefinition() == mi.GetBaseDefinition())) list.Add(mi);
			return methodCache[(type, name)] = list.ToArray();
		}

		// a one-parameter method taking the argument, else a parameterless one (it accepts a message with an argument too)
		internal static MethodInfo Pick(MethodInfo[] ms, object arg, out object[] args) {
			args = null;
			if (arg != null)
				foreach (MethodInfo mi in ms) {
					ParameterInfo[] p = mi.GetParameters();
					if (p.Length == 1 && Fit(p[0].ParameterType, arg, out object v)) {
						args = new object[] { v };
						return mi;
					}
				}
			foreach (MethodInfo mi in ms) if (mi.GetParameters().Length == 0) return mi;
			return null;
		}

		static bool Fit(Type t, object arg, out object v) {
			v = arg;
			if (t.IsInstanceOfType(arg)) return true;
			try {
				if (t.IsEnum && arg is int) v = Enum.ToObject(t, arg);
				else if ((t.IsPrimitive || t == typeof(string)) && arg is IConvertible) v = Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
				else return false;
				return true;
			} catch (Exception) {
				return false;
			}
		}

		// a script exception is logged and the frame goes on, as in Unity
		internal static object Call(MonoBehaviour m, MethodInfo mi, object[] args) {
			try {
				return mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				Debug.LogException(e);
				return null;
			}
		}

		internal static bool Send(GameObject g, string name, object arg) {
			if (g.isDestroyed || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if ((object)m == null || m.isDestroyed) continue;
				MethodInfo[] ms = Methods(m.GetType(), name);
				if (ms.Length == 0) continue;
				any = true;
				MethodInfo mi = Pick(ms, arg, out object[] args);
				if (mi == null) Debug.LogError("Failed to call function " + name + " of class " + m.GetType().Name);
				else if (Call(m, mi, args) is IEnumerator e) m.StartCoroutine(e);
			}
			return any;
		}

		internal static void Wake(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if ((object)m != null && !m.awoken) {
				m.awoken = true;
				Message(m, "Awake");
			}
			if (c is Behaviour b && b.enabledState && !b.isDestroyed && c.owner.activeInHierarchy) Message(b, "OnEnable");
		}

		// runs the change, then Awake/OnEnable or OnDisable on every object below whose activeInHierarchy it changed
		internal static void ChangeActive(GameObject g, Action change) {
			List<GameObject> tree = g.Tree();
			bool[] was = tree.ConvertAll(x => x.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++) {
				GameObject x = tree[i];
				if (x.isDestroyed || x.activeInHierarchy == was[i]) continue;
				foreach (Component c in x.components.ToArray()) {
					if (c.isDestroyed) continue;
					if (was[i]) {
						if (c is Behaviour b && b.enabledState) Message(b, "OnDisable");
						if (c is MonoBehaviour m) StopCoroutines(m);
					} else if (x.activeInHierarchy) Wake(c);
				}
			}
		}

		internal static void QueueDestroy(Object o, float t) {
			if ((object)o != null) doomed.Add(new KeyValuePair<Object, double>(o, time + t));
		}

		internal static void DestroyNow(Object o) {
			if ((object)o == null || o.isDestroyed) return;
			if (o is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			} else if (o is GameObject g) {
				List<GameObject> tree = g.Tree();
				if (g.activeInHierarchy)
					foreach (GameObject x in tree)
						foreach (Component c in x.components.ToArray())
							if (c is Behaviour b && b.enabledState && !b.isDestroyed) Message(b, "OnDisable");
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray())
						if (c is MonoBehaviour m && m.awoken && !m.isDestroyed) Message(m, "OnDestroy");
				g.transform.Attach(null);
				foreach (GameObject x in tree) {
					x.isDestroyed = true;
					foreach (Component c in x.components) c.isDestroyed = true;
				}
			} else if (o is Component c) {
				if (c is Behaviour b && b.enabledState && c.owner.activeInHierarchy) Message(b, "OnDisable");
				if (c is MonoBehaviour m && m.awoken) Message(m, "OnDestroy");
				c.isDestroyed = true;
				c.owner.components.Remove(c);
			} else {
				o.isDestroyed = true;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = m, routine = routine, done = true };
			if (routine == null) return c;
			if (m.isDestroyed || !m.owner.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
				return c;
			}
			c.done = false;
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		// code run between two Step() calls (host, tests) belongs to the frame that just ended
		static void Advance(Coroutine c) {
			c.frame = stepping ? frameCount : frameCount - 1;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (c.done || !more) {
				c.done = true;
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
		}

		static bool Ready(Coroutine c) {
			object w = c.wait;
			if (w is WaitForSeconds) return time + Eps >= c.until;
			if (w is Coroutine n) return n.done;
			PropertyInfo p = w?.GetType().GetProperty("isDone");
			return p == null || p.PropertyType != typeof(bool) || (bool)p.GetValue(w);
		}

		static void RunCoroutines() {
			int n = coroutines.Count;
			for (int i = 0; i < n; i++) {
				Coroutine c = coroutines[i];
				if (c.owner.isDestroyed) c.done = true;
				if (!c.done && c.frame < frameCount && Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour m) {
			foreach (Coroutine c in coroutines) if ((object)c.owner == m) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour m, string method, float delay) {
			invokes.Add(new Invocation { owner = m, method = method, due = time + delay });
		}

		static void RunInvokes() {
			int n = invokes.Count;
			for (int i = 0; i < n; i++) {
				Invocation v = invokes[i];
				if (v.owner.isDestroyed) v.done = true;
				if (v.done || time + Eps < v.due) continue;
				v.done = true;
				MethodInfo mi = Pick(Methods(v.owner.GetType(), v.method), null, out object[] args);
				if (mi == null) Debug.LogError("Trying to Invoke method: " + v.owner.GetType().Name + "." + v.method + " couldn't be called.");
				else Call(v.owner, mi, null);
			}
			invokes.RemoveAll(v => v.done);
		}
	}

	public sealed class Time {
		public static float time { get { return (float)Engine.time; } }
		/// <summary>
		/// In this stub deltaTime is always one fixed frame time times timeScale, whereas Unity's
		/// deltaTime is the measured length of the previous frame. Unity also smooths its
		/// smoothDeltaTime, while the stub's, below, is a plain copy of deltaTime.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime * Engine.timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// This grows by exactly one frame time per Step, not with the wall clock as Unity's does,
		/// so it stands still between Step calls.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = Math.Max(0f, value); } }
	}

	public sealed class Application {
		public static string dataPath {
			get {
				string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "Data") : path.TrimEnd('/', '\\');
			}
		}

		/// <summary>
		/// Always English in this stub, whereas Unity reports the language the device or operating
		/// system is set to.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		// the scene is built at the start of the next frame, after the objects not kept by DontDestroyOnLoad are destroyed
		public static void LoadLevel(string name) {
			if (!Engine.scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingLevel = name;
		}

		/// <summary>
		/// This stub only records the address, whereas Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Report("url", url); }

		/// <summary>
		/// Only recorded in this stub, so the program keeps running, whereas in a Unity player Quit
		/// closes the application.
		/// </summary>
		public static void Quit() { Engine.Report("quit", "Application.Quit"); }
	}

	public sealed class Debug {
		public static void Log(object message) { Engine.Report("log", Text(message)); }
		public static void LogError(object message) { Engine.Report("log", "Error: " + Text(message)); }
		public static void LogException(Exception exception) { Engine.Report("log", "Exception: " + exception); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	// the layer table of the project's tag manager: Unity's built-in layers and the game's own (WeaponMenuLoader.WeaponLayer = 9)
	public struct LayerMask {
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "InGameUI", "Weapon" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	/// <summary>
	/// Only English exists in this stub, whereas Unity's enum lists many languages.
	/// </summary>
	public enum SystemLanguage {
		English
	}
}
