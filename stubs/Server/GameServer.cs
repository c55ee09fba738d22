// Stand-in for the game server: HTTP on loopback and the Phoenix protocol (see src/api/Phoenix.cs).
// POST /rpc answers the calls of api.R; GET /time the unix seconds; GET /assets/index.json (?v= its hash) and
// /assets/files/<path> the downloadable assets (every file of the data folder but server/).
// processPayment refuses: the store is unpaid here. Only a test's own call (PayForTest) lets a store receipt pay.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using utils.SimpleJSON;

namespace server
{
	public class GameServer : IDisposable
	{
		static readonly string[] Resolutions = { "hd", "xhd", "xxhd", "xxxhd" };

		readonly string _dataFolder;
		readonly Players _players;
		readonly Missions _missions;
		readonly object _lock = new object();
		HttpListener _listener;
		Thread _thread;

		public GameServer(string dataFolder, string playersFile)
		{
			_dataFolder = Path.GetFullPath(dataFolder);
			_players = new Players(_dataFolder, playersFile);
			_missions = new Missions(_dataFolder, _players);
		}

		// The base URL, e.g. http://localhost:8080 (no trailing slash).
		public string Url { get; private set; }

		// A call whose "version" is lower than this gets the error Phoenix.ClientOutdated; null: any version.
		public string MinVersion { get; set; }

		// Set by a test only: processPayment then gives the billing its receipt names.
		public bool PayForTest { get; set; }

		// A copy of the player's state {items: [...], name}, or null for an unknown userId.
		public JSONNode StateOf(string userId)
		{
			lock (_lock)
			{
				return _players.StateOf(userId);
			}
		}

		public void Start(int port = 0)
		{
			_listener = new HttpListener();
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint) probe.LocalEndpoint).Port;
				probe.Stop();
			}
			_listener.Prefixes.Add("http://localhost:" + port + "/");
			_listener.Start();
			Url = "http://localhost:" + port;
			_thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
			_thread.Start();
		}

		public void Stop()
		{
			if (_listener == null)
			{
				return;
			}
			_listener.Close();
			_listener = null;
		}

		public void Dispose()
		{
			Stop();
		}

		void Listen()
		{
			var listener = _listener;
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			try
			{
				var request = context.Request;
				var path = request.Url.AbsolutePath;
				if (request.HttpMethod == "POST" && path == "/rpc")
				{
					string body;
					using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
					{
						body = reader.ReadToEnd();
					}
					Write(context, 200, "application/json", Encoding.UTF8.GetBytes(Rpc(body)));
				}
				else if (request.HttpMethod == "GET" && path == "/time")
				{
					Write(context, 200, "text/plain", Encoding.UTF8.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()));
				}
				else if (request.HttpMethod == "GET" && path == "/assets/index.json")
				{
					Write(context, 200, "application/json", Encoding.UTF8.GetBytes(AssetIndex().ToString()));
				}
				else if (request.HttpMethod == "GET" && path.StartsWith("/assets/files/"))
				{
					var file = AssetFile(Uri.UnescapeDataString(path.Substring("/assets/files/".Length)));
					if (file == null)
					{
						Write(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
					}
					else
					{
						Write(context, 200, "application/octet-stream", File.ReadAllBytes(file));
					}
				}
				else
				{
					Write(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				}
			}
			catch (Exception e)
			{
				try
				{
					Write(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
				}
				catch (Exception)
				{
				}
			}
		}

		static void Write(HttpListenerContext context, int status, string contentType, byte[] bytes)
		{
			var response = context.Response;
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		// The protocol: {"method", "params", "version", "userId"?, "secret"?} -> {"result", "state"?} or {"error"}.
		// The answer is written out under the lock: its nodes are the player's own.
		string Rpc(string body)
		{
			try
			{
				JSONNode request;
				try
				{
					request = JSON.Parse(body);
				}
				catch (Exception)
				{
					throw new RpcException(400, "the body is not JSON");
				}
				if (MinVersion != null && CompareVersions(request["version"].Value, MinVersion) < 0)
				{
					throw new RpcException(api.Phoenix.ClientOutdated, "this version of the client is too old");
				}
				var method = request["method"].Value;
				var prms = request["params"];
				lock (_lock)
				{
					var answer = new JSONObject();
					var anonymous = method == "indexer" || method == "register" || method == "wipe";
					var player = anonymous ? null : _players.Authorize(request["userId"].Value, request["secret"].Value);
					_players.BeginCall(player);
					try
					{
						answer.Add("result", Call(method, prms, player));
					}
					catch (Exception)
					{
						_players.FailCall();
						throw;
					}
					var state = _players.EndCall();
					if (state != null)
					{
						answer.Add("state", state);
					}
					return answer.ToString();
				}
			}
			catch (RpcException e)
			{
				return Error(e.Code, e.Message).ToString();
			}
			catch (Exception e)
			{
				return Error(500, e.Message).ToString();
			}
		}

		JSONNode Call(string method, JSONNode prms, Player player)
		{
			switch (method)
			{
				case "indexer":
				case "clientStat":
					return Indexer();
				case "register":
					return _players.Register();
				case "wipe":
					return _players.Wipe(prms["userId"].Value);
				case "auth":
					return _players.Auth(player);
				case "changeName":
					return _players.ChangeName(player, prms["name"].Value);
				case "getBillings":
					return _players.Billings();
				case "heroUpgrade":
					return _players.HeroUpgrade(player, prms["heroId"].AsInt);
				case "heroTierUpgrade":
					return _players.HeroTierUpgrade(player, prms["heroId"].AsInt);
				case "heroBuy":
					return _players.HeroBuy(player, prms["heroId"].AsInt);
				case "heroSkillUpgrade":
					return _players.HeroSkillUpgrade(player, prms["skillId"].AsInt);
				case "questComplete":
					return _players.QuestComplete(player, prms["typeId"].AsInt);
				case "collectionUpgrade":
					return _players.CollectionUpgrade(player, prms["typeId"].AsInt);
				case "shopBuy":
					return _players.ShopBuy(player, prms["typeId"].AsInt);
				case "foodBuy":
					return _players.FoodBuy(player, prms["amount"].AsInt);
				case "getTop":
					return _players.Top(player, prms["type"].Value, prms["previous"].AsBool);
				case "missionStart":
					return _missions.Start(player, prms["missionId"].AsInt, prms["heroes"]);
				case "missionEnd":
					return _missions.End(player, prms["attemptId"].AsInt, prms["moves"]);
				case "processPayment":
					if (!PayForTest)
					{
						throw new RpcException(402, "the store is unpaid here");
					}
					return _players.ProcessPayment(player, prms["receipt"].Value);
				case "attachFacebook":
					return new JSONBool(false);
				case "test":
					return Players.Result(true);
				default:
					throw new RpcException(404, "unknown method " + method);
			}
		}

		static JSONObject Error(long code, string message)
		{
			var error = new JSONObject();
			error.Add("code", new JSONNumber(code));
			error.Add("message", message);
			var answer = new JSONObject();
			answer.Add("error", error);
			return answer;
		}

		// Dotted numbers compared part by part, a missing part as 0; anything else as text.
		static int CompareVersions(string a, string b)
		{
			var pa = (a ?? "").Split('.');
			var pb = b.Split('.');
			for (var i = 0; i < Math.Max(pa.Length, pb.Length); i++)
			{
				var sa = i < pa.Length ? pa[i] : "0";
				var sb = i < pb.Length ? pb[i] : "0";
				int na, nb;
				var c = int.TryParse(sa, out na) && int.TryParse(sb, out nb) ? na.CompareTo(nb) : string.CompareOrdinal(sa, sb);
				if (c != 0)
				{
					return c;
				}
			}
			return 0;
		}

		JSONNode Indexer()
		{
			var version = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(AssetIndex().ToString())));
			var byResolution = new JSONObject();
			foreach (var resolution in Resolutions)
			{
				var entry = new JSONObject();
				entry.Add("index", Url + "/assets/index.json?v=" + version);
				entry.Add("relative", Url + "/assets/files");
				byResolution.Add(resolution, entry);
			}
			var answer = new JSONObject();
			answer.Add("indexerByResolution", byResolution);
			return answer;
		}

		JSONNode AssetIndex()
		{
			var files = new JSONArray();
			var names = new List<string>();
			foreach (var file in Directory.GetFiles(_dataFolder, "*", SearchOption.AllDirectories))
			{
				var name = Path.GetRelativePath(_dataFolder, file).Replace(Path.DirectorySeparatorChar, '/');
				if (!name.StartsWith("server/"))
				{
					names.Add(name);
				}
			}
			names.Sort(string.CompareOrdinal);
			foreach (var name in names)
			{
				var path = Path.Combine(_dataFolder, name);
				var entry = new JSONObject();
				entry.Add("name", name);
				using (var md5 = MD5.Create())
				{
					using (var stream = File.OpenRead(path))
					{
						entry.Add("hash", Convert.ToHexString(md5.ComputeHash(stream)).ToLowerInvariant());
					}
				}
				entry.Add("remoteRelativePath", string.Join("/", Array.ConvertAll(name.Split('/'), Uri.EscapeDataString)));
				entry.Add("size", new JSONNumber(new FileInfo(path).Length));
				files.Add(entry);
			}
			var index = new JSONObject();
			index.Add("files", files);
			return index;
		}

		// The file under the data folder (not under server/) for a relative path, or null.
		string AssetFile(string relative)
		{
			var root = _dataFolder + Path.DirectorySeparatorChar;
			var full = Path.GetFullPath(Path.Combine(_dataFolder, relative));
			if (!full.StartsWith(root) || full.StartsWith(root + "server" + Path.DirectorySeparatorChar) || !File.Exists(full))
			{
				return null;
			}
			return full;
		}
	}

	public class RpcException : Exception
	{
		public readonly long Code;

		public RpcException(long code, string message) : base(message)
		{
			Code = code;
		}
	}
}
