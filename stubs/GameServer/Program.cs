// Stand-in for the game's server: the program that starts it (see GameServer).
using System;
using System.IO;
using System.Threading;

/// <summary>
/// Starts the server on 127.0.0.1 and runs until stopped (Ctrl+C or the process ending).
/// Settings: the port from "--port N" or GAME_SERVER_PORT (default: the port of AppConfig.serverUrl);
/// the folder of the data model it hands from "--data DIR" or GAME_SERVER_DATA (default: the game's
/// StreamingAssets). "--make-data DIR" instead writes the data model into DIR (see DataModelMaker) and exits.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int make = Array.IndexOf(args, "--make-data");
		if (make >= 0)
		{
			string folder = make + 1 < args.Length ? args[make + 1] : UnityEngine.Application.streamingAssetsPath;
			DataModelMaker.Make(folder);
			Console.WriteLine("Data model version " + DataModelMaker.Version + " written to " + Path.GetFullPath(folder));
			return 0;
		}

		int port = GameServer.DefaultPort();
		string dataFolder = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
		string portSetting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port")
			{
				portSetting = args[i + 1];
			}
			else if (args[i] == "--data")
			{
				dataFolder = args[i + 1];
			}
		}
		if (!string.IsNullOrEmpty(portSetting) && !int.TryParse(portSetting, out port))
		{
			Console.Error.WriteLine("Not a port: " + portSetting);
			return 2;
		}

		ManualResetEvent stopped = new ManualResetEvent(false);
		Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
		{
			e.Cancel = true;
			stopped.Set();
		};
		GameServer.Start(port, dataFolder);
		Console.WriteLine("Game server stand-in listening on " + GameServer.Address);
		stopped.WaitOne();
		GameServer.Stop();
		return 0;
	}
}
