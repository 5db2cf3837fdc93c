// Stand-in for Unity's UnityEngine.GameObject, Transform and Space (not the engine): the object hierarchy, activation and messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfState = true, dontDestroy;
		readonly Transform trans;

		// an asset (prefab) template: not in the scene, its scripts never run, LoadLevel keeps it; Instantiate gives an active copy
		public bool isAsset;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			trans = new Transform();
			trans.owner = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeSelf { get { return activeSelfState; } }

		public bool activeInHierarchy {
			get {
				Transform p = trans.parentTransform;
				return activeSelfState && ((object)p == null ? !isAsset : p.owner.activeInHierarchy);
			}
		}

		public void SetActive(bool value) {
			if (value != activeSelfState) Engine.ChangeActive(this, () => activeSelfState = value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			if (componentType.IsAbstract) {
				Debug.LogError("Adding component failed. " + componentType.Name + " is abstract.");
				return null;
			}
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.requiredComponent) == null) AddComponent(r.requiredComponent);
			Component c = Attach(componentType);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		internal Component Attach(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.behaviours.Add(m);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.isDestroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && !c.isDestroyed).ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
			List<Component> found = new List<Component>();
			foreach (GameObject g in Tree())
				if (includeInactive || g.activeInHierarchy) found.AddRange(g.GetComponents(type));
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		// "Name" or a path "A/B/C" ("/A/B" for a root A); only active objects
		public static GameObject Find(string name) {
			bool rooted = name.StartsWith("/");
			string[] parts = (rooted ? name.Substring(1) : name).Split('/');
			foreach (GameObject g in Engine.objects.ToArray()) {
				if (g.isDestroyed || g.name != parts[0] || !g.activeInHierarchy || (rooted && (object)g.trans.parentTransform != null)) continue;
				Transform t = parts.Length == 1 ? g.trans : g.trans.Find(string.Join("/", parts, 1, parts.Length - 1));
				if ((object)t != null && t.owner.activeInHierarchy) return t.owner;
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// this object and every descendant, parents before children
		internal List<GameObject> Tree() {
			List<GameObject> all = new List<GameObject>();
			AddTree(all);
			return all;
		}

		void AddTree(List<GameObject> all) {
			all.Add(this);
			foreach (Transform c in trans.children) c.owner.AddTree(all);
		}
	}

	public enum Space {
		World = 0,
		Self = 1
	}

	public sealed class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return (object)parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return (object)parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// lossyScale here multiplies the local scales up the parent chain and ignores rotation,
		/// while Unity's also takes the parents' rotations into account.
		/// </summary>
		public Vector3 lossyScale { get { return (object)parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
			return (object)parentTransform == null ? q : parentTransform.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			if ((object)parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			Vector3 q = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(q.x, localScl.x), Div(q.y, localScl.y), Div(q.z, localScl.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public Transform root { get { return (object)parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform parent, bool worldPositionStays) {
			if ((object)parent == parentTransform) return;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			Engine.ChangeActive(owner, () => {
				Attach(parent);
				if (!worldPositionStays) return;
				position = p;
				rotation = r;
				Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			});
		}

		internal void Attach(Transform parent) {
			if ((object)parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if ((object)parent != null) parent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
		/// throws its own "Transform child out of bounds" exception.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// a child by name or a path "A/B" below this transform, inactive ones included
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.owner.name == part);
				if ((object)t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			if (relativeTo == Space.Self) localRot = localRot * Quaternion.Euler(eulerAngles);
			else rotation = Quaternion.Euler(eulerAngles) * rotation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
