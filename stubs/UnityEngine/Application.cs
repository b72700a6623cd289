// Stand-in for UnityEngine.Application (Unity engine API): paths the host sets, the player's state, and scene loading through Engine's builders.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Reports a running Android player outside the editor; paths are set by the host or found on
	/// first use, and level loads are queued for Engine's frame loop.
	/// </summary>
	public static class Application
	{
		static string persistentPath;
		static string streamingPath;

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		/// <summary>
		/// The stand-in runs outside any store: no genuine check can pass.
		/// </summary>
		public static bool genuine
		{
			get { return false; }
		}

		public static bool genuineCheckAvailable
		{
			get { return true; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;

		public static NetworkReachability internetReachability { get; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static string version { get; } = "1.0";

		/// <summary>
		/// The last URL the game asked to open; nothing is opened.
		/// </summary>
		public static string lastOpenedURL { get; private set; }

		public static string persistentDataPath
		{
			get
			{
				if( persistentPath == null )
					persistentDataPath = Path.Combine( Path.GetTempPath(), "game-persistent" );
				return persistentPath;
			}
			set
			{
				persistentPath = value;
				Directory.CreateDirectory( value );
			}
		}

		public static string streamingAssetsPath
		{
			get { return streamingPath ?? ( streamingPath = FindStreamingAssets() ); }
			set { streamingPath = value; }
		}

		static string FindStreamingAssets()
		{
			for( DirectoryInfo dir = new DirectoryInfo( AppContext.BaseDirectory ); dir != null; dir = dir.Parent )
			{
				if( File.Exists( Path.Combine( dir.FullName, "Game.csproj" ) ) )
					return Path.Combine( dir.FullName, "StreamingAssets" );
			}
			return Path.Combine( Directory.GetCurrentDirectory(), "StreamingAssets" );
		}

		public static string loadedLevelName
		{
			get { return Engine.CurrentScene; }
		}

		public static void LoadLevel( string name )
		{
			Engine.LoadScene( name, false );
		}

		public static void LoadLevelAdditive( string name )
		{
			Engine.LoadScene( name, true );
		}

		public static void OpenURL( string url )
		{
			lastOpenedURL = url;
			Debug.Log( "OpenURL: " + url );
		}

		/// <summary>
		/// Unity ends the player here; this stub only logs the call.
		/// </summary>
		public static void Quit()
		{
			Debug.Log( "Application.Quit" );
		}
	}
}
