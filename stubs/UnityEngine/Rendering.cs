// Stand-in for Unity's UnityEngine.Shader, Material, Renderer, MeshRenderer, ParticleSystemRenderer, Mesh, MeshFilter, Camera, ParticleSystem, Collider and BoxCollider (not the engine): plain holders of their values.
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name) {
			// Any name gives a shader here, made and cached on first request, unlike Unity, whose
			// Shader.Find returns null for a shader it does not know.
			if (!shaders.TryGetValue(name, out Shader s) || s == null) {
				s = new Shader();
				s.name = name;
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Shader shader { get; set; }

		public Material(Shader shader) {
			this.shader = shader;
			name = shader == null ? "" : shader.name;
		}

		public Material(Material source) {
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, object> kv in source.props) props[kv.Key] = kv.Value;
		}

		T Get<T>(string key, T fallback) { return props.TryGetValue(key, out object v) ? (T)v : fallback; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } }

		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }

		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }

		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }

		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }

		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }

		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
	}

	public abstract class Renderer : Component {
		Material mat;
		[System.NonSerialized] bool own;

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public bool useLightProbes { get; set; }

		public Material sharedMaterial {
			get { return mat; }
			set {
				mat = value;
				own = false;
			}
		}

		// like Unity: the first read gives this renderer its own copy of the shared material
		public Material material {
			get {
				if (!own && mat != null) {
					mat = new Material(mat);
					mat.name += " (Instance)";
				}
				own = true;
				return mat;
			}
			set {
				mat = value;
				own = true;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class ParticleSystemRenderer : Renderer {
	}

	public class Mesh : Object {
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];

		public void Clear() {
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			colors = new Color[0];
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }

		/// <summary>
		/// mesh is the shared mesh itself in this stub, unlike Unity, where the first read of mesh
		/// gives the filter its own copy.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Camera : Behaviour {
	}

	public class ParticleSystem : Component {
		/// <summary>
		/// A new system counts as playing even when playOnAwake is false, unlike Unity, where such
		/// a system stays stopped until Play is called.
		/// </summary>
		bool playing = true;
		float stoppedAt = float.NegativeInfinity;

		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float gravityModifier { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float emissionRate { get; set; } = 10f;

		// stopped once emission is off and the last particles have lived out (or were cleared)
		public bool isStopped { get { return !playing && Time.time >= stoppedAt + startLifetime; } }

		public void Play() { playing = true; }

		public void Stop() {
			if (playing) stoppedAt = Time.time;
			playing = false;
		}

		public void Clear() { stoppedAt = float.NegativeInfinity; }
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
	}
}
