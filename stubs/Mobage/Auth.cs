// Stand-in for the Mobage SDK's Mobage.Auth (platform SDK): login and logout notifications; with no network no one logs in or out.
using System;

namespace Mobage
{
	public static class Auth
	{
		public class UserLoginNotification
		{
		}

		public class UserLogoutNotification
		{
		}

		public static event Action<UserLoginNotification> UserLogin;

		public static event Action<UserLogoutNotification> UserLogout;
	}
}
