// Stand-in for the Crittercism crash reporter's CrittercismInit (crash-reporting SDK): starts the reporter (nothing to start), as a coroutine the game waits for.
using System.Collections;

public static class CrittercismInit
{
	public static IEnumerator Init()
	{
		yield break;
	}
}
