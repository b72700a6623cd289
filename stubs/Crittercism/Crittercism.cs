// Stand-in for the Crittercism crash reporter's Crittercism (crash-reporting SDK): with no network no crash report is sent, and nothing keeps what one would carry.
public static class Crittercism
{
	public static void SetUsername( string username )
	{
	}
}
