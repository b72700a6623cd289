using System.Net;
using System.Net.Sockets;

/// <summary>
/// The game server's stand-in started on a free loopback port, with the game's settings pointed at it.
/// </summary>
static class LoopbackServer
{
	internal static int Start(string dataFolder = null)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer.Start(port, dataFolder);
		AppConfig.serverUrl = GameServer.Address;
		return port;
	}
}
