// Stand-in for the game's web API: serves the count master, advertisements, announcements and their images on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

static class Program
{
	const string CountPath = "/ja/puzzleAndTales/set/count/master";

	static JsonObject data;
	static long count;
	static string prefix;
	static readonly Dictionary<string, int[]> images = new Dictionary<string, int[]>();	// name -> width, height

	/// <summary>Usage: Server [--port] PORT (else env API_SERVER_PORT, else 8787; 0 = a free port).</summary>
	static int Main(string[] args)
	{
		string portText = args.Length >= 2 && args[0] == "--port" ? args[1]
			: args.Length == 1 ? args[0] : Environment.GetEnvironmentVariable("API_SERVER_PORT");
		int port = 8787;
		if (!string.IsNullOrEmpty(portText) && (!int.TryParse(portText, out port) || port < 0 || port > 65535))
		{
			Console.Error.WriteLine("usage: Server [--port] PORT   (0 = pick a free port; env API_SERVER_PORT)");
			return 2;
		}

		string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"));
		data = JsonNode.Parse(text, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
		count = (long)data["count"];
		foreach (var ad in data["advertise"].AsObject())
		{
			images["ad_" + ad.Key] = Size(ad.Value);
		}
		foreach (var list in data["announcement"].AsObject())
		{
			foreach (JsonNode item in list.Value.AsArray())
			{
				images[(string)item["image"]] = Size(item);
			}
		}

		HttpListener listener;
		try { listener = Listen(port); }
		catch (HttpListenerException e)
		{
			Console.Error.WriteLine("cannot listen on " + prefix + ": " + e.Message);
			return 1;
		}
		Console.WriteLine("Listening on " + prefix);
		// Ctrl+C or SIGTERM stops the loop at once.
		var signals = new List<PosixSignalRegistration>();
		foreach (PosixSignal signal in new[] { PosixSignal.SIGINT, PosixSignal.SIGTERM })
		{
			signals.Add(PosixSignalRegistration.Create(signal, c => { c.Cancel = true; listener.Stop(); }));
		}
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { break; }
			Task.Run(() => Handle(context));
		}
		GC.KeepAlive(signals);
		return 0;
	}

	static int[] Size(JsonNode entry)
	{
		JsonArray size = entry["image_size"] as JsonArray;
		return size == null ? new[] { 64, 64 } : new[] { (int)size[0], (int)size[1] };
	}

	/// <summary>Starts listening on loopback; for port 0 asks the system for a free port first.</summary>
	static HttpListener Listen(int port)
	{
		for (int attempt = 0; ; attempt++)
		{
			int p = port;
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				p = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			var listener = new HttpListener();
			prefix = "http://127.0.0.1:" + p + "/";
			listener.Prefixes.Add(prefix);
			try
			{
				listener.Start();
				return listener;
			}
			catch (HttpListenerException) when (port == 0 && attempt < 10)
			{
				// The probed port was taken in between: try another.
			}
		}
	}

	static void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath;
		string root = request.Url.GetLeftPart(UriPartial.Authority);
		int status = 200;
		string type = "application/json";
		byte[] body;
		try
		{
			if (path == CountPath)
			{
				// A POST without Content-Length gets 411 from HttpListener itself: do not count it.
				body = request.HttpMethod != "POST" ? Error(status = 405, "use POST")
					: request.Headers["Content-Length"] == null && request.Headers["Transfer-Encoding"] == null ? Error(status = 411, "Content-Length required")
					: Json(new JsonObject { ["count"] = Interlocked.Increment(ref count) });
			}
			else if (path == "/api/advertise" || path == "/api/announcement")
			{
				string code = request.QueryString["code"];
				if (request.HttpMethod != "GET")
				{
					body = Error(status = 405, "use GET");
				}
				else if (!int.TryParse(code, out int number))
				{
					body = Error(status = 400, "code must be an integer");
				}
				else
				{
					code = number.ToString();
					body = Json(path == "/api/advertise" ? Advertise(code, root) : Announcement(code, root));
				}
			}
			else if (path.StartsWith("/images/") && path.EndsWith(".png") && images.ContainsKey(path.Substring(8, path.Length - 12)))
			{
				int[] size = images[path.Substring(8, path.Length - 12)];
				int colour = 0;
				foreach (char ch in path) colour = colour * 31 + ch;	// a stable colour per image
				body = Png(size[0], size[1], colour);
				type = "image/png";
			}
			else
			{
				body = Error(status = 404, "not found");
			}
		}
		catch (Exception e)
		{
			body = Error(status = 500, e.Message);
		}

		try
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
		catch (Exception)
		{
			// The client went away.
		}
		Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status);
	}

	/// <summary>{found_count: 1, application_link: {image, failover_url, destination_application_map{code}}}, or found_count 0.</summary>
	static JsonObject Advertise(string code, string root)
	{
		JsonNode ad = data["advertise"][code];
		if (ad == null)
		{
			return new JsonObject { ["found_count"] = 0 };
		}
		return new JsonObject
		{
			["found_count"] = 1,
			["application_link"] = new JsonObject
			{
				["image"] = root + "/images/ad_" + code + ".png",
				["failover_url"] = (string)ad["failover_url"],
				["destination_application_map"] = new JsonObject { ["code"] = (string)ad["code"] },
			},
		};
	}

	/// <summary>{found_count: n, announcement_list: [{image, url_app, url_web}]}.</summary>
	static JsonObject Announcement(string code, string root)
	{
		var list = new JsonArray();
		foreach (JsonNode item in (data["announcement"][code] as JsonArray) ?? new JsonArray())
		{
			list.Add(new JsonObject
			{
				["image"] = root + "/images/" + (string)item["image"] + ".png",
				["url_app"] = (string)item["url_app"],
				["url_web"] = (string)item["url_web"],
			});
		}
		return new JsonObject { ["found_count"] = list.Count, ["announcement_list"] = list };
	}

	static byte[] Json(JsonNode node)
	{
		return Encoding.UTF8.GetBytes(node.ToJsonString());
	}

	static byte[] Error(int status, string message)
	{
		return Json(new JsonObject { ["error"] = message, ["status"] = status });
	}

	/// <summary>A valid PNG of one solid colour (8-bit RGB).</summary>
	static byte[] Png(int width, int height, int colour)
	{
		var pixels = new MemoryStream();
		using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
		{
			byte[] row = new byte[1 + width * 3];	// filter byte 0, then RGB
			for (int x = 0; x < width; x++)
			{
				row[1 + x * 3] = (byte)(colour >> 16);
				row[2 + x * 3] = (byte)(colour >> 8);
				row[3 + x * 3] = (byte)colour;
			}
			for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
		}
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		byte[] header = new byte[13];
		BigEndian(header, 0, width);
		BigEndian(header, 4, height);
		header[8] = 8;	// bit depth
		header[9] = 2;	// colour type RGB
		Chunk(png, "IHDR", header);
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream s, string type, byte[] payload)
	{
		byte[] b = new byte[12 + payload.Length];
		BigEndian(b, 0, payload.Length);
		Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
		payload.CopyTo(b, 8);
		uint crc = 0xFFFFFFFF;
		for (int i = 4; i < 8 + payload.Length; i++)
		{
			crc ^= b[i];
			for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
		}
		BigEndian(b, 8 + payload.Length, (int)~crc);
		s.Write(b, 0, b.Length);
	}

	static void BigEndian(byte[] b, int at, int v)
	{
		b[at] = (byte)(v >> 24);
		b[at + 1] = (byte)(v >> 16);
		b[at + 2] = (byte)(v >> 8);
		b[at + 3] = (byte)v;
	}
}
