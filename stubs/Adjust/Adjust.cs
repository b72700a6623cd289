// Stand-in for the Adjust SDK's com.adjust.sdk.Adjust (attribution SDK): starts with its configuration; with no network nothing is tracked, and nothing keeps it.
namespace com.adjust.sdk
{
	public static class Adjust
	{
		public static void start( AdjustConfig adjustConfig )
		{
			if( adjustConfig == null )
				UnityEngine.Debug.LogError( "Adjust: missing config to start" );
		}
	}
}
