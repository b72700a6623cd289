// Stand-in for UnityEngine.Handheld (Unity engine API): the device's vibrator and movie player; nothing shakes or plays, the vibrations are counted and the calls logged.
namespace UnityEngine
{
	public static class Handheld
	{
		/// <summary>
		/// How many times the game asked the device to vibrate.
		/// </summary>
		public static int vibrationCount { get; private set; }

		public static void Vibrate()
		{
			vibrationCount++;
			Debug.Log( "Handheld.Vibrate" );
		}

		/// <summary>
		/// On a device the player stops until the movie ends; with no screen the movie ends at once.
		/// </summary>
		public static bool PlayFullScreenMovie( string path, Color bgColor, FullScreenMovieControlMode controlMode )
		{
			Debug.Log( "Handheld.PlayFullScreenMovie: " + path );
			return true;
		}
	}
}
