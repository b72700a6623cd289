// Stand-in for the Adjust SDK's com.adjust.sdk.Adjust (attribution SDK): starts with its configuration; with no network nothing is tracked.
namespace com.adjust.sdk
{
	public static class Adjust
	{
		/// <summary>
		/// The configuration Adjust was started with; null before start.
		/// </summary>
		public static AdjustConfig StartedConfig { get; private set; }

		public static void start( AdjustConfig adjustConfig )
		{
			if( adjustConfig == null )
			{
				UnityEngine.Debug.LogError( "Adjust: missing config to start" );
				return;
			}
			StartedConfig = adjustConfig;
		}
	}
}
