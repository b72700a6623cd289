using System;
using UnityEngine;

/// <summary>
/// The build's settings. Those that depend on where the game runs are read once from environment
/// variables (GAME_*), with defaults for a game run on this machine against the local game server.
/// Being static fields, tests may change them.
/// </summary>
public static class AppConfig
{
	public static string clientVersion = Application.version;
	public static string buildDate = "local";
	public static string buildHash = "local";
	/// <summary>
	/// The name of the environment the build targets, sent with reports and shown in the settings.
	/// </summary>
	public static string specName = Setting("GAME_SPEC", "local");

	/// <summary>
	/// The client-os the server is told: a ClientOS name.
	/// </summary>
	public static string clientOS = (Application.platform == RuntimePlatform.IPhonePlayer ? ClientOS.apple : ClientOS.google).ToString();

	/// <summary>
	/// The game server: this machine unless GAME_SERVER_HOST says otherwise, on GAME_SERVER_PORT.
	/// </summary>
	public static string serverHost = Setting("GAME_SERVER_HOST", "127.0.0.1");
	public static int serverPort = int.Parse(Setting("GAME_SERVER_PORT", "8080"));
	public static string serverUrl = "http://" + serverHost + ":" + serverPort;

	public static bool skipTutorial = Setting("GAME_SKIP_TUTORIAL", "false") == "true";
	public static bool showDebugButton = Setting("GAME_DEBUG", "false") == "true";
	/// <summary>
	/// Errors shown with their debug code instead of the player's message.
	/// </summary>
	public static bool verboseErrors = showDebugButton;
	/// <summary>
	/// Every analytics event written to the log.
	/// </summary>
	public static bool traceAnalytics = showDebugButton;

	public static bool logAssetBundles = showDebugButton;
	public static int networkRetries = 3;
	public static bool compressedAssetBundles = true;

	/// <summary>
	/// The sign-in, billing and tracking services are used in their test (sandbox) environment.
	/// </summary>
	public static bool LCDSandbox = true;
	public static string adjustAppToken = Setting("GAME_ADJUST_APP_TOKEN", "");

	private static string Setting(string name, string defaultValue)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? defaultValue : value;
	}
}
