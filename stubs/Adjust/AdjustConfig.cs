// Stand-in for the Adjust SDK's com.adjust.sdk.AdjustConfig (attribution SDK): the app token, environment and options Adjust starts with.
namespace com.adjust.sdk
{
	public class AdjustConfig
	{
		public readonly string appToken;
		public readonly AdjustEnvironment environment;

		public bool eventBufferingEnabled { get; private set; }

		public AdjustConfig( string appToken, AdjustEnvironment environment )
		{
			this.appToken = appToken;
			this.environment = environment;
		}

		public void setEventBufferingEnabled( bool eventBufferingEnabled )
		{
			this.eventBufferingEnabled = eventBufferingEnabled;
		}
	}
}
