// Stand-in for Unity's UnityEngine.WWW (not the engine): http(s) through HttpClient on a background task, file:// and jar:file://A!/B read at once.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		byte[] data;
		string err;
		volatile bool done;
		Texture2D tex;
		AssetBundle bundle;

		public WWW(string url) {
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
				Fetch(url);
				return;
			}
			try {
				data = ReadLocal(url);
			} catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException) {
				err = "Couldn't open file " + url;
			} catch (Exception e) {
				err = e.Message;
			}
			done = true;
		}

		static byte[] ReadLocal(string url) {
			if (url.StartsWith("jar:file://")) {
				int bang = url.IndexOf("!/");
				string archive = url.Substring(11, bang - 11), entry = url.Substring(bang + 2);
				if (Directory.Exists(archive)) return File.ReadAllBytes(Path.Combine(archive, entry));
				using (ZipArchive zip = ZipFile.OpenRead(archive)) {
					ZipArchiveEntry e = zip.GetEntry(entry);
					if (e == null) throw new FileNotFoundException(entry);
					return AssetFiles.Read(e);
				}
			}
			if (url.StartsWith("file://")) return File.ReadAllBytes(url.Substring(7));
			throw new ArgumentException("unsupported URL " + url);
		}

		// a host that is not this machine goes to GAME_SERVER, or nowhere
		void Fetch(string url) {
			try {
				Uri u = new Uri(url);
				// Any host other than this machine is sent to the GAME_SERVER host with the same
				// path and query, or fails with "network unreachable", where Unity requests the
				// given address.
				if (!u.IsLoopback) {
					string server = Environment.GetEnvironmentVariable("GAME_SERVER");
					if (string.IsNullOrEmpty(server)) throw new HttpRequestException("network unreachable");
					url = "http://" + server + u.PathAndQuery;
				}
			} catch (Exception e) {
				err = e.Message;
				done = true;
				return;
			}
			pending = Task.Run(async () => {
				try {
					using (HttpResponseMessage r = await client.GetAsync(url)) {
						data = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				} catch (Exception e) {
					err = e.Message;
				}
				done = true;
			});
		}

		// a request in flight is awaited here (bounded by the client's time-out) so that runs repeat frame for frame
		Task pending;

		/// <summary>
		/// Reading isDone blocks until a pending request ends, unlike Unity, where isDone returns
		/// at once and a download can still be in progress.
		/// </summary>
		public bool isDone { get { if (pending != null) pending.Wait(); return done; } }

		public string error { get { return done ? err : null; } }

		public byte[] bytes { get { return done ? data : null; } }

		public string text { get { return done && data != null ? AssetFiles.Text(data) : null; } }

		public Texture2D texture {
			get {
				if (tex == null && done && data != null) tex = Texture2D.FromBytes("", data);
				return tex;
			}
		}

		public void Dispose() {
			data = null;
		}

		public AssetBundle assetBundle {
			get {
				if (bundle == null && done && data != null) bundle = AssetBundle.FromBytes(data);
				return bundle;
			}
		}
	}
}
