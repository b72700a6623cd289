// Stand-in for the Facebook SDK's FB (Facebook SDK for Unity, 6.x API): initialises, and stays logged out unless a test's own call logs it in; with no network, its dialogs and Graph calls answer with an error.
using System.Collections.Generic;
using Facebook;

public static class FB
{
	/// <summary>
	/// What the app events wait for: with no network they stay here.
	/// </summary>
	public static class AppEvents
	{
		public class PendingEvent
		{
			public string name;
			public float? valueToSum;
			public Dictionary<string, object> parameters;
		}

		/// <summary>
		/// The oldest pending events are dropped past this many.
		/// </summary>
		const int MaxPendingEvents = 1000;

		static readonly List<PendingEvent> pendingEvents = new List<PendingEvent>();

		public static IList<PendingEvent> PendingEvents
		{
			get { return pendingEvents.AsReadOnly(); }
		}

		public static void LogEvent( string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null )
		{
			if( pendingEvents.Count >= MaxPendingEvents )
				pendingEvents.RemoveAt( 0 );
			pendingEvents.Add( new PendingEvent { name = logEvent, valueToSum = valueToSum, parameters = parameters } );
		}

		public static void LogPurchase( float logPurchase, string currency = "USD", Dictionary<string, object> parameters = null )
		{
			Dictionary<string, object> purchaseParameters = parameters != null ? new Dictionary<string, object>( parameters ) : new Dictionary<string, object>();
			purchaseParameters["fb_currency"] = currency;
			LogEvent( "fb_mobile_purchase", logPurchase, purchaseParameters );
		}
	}

	static bool initialized;
	static string userId = "";
	static string accessToken = "";

	public static bool IsInitialized
	{
		get { return initialized; }
	}

	public static bool IsLoggedIn
	{
		get { return !string.IsNullOrEmpty( accessToken ); }
	}

	/// <summary>
	/// The logged-in user's id; empty while logged out.
	/// </summary>
	public static string UserId
	{
		get { return userId; }
	}

	/// <summary>
	/// The logged-in user's access token; empty while logged out.
	/// </summary>
	public static string AccessToken
	{
		get { return accessToken; }
	}

	public static void Init( InitDelegate onInitComplete )
	{
		initialized = true;
		if( onInitComplete != null )
			onInitComplete();
	}

	/// <summary>
	/// No one can sign in through a dialog here, so the login is cancelled while logged out; once a test has
	/// logged in, the login answers its session.
	/// </summary>
	public static void Login( string scope = "", FacebookDelegate callback = null )
	{
		FBResult result;
		if( IsLoggedIn )
			result = new FBResult( string.Format( "{{\"is_logged_in\":true,\"user_id\":\"{0}\",\"access_token\":\"{1}\"}}", userId, accessToken ) );
		else
			result = new FBResult( "{\"is_logged_in\":false,\"cancelled\":true}", "Login cancelled: no Facebook account can sign in" );
		Answer( callback, result );
	}

	public static void Logout()
	{
		userId = "";
		accessToken = "";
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
	/// Test hook, for tests only: logs this user in, as a completed login would.
	/// </summary>
	public static void TestHook_LogIn( string testUserId, string testAccessToken )
	{
		userId = testUserId ?? "";
		accessToken = testAccessToken ?? "";
	}

	/// <summary>
	/// The answer of a call that needs Facebook's servers: an error while logged out, and with no network once
	/// logged in. The text is an empty JSON object.
	/// </summary>
	static FBResult Unreachable( string call )
	{
		return new FBResult( "{}", IsLoggedIn ? call + ": Facebook cannot be reached" : call + ": not logged in" );
	}

	static void Answer( FacebookDelegate callback, FBResult result )
	{
		if( callback != null )
			callback( result );
	}
}
