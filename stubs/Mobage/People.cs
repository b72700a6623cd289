// Stand-in for the Mobage SDK's Mobage.People (platform SDK): with no network the current user cannot be fetched.
namespace Mobage
{
	public static class People
	{
		public delegate void getCurrentUser_onCompleteCallback( SimpleAPIStatus status, Error error, User user );

		public static void getCurrentUser( getCurrentUser_onCompleteCallback onComplete )
		{
			if( onComplete != null )
				onComplete( SimpleAPIStatus.SimpleAPIStatusError, Error.NetworkUnreachable( "getCurrentUser" ), null );
		}
	}
}
