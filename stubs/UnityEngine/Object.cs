// Stand-in for Unity's UnityEngine.Object, Component, Behaviour, MonoBehaviour, the coroutine types and the script attributes (not the engine): run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool isDestroyed;
		[ThreadStatic] internal static bool offMainThread;

		public virtual string name {
			get {
				if (offMainThread) throw new InvalidOperationException("get_name can only be called from the main thread.");
				return objectName;
			}
			set { objectName = value; }
		}

		public static bool operator ==(Object x, Object y) {
			bool xNull = (object)x == null || x.isDestroyed, yNull = (object)y == null || y.isDestroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Clone(original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if ((object)g != null) g.dontDestroy = true;
		}

		// a copy of a GameObject with its children and components; component fields copied the way Unity serializes
		// them, references into the copied hierarchy pointing at the copies
		static Object Clone(Object original) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if ((object)src == null) {
				// A non-GameObject object such as a Material is copied shallowly here, so its
				// reference fields (for a Material, the property dictionary) stay shared with the
				// original, whereas Unity's Instantiate gives an independent copy.
				Object o = (Object)original.MemberwiseClone();
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			copy.transform.localRotation = src.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			if (src.activeSelf || src.isAsset) copy.SetActive(true);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(src.name);
			map[src] = g;
			map[src.transform] = g.transform;
			g.activeSelfState = (object)parent != null && src.activeSelf;
			g.layer = src.layer;
			g.tag = src.tag;
			if ((object)parent != null) g.transform.Attach(parent);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.ToArray()) {
				if (c is Transform) continue;
				Component d = g.Attach(c.GetType());
				if (c is Behaviour b) ((Behaviour)d).enabledState = b.enabledState;
				map[c] = d;
			}
			foreach (Transform child in src.transform.children.ToArray()) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool stub = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!stub && ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || !Serialized(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static bool Serialized(Type t) {
			if (t.IsArray) t = t.GetElementType();
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType ? t.Namespace == "UnityEngine" || Marked(t) : Marked(t) && !t.IsGenericType && t.Assembly != typeof(object).Assembly);
		}

		static bool Marked(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

		static object CopyValue(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
			if (v is Array a && a.Rank == 1) {
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (v == null) return null;
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(CopyValue(e, map));
				return r;
			}
			if (t.IsClass && Marked(t) && t.Assembly != typeof(object).Assembly && !(v is Delegate)) {
				object r = RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, r, map);
				return r;
			}
			return v;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Renderer renderer { get { return owner.renderer; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component {
		internal bool enabledState = true;

		public bool enabled {
			get { return enabledState; }
			set {
				if (enabledState == value) return;
				enabledState = value;
				if ((object)owner != null && !isDestroyed && owner.activeInHierarchy) Engine.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.Pick(Engine.Methods(GetType(), methodName), value, out object[] args);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, m, args));
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}

	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type requiredComponent;

		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}
}
