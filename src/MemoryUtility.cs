using System;

public static class MemoryUtility
{
	/// <summary>
	/// Frees the memory held by objects no longer used, as the game does when it goes to the
	/// background or runs short of memory.
	/// </summary>
	public static void ReleaseMemoryCache()
	{
		long before = GC.GetTotalMemory(false);
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Log.Info("MemoryUtility: released {0} KB", (before - GC.GetTotalMemory(false)) / 1024);
	}
}
