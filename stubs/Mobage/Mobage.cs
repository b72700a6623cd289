// Stand-in for the Mobage SDK's Mobage.Mobage (platform SDK): takes its settings; with no network its UI never opens.
using System;

namespace Mobage
{
	public static class Mobage
	{
		public class MobageUIVisibleNotification
		{
			public bool visible;
		}

		/// <summary>
		/// Raised when the Mobage UI opens or closes; it never opens here.
		/// </summary>
		public static event Action<MobageUIVisibleNotification> MobageUIVisible;

		public static bool IsInitialized { get; private set; }

		public static ServerEnvironment serverEnvironment { get; private set; }

		public static string appId { get; private set; }

		public static string appVersion { get; private set; }

		public static void initializeMobageWithStandardParameters( ServerEnvironment serverEnvironment, string appId, string appVersion, string consumerKey, string consumerSecret )
		{
			Mobage.serverEnvironment = serverEnvironment;
			Mobage.appId = appId;
			Mobage.appVersion = appVersion;
			IsInitialized = true;
		}
	}
}
