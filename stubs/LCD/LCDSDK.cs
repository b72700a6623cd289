// Stand-in for the LCD platform SDK's LCD.LCDSDK (sign-in, session and event reporting): a guest session with an access token from Init on, and events held while there is no network.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace LCD
{
	public static class LCDSDK
	{
		/// <summary>
		/// What the SDK tells the game: session updates.
		/// </summary>
		public interface EventHandler
		{
			void OnSessionUpdate( string accessToken, User.User user );
		}

		public enum SDKWebViewProcess
		{
			START,
			RENEW
		}

		/// <summary>
		/// An event reported while no network is reachable: it waits here to be sent. Only its id is kept, the rest is read by nothing.
		/// </summary>
		public class PendingEvent
		{
			public string eventId;
		}

		/// <summary>
		/// A guest token lasts this long; Resume hands a fresh one.
		/// </summary>
		const int TokenLifetimeSeconds = 24 * 60 * 60;

		/// <summary>
		/// The oldest pending events are dropped past this many.
		/// </summary>
		const int MaxPendingEvents = 1000;

		static EventHandler handler;
		static User.User currentUser;
		static string accessToken;
		static readonly List<PendingEvent> pendingEvents = new List<PendingEvent>();

		public static IList<PendingEvent> PendingEvents
		{
			get { return pendingEvents.AsReadOnly(); }
		}

		/// <summary>
		/// Signs in the device's guest account: the access token is there when Init returns, and the handler gets
		/// its session update.
		/// </summary>
		public static void Init( EventHandler eventHandler )
		{
			handler = eventHandler;
			if( currentUser == null )
				currentUser = new User.User( "guest-" + SystemInfo.deviceUniqueIdentifier );
			RenewSession();
		}

		/// <summary>
		/// The current access token; null before Init.
		/// </summary>
		public static string GetAccessToken()
		{
			return accessToken;
		}

		public static User.User GetCurrentUser()
		{
			return currentUser;
		}

		public static void Pause()
		{
		}

		/// <summary>
		/// Resumes the session with a fresh token, which the handler gets in a session update.
		/// </summary>
		public static void Resume()
		{
			if( currentUser != null )
				RenewSession();
		}

		public static void ReportEvent( string eventClass, string eventId, string label, string payload, string attributes )
		{
			if( pendingEvents.Count >= MaxPendingEvents )
				pendingEvents.RemoveAt( 0 );
			pendingEvents.Add( new PendingEvent { eventId = eventId } );
		}

		static void RenewSession()
		{
			accessToken = MakeGuestToken( currentUser.userId );
			if( handler != null )
				handler.OnSessionUpdate( accessToken, currentUser );
		}

		/// <summary>
		/// An unsigned token in three dot-separated parts, whose payload holds the user and its expiry in seconds.
		/// </summary>
		static string MakeGuestToken( string userId )
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			string header = "{\"alg\":\"none\",\"typ\":\"JWT\"}";
			string payload = string.Format( "{{\"sub\":\"{0}\",\"iat\":{1},\"exp\":{2}}}", userId, now, now + TokenLifetimeSeconds );
			return Base64Url( header ) + "." + Base64Url( payload ) + ".";
		}

		static string Base64Url( string text )
		{
			return Convert.ToBase64String( Encoding.UTF8.GetBytes( text ) ).TrimEnd( '=' ).Replace( '+', '-' ).Replace( '/', '_' );
		}
	}
}
