// Stand-in for UnityEngine.Time (Unity engine API): game time advanced by the stand-in engine a fixed 1/60 s each frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Advances by the fixed frame time each frame, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			// No timeScale exists here, so deltaTime always equals unscaledDeltaTime.
			deltaTime = Engine.FrameTime;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			unscaledTime += unscaledDeltaTime;
			realtimeSinceStartup += unscaledDeltaTime;
		}

		internal static void Reset()
		{
			frameCount = 0;
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
		}
	}
}
