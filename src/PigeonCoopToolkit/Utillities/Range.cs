using System;

namespace PigeonCoopToolkit.Utillities
{
	/// <summary>
	/// Provides Floating point Max and min range functionality similar to the Vector classes.
	/// </summary>
	[Serializable]
	public class Range
	{
		public float Min;
		public float Max;

		/// <summary>
		/// Determines if the range contains the supplied value
		/// </summary>
		/// <param name="value">The value to check for</param>
		/// <returns>Returns true if <paramref name="value"/> is within the range inclusive, false if not.</returns>
		public bool WithinRange(float value)
		{
			// Both bounds are inclusive. If Min is greater than Max, no value is within range.
			return Min <= value && Max >= value;
		}
	}
}
