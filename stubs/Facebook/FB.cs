// Stand-in for the Facebook SDK's FB (Facebook SDK for Unity, 6.x API): initialises and stays logged out (no one can sign in through its dialog); with no network, its app events go nowhere and its dialogs and Graph calls answer with an error.
using System.Collections.Generic;
using Facebook;

public static class FB
{
	/// <summary>
	/// The app events: with no network none is sent, and nothing keeps them.
	/// </summary>
	public static class AppEvents
	{
		public static void LogEvent( string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null )
		{
		}

		public static void LogPurchase( float logPurchase, string currency = "USD", Dictionary<string, object> parameters = null )
		{
		}
	}

	static bool initialized;

	public static bool IsInitialized
	{
		get { return initialized; }
	}

	public static bool IsLoggedIn
	{
		get { return false; }
	}

	/// <summary>
	/// The logged-in user's id: empty, as no one logs in.
	/// </summary>
	public static string UserId
	{
		get { return ""; }
	}

	/// <summary>
	/// The logged-in user's access token: empty, as no one logs in.
	/// </summary>
	public static string AccessToken
	{
		get { return ""; }
	}

	public static void Init( InitDelegate onInitComplete )
	{
		initialized = true;
		if( onInitComplete != null )
			onInitComplete();
	}

	/// <summary>
	/// No one can sign in through a dialog here, so the login is cancelled.
	/// </summary>
	public static void Login( string scope = "", FacebookDelegate callback = null )
	{
		Answer( callback, new FBResult( "{\"is_logged_in\":false,\"cancelled\":true}", "Login cancelled: no Facebook account can sign in" ) );
	}

	public static void Logout()
	{
	}

	public static void API( string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null )
	{
		Answer( callback, Unreachable( "API " + query ) );
	}

	public static void Feed( string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null )
	{
		Answer( callback, Unreachable( "Feed" ) );
	}

	public static void AppRequest( string message, OGActionType actionType, string objectId, string[] to, string data = "", string title = "", FacebookDelegate callback = null )
	{
		Answer( callback, Unreachable( "AppRequest" ) );
	}

	public static void AppRequest( string message, OGActionType actionType, string objectId, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null )
	{
		Answer( callback, Unreachable( "AppRequest" ) );
	}

	public static void AppRequest( string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null )
	{
		Answer( callback, Unreachable( "AppRequest" ) );
	}

	/// <summary>
	/// The answer of a call that needs Facebook's servers: an error, as no one is logged in. The text is an empty JSON object.
	/// </summary>
	static FBResult Unreachable( string call )
	{
		return new FBResult( "{}", call + ": not logged in" );
	}

	static void Answer( FacebookDelegate callback, FBResult result )
	{
		if( callback != null )
			callback( result );
	}
}
