using UnityEngine;

/// <summary>
/// Watches the memory the game uses and releases the cache when it grows past the limit.
/// </summary>
public class MemoryUtilityManager : Singleton<MemoryUtilityManager>
{
	/// <summary>
	/// Seconds between two looks at the memory.
	/// </summary>
	private const float CHECK_INTERVAL = 10f;
	private const long MEMORY_LIMIT_BYTES = 512L * 1024 * 1024;

	private float nextCheckTime;

	private void Update()
	{
		if (Time.unscaledTime < nextCheckTime)
		{
			return;
		}
		nextCheckTime = Time.unscaledTime + CHECK_INTERVAL;

		if (System.GC.GetTotalMemory(false) > MEMORY_LIMIT_BYTES)
		{
			MemoryUtility.ReleaseMemoryCache();
		}
	}
}
