// Stand-in for UnityEngine.SystemInfo (Unity engine API): describes the machine the stand-in runs on.
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "Stand-in device"; }
		}

		public static string operatingSystem
		{
			get { return RuntimeInformation.OSDescription; }
		}

		public static string deviceUniqueIdentifier
		{
			get { return "standin-" + System.Environment.MachineName; }
		}
	}
}
