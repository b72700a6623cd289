// Stand-in for the game's server: an HTTP server on 127.0.0.1 that answers the calls of the game's SessionManager.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Thrift.Protocol;

/// <summary>
/// The server's HTTP side. Each call is a POST to "/" + the call's name whose body is the Thrift binary
/// of its request; the answer's body is the Thrift binary of the response the client expects (or of an
/// Error, with the "success" header "false"), with the headers the client reads: "ts" (server time in
/// ms), "success", the session cookie ("Set-Cookie: sid=...") and the data model's "dm-version",
/// "dm-hash" and "dm-url". GET /datamodel hands the data model file. A request whose LCD token is
/// missing or expired gets 401. One request is handled at a time.
/// </summary>
public static class GameServer
{
	public const string DataModelPath = "/datamodel";

	static HttpListener listener;
	static Thread loop;
	static DataModelSource dataModel;
	static Player player;

	/// <summary>
	/// The server's base address, such as http://127.0.0.1:8090.
	/// </summary>
	public static string Address { get; private set; }

	/// <summary>
	/// The one player the server keeps (null while stopped).
	/// </summary>
	public static Player Player
	{
		get { return player; }
	}

	/// <summary>
	/// The one player's profile, as the server holds it (null before the first login).
	/// </summary>
	public static UserProfile profile
	{
		get { return player == null ? null : player.profile; }
	}

	/// <summary>
	/// The port of the game's AppConfig.serverUrl, so both sides agree by default.
	/// </summary>
	public static int DefaultPort()
	{
		return new Uri(AppConfig.serverUrl).Port;
	}

	/// <summary>
	/// Starts listening on 127.0.0.1:port, in this process. dataFolder holds datamodel.bytes and
	/// datamodel.config (null: the game's StreamingAssets); without them no data model is handed.
	/// </summary>
	public static void Start(int port, string dataFolder = null)
	{
		if (listener != null)
		{
			throw new InvalidOperationException("The game server is already running on " + Address);
		}
		dataModel = new DataModelSource(dataFolder ?? UnityEngine.Application.streamingAssetsPath);
		player = new Player(dataModel);
		Player.clockAhead = 0;
		Address = "http://127.0.0.1:" + port;
		listener = new HttpListener();
		listener.Prefixes.Add(Address + "/");
		listener.Start();
		loop = new Thread(Listen);
		loop.IsBackground = true;
		loop.Name = "GameServer";
		loop.Start();
	}

	/// <summary>
	/// Stops listening and forgets the player.
	/// </summary>
	public static void Stop()
	{
		if (listener == null)
		{
			return;
		}
		listener.Close();
		loop.Join(5000);
		listener = null;
		loop = null;
		player = null;
	}

	static void Listen()
	{
		HttpListener current = listener;
		while (current.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = current.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	static void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		HttpListenerResponse response = context.Response;
		string name = request.Url.AbsolutePath.Trim('/');

		if (request.HttpMethod == "GET" && request.Url.AbsolutePath == DataModelPath)
		{
			byte[] file = dataModel.bytes;
			if (file == null)
			{
				response.StatusCode = 404;
				response.Close();
				return;
			}
			response.ContentType = "application/octet-stream";
			response.Close(file, false);
			return;
		}

		if (!LCDTokenValid(request.Headers["lcd-token"]))
		{
			response.StatusCode = 401;
			response.Close();
			return;
		}

		byte[] body;
		using (MemoryStream stream = new MemoryStream())
		{
			request.InputStream.CopyTo(stream);
			body = stream.ToArray();
		}

		TBase answer;
		bool success = true;
		try
		{
			answer = Calls.Handle(player, name, body, SessionId(request.Headers["Cookie"]));
		}
		catch (CallError e)
		{
			answer = new Error(e.code, e.Message);
			success = false;
		}

		response.ContentType = "application/x-thrift";
		response.AddHeader("ts", Player.Now.ToString());
		response.AddHeader("success", success ? "true" : "false");
		if (player.sessionId != null)
		{
			response.AppendHeader("Set-Cookie", "sid=" + player.sessionId);
		}
		if (dataModel.config != null)
		{
			response.AddHeader("dm-version", dataModel.config.version.ToString());
			if (!string.IsNullOrEmpty(dataModel.config.hash))
			{
				response.AddHeader("dm-hash", dataModel.config.hash);
			}
			response.AddHeader("dm-url", Address + DataModelPath);
		}
		response.Close(ThriftUtility.SerializeBinary(answer), false);
	}

	/// <summary>
	/// The session id in a "sid=..." cookie, or null.
	/// </summary>
	static string SessionId(string cookie)
	{
		if (string.IsNullOrEmpty(cookie))
		{
			return null;
		}
		foreach (string part in cookie.Split(';'))
		{
			string trimmed = part.Trim();
			if (trimmed.StartsWith("sid="))
			{
				return trimmed.Substring(4);
			}
		}
		return null;
	}

	/// <summary>
	/// A token in three dot-separated parts whose payload's "exp" (seconds) is not past. The
	/// signature is not checked: the platform's sign-in is itself a stand-in.
	/// </summary>
	static bool LCDTokenValid(string token)
	{
		if (string.IsNullOrEmpty(token))
		{
			return false;
		}
		string[] parts = token.Split('.');
		if (parts.Length < 3)
		{
			return false;
		}
		try
		{
			string payload = parts[1].Replace('-', '+').Replace('_', '/');
			payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
			long expires = Convert.ToInt64(json["exp"].ToString());
			return expires > DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
		catch (Exception)
		{
			return false;
		}
	}
}
