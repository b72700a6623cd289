using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Common.Singleton
{
	/// <summary>
	/// Keeps the scene's disposable singletons so that a scene leaving can drop them all at once.
	/// </summary>
	public static class DisposableSingletonManager
	{
		private static readonly List<MonoBehaviour> singletons = new List<MonoBehaviour>();
		private static int disposedFrame = -1;

		public static void Register(MonoBehaviour singleton)
		{
			if (!singletons.Contains(singleton))
			{
				singletons.Add(singleton);
			}
			disposedFrame = -1;
		}

		/// <summary>
		/// Destroys every disposable singleton; until the next frame none is created again, so the scene's
		/// other objects, ending, find them gone.
		/// </summary>
		public static void RemoveAllDisposableSingletons()
		{
			foreach (MonoBehaviour singleton in singletons)
			{
				if (singleton != null)
				{
					Object.Destroy(singleton.gameObject);
				}
			}
			singletons.Clear();
			disposedFrame = Time.frameCount;
		}

		public static bool IsDisposing()
		{
			return disposedFrame == Time.frameCount;
		}
	}
}
