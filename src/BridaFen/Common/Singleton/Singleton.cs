using UnityEngine;

namespace BridaFen.Common.Singleton
{
	/// <summary>
	/// A manager that lives for the whole game, created on first use.
	/// </summary>
	public class Singleton<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
	{
		/// <summary>
		/// Creates the instance now if it doesn't exist yet, so its Awake runs at a known moment.
		/// </summary>
		public static T Instantiate()
		{
			return instance;
		}
	}
}
