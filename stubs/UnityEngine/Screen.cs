// Stand-in for UnityEngine.Screen (Unity engine API): a landscape phone screen of a fixed size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; } = 1280;
		public static int height { get; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
