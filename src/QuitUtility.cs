using UnityEngine;

public static class QuitUtility
{
	/// <summary>
	/// Closes the game.
	/// </summary>
	public static void Quit()
	{
		Log.Info("QuitUtility: quitting the game");
		Application.Quit();
	}
}
