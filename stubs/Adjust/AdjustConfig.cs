// Stand-in for the Adjust SDK's com.adjust.sdk.AdjustConfig (attribution SDK): the app token, environment and options Adjust starts with; nothing reads them.
namespace com.adjust.sdk
{
	public class AdjustConfig
	{
		public AdjustConfig( string appToken, AdjustEnvironment environment )
		{
		}

		public void setEventBufferingEnabled( bool eventBufferingEnabled )
		{
		}
	}
}
