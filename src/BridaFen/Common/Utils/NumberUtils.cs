using UnityEngine;

namespace BridaFen.Common.Utils
{
	public static class NumberUtils
	{
		/// <summary>
		/// The value, or the fallback when the value is (about) zero, so it can always be divided by.
		/// </summary>
		public static float SecureDivisor(float value, float fallback)
		{
			return Mathf.Approximately(value, 0f) ? fallback : value;
		}
	}
}
