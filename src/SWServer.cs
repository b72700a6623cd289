/*
 * Turns server HTTP responses into Thrift results and session state, and adds the matching headers
 * to outgoing requests. ParseNetworkResponse checks the status and any transport error, sets
 * server time from the ts header, and reads the session headers. It then uses the success header
 * to decide whether the body holds the expected result or an Error. A result's public user
 * property or field that holds a UserProfile is passed to UserProfileManager before the callback
 * runs. Callers merge each new Session with CopySession and send it back through
 * AddSessionToRequest.
 */
using System.Collections.Generic;
using System;
using System.Threading;
using System.Reflection;
using BridaFen.Common.Singleton;

public class SWServer {
	/// <summary>
	/// Header values carried from responses to later requests; a value a response did not send
	/// stays null or 0, which CopySession treats as absent.
	/// </summary>
	public class Session {
		public string sessionCookie;
		public string sessionCookieUID;
		public int dataModelVersion;
		public string dataModelHash;
		public string dataModelUrl;
		public string lastUpdateRewards;
	}

	static string GetHeaderValue(NetworkQueue.Response networkResponse, string headerName)
	{
		string headerValue;
		if(networkResponse.headers.TryGetValue(headerName, out headerValue))
		{
			return headerValue;
		}
		return null;
	}

	/// <summary>
	/// Caches each result type's user property or field, or null when the type has none; null is
	/// cached too, so reflection runs once per type.
	/// </summary>
	static Dictionary<Type, PropertyInfo> propertyInfoIncache = new Dictionary<Type, PropertyInfo>();
	static Dictionary<Type, FieldInfo> fieldInfoIncache = new Dictionary<Type, FieldInfo>();

	public static void ParseNetworkResponse<ResponseType>(NetworkQueue.Response networkResponse, Action<Error, ResponseType, Session> cb)
			where ResponseType : Thrift.Protocol.TBase, new()
	{
		switch(networkResponse.httpStatusCode)
		{
			case System.Net.HttpStatusCode.OK:
				break;
			// A 401 ends here with no session; any other non-OK status goes on to the error and
			// success checks below.
			case System.Net.HttpStatusCode.Unauthorized:
				cb(new Error(ErrorCode.LCDTokenExpired, "401 Unauthorized"), default(ResponseType), null);
				return;
		}
		if(networkResponse.error != null)
		{
			cb(Error.Communication(networkResponse.error), default(ResponseType), null);
			return;
		}

		string ts = GetHeaderValue(networkResponse, "ts");
		if(!string.IsNullOrEmpty(ts))
		{
			long unixTime;
			// ts is read as whole unix time; a bad or missing value only logs a warning, and
			// parsing continues.
			if(long.TryParse(ts, out unixTime))
				TimeUtility.SetServerTime(unixTime);
			else
				Log.Warning("Header: ts does not contain a valid long value: {0}", ts);
		}
		else
		{
			Log.Warning("Missing ts header");
		}

		Session session = ParseSessionFromResponse(networkResponse);

		string success = GetHeaderValue(networkResponse, "success");
		if(success == "true")
		{
			ResponseType data = ThriftUtility.DeserializeBinary<ResponseType>(networkResponse.bodyBytes, false);

			Type type = data.GetType();
			PropertyInfo pi;
			if(!propertyInfoIncache.TryGetValue(type, out pi))
			{
				var newInfo = type.GetProperty("user");
				propertyInfoIncache[type] = newInfo;
				pi = newInfo;
			}
			if(pi != null)
			{
				var profile = pi.GetValue(data, null) as UserProfile;
				if(profile != null)
				{
					UserProfileManager.instance.UpdateUserProfile(profile);
				}
			}
			else
			{
				// Fields are tried only when the type has no user property.
				FieldInfo fi;
				if(!fieldInfoIncache.TryGetValue(type, out fi))
				{
					var newInfo = type.GetField("user");
					fieldInfoIncache[type] = newInfo;
					fi = newInfo;
				}
				if(fi != null)
				{
					var profile = fi.GetValue(data) as UserProfile;
					if(profile != null)
					{
						UserProfileManager.instance.UpdateUserProfile(profile);
					}
				}
			}

			cb(null, data, session);
		}
		else if(success == "false")
		{
			// When success is false, the body is a Thrift Error instead of ResponseType.
			Error error = ThriftUtility.DeserializeBinary<Error>(networkResponse.bodyBytes, false);

			cb(error, default(ResponseType), session);
		}
		else
			cb(Error.Deserialize("Missing header: success, bodyStr: " + networkResponse.bodyStr + ((networkResponse.bodyBytes != null) ? ", bodyBytes.Length: " + networkResponse.bodyBytes.Length : string.Empty)), default(ResponseType), null);
	}

	public static void AddCommonHeadersToRequest(NetworkQueue.Request request)
	{
		request.headers["client-ver"] = AppConfig.clientVersion;
		request.headers["client-os"] = AppConfig.clientOS;
		request.headers["lcd-token"] = LCDController.instance.AccessToken;
	}

	public static void AddSessionToRequest(Session session, NetworkQueue.Request request)
	{
		request.headers["Cookie"] = session.sessionCookie;
		// dm-version is sent as 0 until a response has supplied a version.
		request.headers["dm-version"] = session.dataModelVersion.ToString();
		request.headers["dm-hash"] = session.dataModelHash;
		request.headers["last-updated-rewards"] = session.lastUpdateRewards;
	}

	static Session ParseSessionFromResponse(NetworkQueue.Response response)
	{
		string sessionCookie = GetHeaderValue(response, "Set-Cookie");
		if(string.IsNullOrEmpty(sessionCookie))
		{
			// in editor set-cookie not match Set-Cookie
			sessionCookie = GetHeaderValue(response, "set-cookie");
		}

		Session session = new Session();
		session.sessionCookie = sessionCookie;

		if(!string.IsNullOrEmpty(session.sessionCookie))
		{
			// The UID starts as the text after the first '=', up to any next '='.
			session.sessionCookieUID = session.sessionCookie.Split('=')[1];
			// The UID is cut just after the first '.', but it keeps at least 10 characters: for
			// 'ab.cdefghijkl' the dot is at 2, Max(3,10)=10, giving 'ab.cdefghi'.
			session.sessionCookieUID = session.sessionCookieUID.Substring(0, UnityEngine.Mathf.Max(session.sessionCookieUID.IndexOf('.') + 1, 10));
		}

		string dataModelVersion = GetHeaderValue(response, "dm-version");
		string dataModelHash = GetHeaderValue(response, "dm-hash");
		string dataModelUrl = GetHeaderValue(response, "dm-url");
		string lastUpdateRewards = GetHeaderValue(response, "last-updated-rewards");

		if(!string.IsNullOrEmpty(dataModelVersion))
			session.dataModelVersion = int.Parse(dataModelVersion);
		if(!string.IsNullOrEmpty(dataModelHash))
			session.dataModelHash = dataModelHash;
		if(!string.IsNullOrEmpty(dataModelUrl))
			session.dataModelUrl = dataModelUrl;
		if(!string.IsNullOrEmpty(lastUpdateRewards))
			session.lastUpdateRewards = lastUpdateRewards;
		return session;
	}

	/// <summary>
	/// Overwrites fields only with non-empty strings and a non-zero version, so a response without
	/// a header keeps the earlier value; a null oldSession is replaced through ref.
	/// </summary>
	public static void CopySession(ref Session oldSession, Session newSession)
	{
		if(oldSession == null)
		{
			oldSession = new Session();
		}

		if(!string.IsNullOrEmpty(newSession.dataModelHash))
			oldSession.dataModelHash = newSession.dataModelHash;
		if(!string.IsNullOrEmpty(newSession.dataModelUrl))
			oldSession.dataModelUrl = newSession.dataModelUrl;
		if(newSession.dataModelVersion != 0)
			oldSession.dataModelVersion = newSession.dataModelVersion;

		if(!string.IsNullOrEmpty(newSession.sessionCookie))
		{
			oldSession.sessionCookie = newSession.sessionCookie;
			// The UID moves only with its cookie, so the two always match.
			oldSession.sessionCookieUID = newSession.sessionCookieUID;
		}

		if(!string.IsNullOrEmpty(newSession.lastUpdateRewards))
			oldSession.lastUpdateRewards = newSession.lastUpdateRewards;
	}

	/// <summary>
	/// Counter shared by all requests; Interlocked.Increment returns the new value, so the first
	/// suffix is 2.
	/// </summary>
	static int requestId = 1;
	public static void AddUniqueRequestId(Session session, NetworkQueue.Request request)
	{
		// A request-id that is already set is kept, so sending the same request object again
		// reuses it.
		if(request.headers.ContainsKey("request-id"))
			return;

		string str;
		// The prefix is the cookie UID, or a random number in [0, 2^30) when there is no session;
		// for example, UID 'ab.cdefghi' with counter 2 gives 'ab.cdefghi2'.
		if(session != null)
			str = session.sessionCookieUID;
		else
			str = UnityEngine.Random.Range(0, 1 << 30).ToString();

		str += Interlocked.Increment(ref requestId).ToString();
		request.headers["request-id"] = str;
	}
}
