// Stand-in for the game's ad/gift server (ads.example:8080/ads-server/): answers the ad settings, the ad list, the ad
// images and gift-code redemption from the files in its data folder, on 127.0.0.1.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
	const string Root = "/ads-server/";
	static readonly string[] GiftTypes = { "cash", "gold" };

	public readonly string dataDir;
	public int port { get; private set; }
	HttpListener listener;

	public GameServer(string dataDir = null)
	{
		this.dataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "data");
	}

	public static void Main(string[] args)
	{
		var server = new GameServer(args.Length > 1 ? args[1] : null);
		server.Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
		Console.WriteLine("GameServer on 127.0.0.1:" + server.port + " data " + server.dataDir + " (set GAME_SERVER=127.0.0.1:" + server.port + ")");
		var stop = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
		stop.WaitOne();
		server.Stop();
	}

	public int Start(int port = 0)
	{
		if (port == 0) {
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		this.port = port;
		new Thread(Serve) { IsBackground = true }.Start(listener);
		return port;
	}

	public void Stop()
	{
		listener?.Close();
		listener = null;
	}

	void Serve(object state)
	{
		var l = (HttpListener)state;
		while (l.IsListening) {
			HttpListenerContext context;
			try { context = l.GetContext(); } catch (Exception) { return; }
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		var query = context.Request.QueryString;
		string path = context.Request.Url.AbsolutePath;
		int status = 200;
		string type = "application/json";
		byte[] body;
		try {
			if (path == Root + "felad" && !string.IsNullOrEmpty(query["pname"])) {
				type = "text/plain";
				body = Encoding.UTF8.GetBytes(string.Join("\n", Lines("settings.txt")) + "\n");
			} else if (path == Root + "ads") {
				body = Encoding.UTF8.GetBytes(Ads(query["pname"]));
			} else if (path == Root + "gift") {
				body = Encoding.UTF8.GetBytes(Gift(query["code"]));
			} else if (path.StartsWith(Root + "img/") && (body = Image(path.Substring(Root.Length + 4))) != null) {
				type = "image/png";
			} else {
				status = 404;
				type = "text/plain";
				body = Encoding.UTF8.GetBytes("not found: " + path);
			}
		} catch (Exception e) {
			status = 500;
			type = "text/plain";
			body = Encoding.UTF8.GetBytes(e.Message);
		}
		try {
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		} catch (Exception) {
		}
	}

	IEnumerable<string> Lines(string file)
	{
		return File.ReadAllLines(Path.Combine(dataDir, file)).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"));
	}

	IEnumerable<string[]> Rows(string file)
	{
		return Lines(file).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).Where(f => f.Length == 3);
	}

	string Ads(string packageName)
	{
		var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
		var ads = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "ads.json")), null, options).AsArray();
		foreach (var ad in ads.Where(a => (string)a["packageName"] == packageName).ToList())
			ads.Remove(ad);
		return new JsonObject { ["code"] = 0, ["ads"] = ads }.ToJsonString();
	}

	string Gift(string code)
	{
		foreach (string[] f in Rows("gifts.txt")) {
			if (f[0] == code && Array.IndexOf(GiftTypes, f[1]) >= 0)
				return new JsonObject { ["code"] = 0, ["type"] = Array.IndexOf(GiftTypes, f[1]), ["count"] = int.Parse(f[2]) }.ToJsonString();
		}
		return new JsonObject { ["code"] = 1, ["msg"] = "unknown gift code" }.ToJsonString();
	}

	byte[] Image(string name)
	{
		foreach (string[] f in Rows("images.txt")) {
			if (f[0] == name)
				return Png(int.Parse(f[1]), int.Parse(f[2]));
		}
		return null;
	}

	static byte[] Png(int width, int height)
	{
		var pixels = new byte[(width + 1) * height];
		for (int i = 0; i < pixels.Length; i++)
			pixels[i] = i % (width + 1) == 0 ? (byte)0 : (byte)0xC0;
		var header = new byte[13];
		BinaryPrimitives.WriteInt32BigEndian(header, width);
		BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
		header[8] = 8;
		var packed = new MemoryStream();
		using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			z.Write(pixels, 0, pixels.Length);
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", header);
		Chunk(png, "IDAT", packed.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream s, string type, byte[] data)
	{
		var chunk = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		var number = new byte[4];
		BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
		s.Write(number);
		s.Write(chunk);
		uint crc = 0xFFFFFFFF;
		foreach (byte b in chunk) {
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
		}
		BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
		s.Write(number);
	}
}
