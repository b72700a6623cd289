// Stand-in for the Crittercism crash reporter's Crittercism (crash-reporting SDK): holds what a crash report would carry; with no network none is sent.
public static class Crittercism
{
	public static bool IsInitialized { get; private set; }

	/// <summary>
	/// The name that crash reports carry.
	/// </summary>
	public static string Username { get; private set; }

	public static void SetUsername( string username )
	{
		Username = username;
	}

	internal static void Initialize()
	{
		IsInitialized = true;
	}
}
