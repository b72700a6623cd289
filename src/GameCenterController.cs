using UnityEngine;

/// <summary>
/// Signs the player in to the platform's game service (Game Center, on iOS only).
/// </summary>
public class GameCenterController : Singleton<GameCenterController>
{
	private bool authenticationRequested;

	/// <summary>
	/// Asks for sign-in the first time it is called; later calls, and platforms without the
	/// service, do nothing, so it is safe to call on every start.
	/// </summary>
	public void AuthenticateFirstTime()
	{
		if (authenticationRequested)
		{
			return;
		}
		authenticationRequested = true;

		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			Log.Info("GameCenterController: no game service on {0}", Application.platform);
			return;
		}
		// No Game Center client is part of this build.
		Log.Warning("GameCenterController: Game Center is not available in this build");
	}
}
