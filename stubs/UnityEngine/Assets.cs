// Stand-in for Unity's UnityEngine.Texture, Texture2D, TextAsset, AudioClip, Resources, AssetBundle and AssetBundleRequest (not the engine): assets read from plain files and zip archives.
// Placeholder models: a GameObject entry's text (empty = a blank model) lists its children, one a line:
// "path/below/root Component Component…" (a new child named by the last part; UnityEngine components; a Renderer gets a blank material).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		// a PNG gives its header size; other data gives Unity's 8x8 "bad image" texture
		internal static Texture2D FromBytes(string name, byte[] data) {
			bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			Texture2D t = png ? new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) : new Texture2D(8, 8);
			t.name = name;
			return t;
		}

		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
	}

	public class TextAsset : Object {
		readonly byte[] data;

		internal TextAsset(string name, byte[] data) {
			this.name = name;
			this.data = data;
		}

		public string text { get { return AssetFiles.Text(data); } }
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		// length = size of the "data" chunk / byte rate of the "fmt " chunk
		internal static AudioClip FromWav(string name, byte[] d) {
			int byteRate = 0, size = 0;
			for (int p = 12; p + 8 <= d.Length; ) {
				string id = Encoding.ASCII.GetString(d, p, 4);
				int n = BitConverter.ToInt32(d, p + 4);
				if (n < 0) break;
				if (id == "fmt " && p + 16 <= d.Length) byteRate = BitConverter.ToInt32(d, p + 16);
				if (id == "data") size = Math.Min(n, d.Length - p - 8);
				p += 8 + n + (n & 1);
			}
			AudioClip c = new AudioClip();
			c.name = name;
			c.length = byteRate > 0 ? (float)size / byteRate : 0f;
			return c;
		}
	}

	static class AssetFiles {
		internal static string Text(byte[] d) {
			int skip = d.Length >= 3 && d[0] == 0xEF && d[1] == 0xBB && d[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(d, skip, d.Length - skip);
		}

		internal static Type KindOf(string file) {
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".png": case ".jpg": return typeof(Texture2D);
				case ".wav": return typeof(AudioClip);
				case ".txt": case ".xml": case ".json": case ".csv": case ".bytes": return typeof(TextAsset);
				default: return typeof(GameObject);
			}
		}

		internal static Object Make(string file, byte[] data) {
			string name = Path.GetFileNameWithoutExtension(file);
			Type kind = KindOf(file);
			if (kind == typeof(Texture2D)) return Texture2D.FromBytes(name, data);
			if (kind == typeof(AudioClip)) return AudioClip.FromWav(name, data);
			if (kind == typeof(TextAsset)) return new TextAsset(name, data);
			GameObject go = new GameObject(name);
			go.isAsset = true;
			foreach (string line in Text(data).Split('\n')) {
				string[] w = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				int slash = w[0].LastIndexOf('/');
				GameObject child = new GameObject(w[0].Substring(slash + 1));
				child.transform.SetParent(slash < 0 ? go.transform : go.transform.Find(w[0].Substring(0, slash)), false);
				for (int i = 1; i < w.Length; i++)
					if (child.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + w[i], true)) is Renderer r)
						r.sharedMaterial = new Material(Shader.Find("Diffuse"));
			}
			return go;
		}

		internal static Object Cached(Dictionary<string, Object> loaded, string key, string file, Func<byte[]> read) {
			if (!loaded.TryGetValue(key, out Object o) || o == null) loaded[key] = o = Make(file, read());
			return o;
		}

		internal static byte[] Read(ZipArchiveEntry e) {
			MemoryStream m = new MemoryStream();
			using (Stream s = e.Open()) s.CopyTo(m);
			return m.ToArray();
		}

		internal static bool Fits(string file, string name, Type type) {
			return string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)
				&& (type == null || type.IsAssignableFrom(KindOf(file)));
		}
	}

	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// <dataPath>/Resources/<path>.<ext>, the first file (by name) whose kind fits the type
		public static Object Load(string path, Type systemTypeInstance) {
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
				if (AssetFiles.Fits(f, Path.GetFileName(full), systemTypeInstance)) return AssetFiles.Cached(loaded, f, f, () => File.ReadAllBytes(f));
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() {
			// This stub only empties its own cache, so later loads build new objects and nothing
			// is freed, whereas Unity unloads the assets that nothing references.
			loaded.Clear();
			AsyncOperation op = new AsyncOperation();
			op.isDone = true;
			return op;
		}
	}

	public class AssetBundleRequest : AsyncOperation {
		public Object asset { get; internal set; }
	}

	public class AssetBundle : Object {
		ZipArchive zip;
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static AssetBundle FromBytes(byte[] data) {
			try {
				return new AssetBundle { zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read) };
			} catch (InvalidDataException) {
				return null;
			}
		}

		public Object Load(string name, Type type) {
			if (zip == null) return null;
			foreach (ZipArchiveEntry e in zip.Entries)
				if (e.Name.Length > 0 && AssetFiles.Fits(e.Name, name, type)) return AssetFiles.Cached(loaded, e.FullName, e.Name, () => AssetFiles.Read(e));
			return null;
		}

		public AssetBundleRequest LoadAsync(string name, Type type) {
			AssetBundleRequest r = new AssetBundleRequest();
			// In this stub the asset is loaded at once and the request is already done on return,
			// whereas Unity loads the asset in the background and may finish on a later frame.
			r.asset = Load(name, type);
			r.isDone = true;
			return r;
		}

		public void Unload(bool unloadAllLoadedObjects) {
			if (unloadAllLoadedObjects)
				foreach (Object o in loaded.Values)
					if (o != null) Object.Destroy(o);
			loaded.Clear();
			if (zip != null) zip.Dispose();
			zip = null;
		}
	}
}
