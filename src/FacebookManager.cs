/*
 * Wraps Facebook SDK calls for one singleton object: linking the player's profile to a Facebook
 * login, posting feeds, sending app requests, reading Graph fields and checking the user_friends
 * permission. Most calls return an AsyncResult at once and fill its error, value and isDone later
 * from SDK callbacks, so callers wait on WaitForCompletition inside a coroutine. Account sync
 * allows one active run at a time through the shared currentAsyncResult and currentSyncStop
 * fields: a newer call releases the older run's login wait, and the older run then fails its own
 * result. A successful sync runs login, permission check, profile update, the session notification
 * and then the LCD account request, and only that last callback completes the result.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using BridaFen.Common.Singleton;
using Facebook;

public class FacebookManager : Singleton<FacebookManager>
{
	public class AppRequestResult
	{
		public string requestId;

		public string[] usersIds;

		public FacebookGraphError facebookGraphError;

		public AppRequestResult()
		{
		}

		/// <summary>
		/// Runs the success and cancel parsing first, then the error keys, so an "error" or
		/// "error_code" entry replaces any facebookGraphError set there. "error" is checked before
		/// "error_code", and for "error_code" the whole object is read as the error.
		/// </summary>
		public AppRequestResult(string jsonToParse)
		{
			Log.Debug("JsonToParse: {0}", jsonToParse);
			JsonData jsonData = JsonMapper.ToObject(jsonToParse);
			ParseAppRequestResult(jsonData);
			if (jsonData.Contains("error"))
			{
				facebookGraphError = ParseError(jsonData["error"]);
			}
			else if (jsonData.Contains("error_code"))
			{
				facebookGraphError = ParseError(jsonData);
			}
		}

		/// <summary>
		/// Sets code -1 for both a user cancel and a request id with no recipients. When neither
		/// "cancelled" nor "request" matches, every field is left unset.
		/// </summary>
		private void ParseAppRequestResult(JsonData data)
		{
			if (data.Contains("cancelled") && data["cancelled"].IsBoolean && data["cancelled"].GetBoolean())
			{
				Log.Debug("AppRequest canceled by user");
				usersIds = null;
				facebookGraphError = default(FacebookGraphError);
				facebookGraphError.code = -1;
				facebookGraphError.message = "User has cancelled this app request!";
			}
			else if (data.Contains("request") && data["request"].IsString)
			{
				requestId = data["request"].GetString();
				// Recipients are copied in order only when "to" is a non-empty array; otherwise
				// requestId is kept but usersIds stays unset.
				if (data.Contains("to") && data["to"].IsArray && data["to"].Count > 0)
				{
					usersIds = new string[data["to"].Count];
					int i = 0;
					for (int count = data["to"].Count; i < count; i++)
					{
						usersIds[i] = (string)data["to"][i];
					}
				}
				else
				{
					Log.Warning("Fetched requestId {0} but without users?", requestId);
					facebookGraphError = default(FacebookGraphError);
					facebookGraphError.code = -1;
					facebookGraphError.message = "User list is empty for this app request";
				}
			}
		}

		/// <summary>
		/// Handles both shapes of error: plain text with embedded markers, or a JSON object with
		/// named keys.
		/// </summary>
		private FacebookGraphError ParseError(JsonData errorData)
		{
			FacebookGraphError result = default(FacebookGraphError);
			if (errorData.IsString)
			{
				result.internalErrorData = errorData.GetString();
				if (!string.IsNullOrEmpty(result.internalErrorData))
				{
					// Example: "facebookErrorCode: 4201, facebookErrorType: X," gives code text
					// "4201" and type "X". A code that does not parse leaves code 0, and a type
					// with no comma after it comes back empty.
					string codeText = GetStringBetweenTexts(result.internalErrorData, "facebookErrorCode: ", ",", false);
					if (!string.IsNullOrEmpty(codeText))
					{
						int parsedCode;
						int.TryParse(codeText, out parsedCode);
						result.code = parsedCode;
					}
					result.type = GetStringBetweenTexts(result.internalErrorData, "facebookErrorType: ", ",", false);
					Log.Debug("facebookErrorCode: {0}, errorType: {1}", result.code, result.type);
				}
			}
			else
			{
				// Later keys win: "code" replaces "error_code" and "error_message" replaces
				// "message".
				if (errorData.Contains("error_code"))
				{
					result.code = Int32.Parse(errorData["error_code"].GetString());
				}
				if (errorData.Contains("code"))
				{
					result.code = Int32.Parse(errorData["code"].GetString());
				}
				if (errorData.Contains("error_subcode"))
				{
					result.error_subcode = Int32.Parse(errorData["error_subcode"].GetString());
				}
				if (errorData.Contains("message"))
				{
					result.message = errorData["message"].GetString();
				}
				if (errorData.Contains("error_message"))
				{
					result.message = errorData["error_message"].GetString();
				}
				if (errorData.Contains("type"))
				{
					result.type = errorData["type"].GetString();
				}
			}
			return result;
		}
	}

	public enum SyncSocialAccountErrorCode
	{
		BadRequest = 400
	}

	public class SocialAccountKeys
	{
		public const string userId = "userId";

		public const string facebookId = "facebookId";

		public const string facebookAccessToken = "facebookAccessToken";
	}

	public class FacebookFeedMsg
	{
		public string fbId
		{
			get;
			set;
		}

		public string link
		{
			get;
			set;
		}

		public string linkName
		{
			get;
			set;
		}

		public string linkDescription
		{
			get;
			set;
		}

		public string pictureURL
		{
			get;
			set;
		}
	}

	public enum AppRequestErrorCode
	{
		UserCancel = 4201
	}

	public struct FacebookAppRequestMsg
	{
		public string msg;

		public string friendSelectorTitle;

		public OGActionType actionType;

		public string objectId;

		public string customData;

		public string[] destinationIds;
	}

	public struct FacebookGraphError
	{
		public string message;

		public string type;

		public int code;

		public int error_subcode;

		public string internalErrorData;
	}

	private const string userFriendsPermission = "user_friends";

	/// <summary>
	/// Ends the login wait of the sync run that set it; SyncSocialAccount calls it when a newer
	/// sync starts while the current one is unfinished.
	/// </summary>
	private Action currentSyncStop;

	/// <summary>
	/// The result of the newest sync. Each coroutine compares its own result against this to detect
	/// that it was replaced.
	/// </summary>
	AsyncResult<string> currentAsyncResult = null;

	/// <summary>
	/// Returns the text between the first beginFilter and the next endFilter after it, and keeps
	/// the begin marker when fromFirstCharacter is true. Example: "a: 12, b" with "a: " and ",":
	/// false gives start 3 and "12"; true gives start 0 and "a: 12". Returns empty when baseTxt is
	/// empty or either marker is missing, and an empty beginFilter starts at index 0.
	/// </summary>
	public static string GetStringBetweenTexts(string baseTxt, string beginFilter, string endFilter, bool fromFirstCharacter = true)
	{
		if (string.IsNullOrEmpty(baseTxt))
		{
			return string.Empty;
		}
		int beginIndex = string.IsNullOrEmpty(beginFilter) ? 0 : baseTxt.IndexOf(beginFilter);
		if (beginIndex == -1)
		{
			return string.Empty;
		}
		beginIndex += (!string.IsNullOrEmpty(beginFilter) && !fromFirstCharacter) ? beginFilter.Length : 0;
		int endIndex = baseTxt.Substring(beginIndex).IndexOf(endFilter);
		if (endIndex == -1)
		{
			return string.Empty;
		}
		return baseTxt.Substring(beginIndex, endIndex);
	}

	public void SyncSocialAccount(bool showMoreInfoPopUp, Action<bool> callback)
	{
		StartCoroutine(SyncSocialAccountCoroutine(showMoreInfoPopUp, callback));
	}

	private IEnumerator SyncSocialAccountCoroutine(bool showMoreInfoPopUp, Action<bool> callback)
	{
		AsyncResult<string> asyncResult = SyncSocialAccount(showMoreInfoPopUp);
		yield return StartCoroutine(asyncResult.WaitForCompletition());
		if (callback != null)
		{
			// The callback receives the error flag, so true means the sync failed.
			callback(asyncResult.error);
		}
	}

	public AsyncResult<string> SyncSocialAccount(bool showMoreInfoPopUp)
	{
		// Releases the older run's login wait. That run then sees it was replaced and completes
		// its own result with error before this new result is assigned to it.
		if (currentSyncStop != null && currentAsyncResult != null && !currentAsyncResult.isDone)
		{
			currentSyncStop();
			currentSyncStop = null;
		}
		currentAsyncResult = new AsyncResult<string>();
		StartCoroutine(SyncSocialAccountCoroutine(showMoreInfoPopUp));
		return currentAsyncResult;
	}

	private IEnumerator SyncSocialAccountCoroutine(bool showMoreInfoPopUp)
	{
		currentAsyncResult.Initialize();
		// Kept so the run can tell, after login, whether a newer sync has replaced
		// currentAsyncResult.
		AsyncResult<string> ownResult = currentAsyncResult;
		bool isLogged = UserProfileManager.instance.userProfile != null && UserProfileManager.instance.userProfile.IsLoggedWithFacebook;
		if (isLogged)
		{
			// An already linked account counts as success: the result completes with an
			// explanatory value and no error is set here.
			currentAsyncResult.value = "User is already logged with a facebook account";
			currentAsyncResult.isDone = true;
			yield break;
		}
		if (showMoreInfoPopUp)
		{
			// Both popup delegates set confirmReady, and only the reject delegate sets
			// rejectedFacebookLogin, so the loop below ends on either choice.
			bool confirmReady = false;
			bool rejectedFacebookLogin = false;
			PopupManager.ShowPopup(PopupDataModel.FBUpSellModel(delegate
			{
				confirmReady = true;
			}, delegate
			{
				rejectedFacebookLogin = true;
				confirmReady = true;
			}, (SceneTransitionManager.CurrentSceneDM == null) ? SceneRegistry._NULL : SceneTransitionManager.CurrentSceneDM._scene));
			while (!confirmReady)
			{
				yield return null;
			}
			// The upsell is marked as seen whatever the player chose.
			KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValue<bool>("FACEBOOK_UPSELL_PROMO_SEEN", true);
			if (rejectedFacebookLogin)
			{
				Log.Info("FacebookManager.User rejected facebook login confirmation popUp");
				currentAsyncResult.error = true;
				currentAsyncResult.value = string.Empty;
				currentAsyncResult.isDone = true;
				yield break;
			}
		}
		bool fbInit = false;
		FB.Init(delegate
		{
			fbInit = true;
		});
		while (!fbInit)
		{
			yield return null;
		}
		bool simpleFacebookLoginDone = false;
		// Asks for the friends permission together with profile and email, so the permission check
		// below can usually succeed without a second login.
		FB.Login("public_profile,email,user_friends", delegate
		{
			simpleFacebookLoginDone = true;
		});
		currentSyncStop = delegate
		{
			simpleFacebookLoginDone = true;
		};
		while (!simpleFacebookLoginDone)
		{
			yield return null;
		}
		// Replaced by a newer sync, either through currentSyncStop or by a later call while this
		// run waited. This run fails its own result and leaves the newer one alone.
		if (ownResult != currentAsyncResult)
		{
			ownResult.error = true;
			ownResult.value = string.Empty;
			ownResult.isDone = true;
			yield break;
		}
		if (!FB.IsLoggedIn)
		{
			currentAsyncResult.error = true;
			currentAsyncResult.value = string.Empty;
			currentAsyncResult.isDone = true;
			// The login callback fired without a session, for example when the dialog was
			// dismissed. Logging out clears any partial SDK state before reporting the error.
			FB.Logout();
			yield break;
		}
		// Every later exit must clear this popup: the early error branch below does so, and so
		// does handleResponseCallback on both server outcomes.
		int currentLoadingPopUp = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);
		Log.Debug("Now user is logged with facebook...");
		SocialData fbData = GetCurrentFacebookAccountInfo();
		if (currentAsyncResult.error)
		{
			currentAsyncResult.isDone = true;
			LoadingPopupManager.ClearLoadingPopup(currentLoadingPopUp);
			yield break;
		}
		bool userPermissionsCheckOk = false;
		CheckForPermissions(fbData.facebookAccessToken, delegate(bool existsFriendsPermission)
		{
			fbData.hasFacebookFriendsAccess = existsFriendsPermission;
			userPermissionsCheckOk = true;
		});
		while (!userPermissionsCheckOk)
		{
			yield return null;
		}
		// The profile takes the token and friends-access flag from this login before the picture
		// download and the server calls read them.
		UserProfileManager.instance.userProfile.socialData = fbData;
		StartCoroutine(UserProfileManager.instance.DownloadSelfUserPicture());
		string accessToken = UserProfileManager.instance.userProfile.socialData.facebookAccessToken;
		// This is the only completion point after the server calls: an error flags the result, and
		// either way it completes and the loading popup closes.
		Action<Error, UserGetAccountResponseObject> handleResponseCallback = delegate(Error err, UserGetAccountResponseObject resp)
		{
			if (err != null)
			{
				Log.Error("An error occurred while getting LCD user account: {0}", err);
				currentAsyncResult.error = true;
			}
			currentAsyncResult.isDone = true;
			LoadingPopupManager.ClearLoadingPopup(currentLoadingPopUp);
		};
		SessionManager.instance.NotifyUpgradedGuestAccountUsingFacebook(accessToken, delegate(Error error, SocialUpgradeFacebookAccountResponse response)
		{
			if (error == null)
			{
				bool phase = UserProfileManager.instance.userProfile.basicUserData.tutorialEnded;
				// The tutorial-ended flag is passed as the account phase; a session error skips
				// the LCD request and goes straight to the shared completion with that error.
				FacebookLCDController.instance.HandleGetLCDUserAccountStatus(accessToken, response.payload, phase, handleResponseCallback);
			}
			else
			{
				handleResponseCallback(error, null);
			}
		});
	}

	/// <summary>
	/// Takes a snapshot of the SDK's current user id and access token; it is only meaningful after
	/// FB.IsLoggedIn is true.
	/// </summary>
	private SocialData GetCurrentFacebookAccountInfo()
	{
		SocialData result = new SocialData();
		result.facebookId = FB.UserId;
		result.facebookAccessToken = FB.AccessToken;
		return result;
	}

	public AsyncResult<FBResult> Feed(FacebookFeedMsg feedMsg)
	{
		AsyncResult<FBResult> fbAsyncResult = new AsyncResult<FBResult>();
		// Unused feed parameters are passed as empty strings. The SDK result is stored even on
		// error, so callers can inspect it.
		FB.Feed(feedMsg.fbId, feedMsg.link, feedMsg.linkName, string.Empty, feedMsg.linkDescription, feedMsg.pictureURL, string.Empty, string.Empty, string.Empty, string.Empty, null, delegate(FBResult fbResult)
		{
			if (!string.IsNullOrEmpty(fbResult.Error))
			{
				fbAsyncResult.error = true;
			}
			fbAsyncResult.value = fbResult;
			fbAsyncResult.isDone = true;
		});
		return fbAsyncResult;
	}

	public AsyncResult<AppRequestResult> SendCustomAppRequest(FacebookAppRequestMsg appRequestMsg)
	{
		AsyncResult<AppRequestResult> fbRequestResult = new AsyncResult<AppRequestResult>();
		// Errors come from the SDK error string or from any occurrence of "error" in the response
		// text. The parsed AppRequestResult is always stored; on error its internalErrorData is
		// replaced by the SDK error string.
		FacebookDelegate callback = delegate(FBResult fbResult)
		{
			if (!string.IsNullOrEmpty(fbResult.Error))
			{
				fbRequestResult.error = true;
				Log.Warning("Facebook request returned error status: {0}", fbResult.Error);
			}
			else if (fbResult.Text.Contains("error"))
			{
				fbRequestResult.error = true;
			}
			fbRequestResult.value = new AppRequestResult(fbResult.Text);
			if (fbRequestResult.error)
			{
				fbRequestResult.value.facebookGraphError.internalErrorData = fbResult.Error;
			}
			fbRequestResult.isDone = true;
		};
		// Non-empty destinationIds use the overload that takes recipients. Otherwise the overload
		// with three extra arguments is used, and all three are passed as null.
		if (appRequestMsg.destinationIds != null && appRequestMsg.destinationIds.Length > 0)
		{
			FB.AppRequest(appRequestMsg.msg, appRequestMsg.actionType, appRequestMsg.objectId, appRequestMsg.destinationIds, appRequestMsg.customData, appRequestMsg.friendSelectorTitle, callback);
		}
		else
		{
			FB.AppRequest(appRequestMsg.msg, appRequestMsg.actionType, appRequestMsg.objectId, null, null, null, appRequestMsg.customData, appRequestMsg.friendSelectorTitle, callback);
		}
		return fbRequestResult;
	}

	public AsyncResult<AppRequestResult> SendSimpleAppRequest(FacebookAppRequestMsg appRequestMsg)
	{
		AsyncResult<AppRequestResult> fbRequestResult = new AsyncResult<AppRequestResult>();
		FacebookDelegate callback = delegate(FBResult fbResult)
		{
			if (!string.IsNullOrEmpty(fbResult.Error))
			{
				fbRequestResult.error = true;
				Log.Warning("Facebook request returned error status: {0}", fbResult.Error);
			}
			else if (fbResult.Text.Contains("error"))
			{
				fbRequestResult.error = true;
			}
			fbRequestResult.value = new AppRequestResult(fbResult.Text);
			if (fbRequestResult.error)
			{
				fbRequestResult.value.facebookGraphError.internalErrorData = fbResult.Error;
			}
			fbRequestResult.isDone = true;
		};
		// Sends no action type or object id, and destinationIds is passed through as given, even
		// when null.
		FB.AppRequest(appRequestMsg.msg, appRequestMsg.destinationIds, null, null, null, appRequestMsg.customData, appRequestMsg.friendSelectorTitle, callback);
		return fbRequestResult;
	}

	/// <summary>
	/// Reports false with no data unless the profile is linked to Facebook and at least one field
	/// is requested. On success, every requested field is a key in the dictionary, and a repeated
	/// field collapses to one key.
	/// </summary>
	public void GetAdditionalData(List<string> fields, Action<bool, Dictionary<string, string>> callback)
	{
		if (!UserProfileManager.instance.userProfile.IsLoggedWithFacebook)
		{
			callback(false, null);
			return;
		}
		if (fields == null || fields.Count == 0)
		{
			callback(false, null);
			return;
		}
		string cvsFields = string.Empty;
		// Leaves a comma after each field, for example "name,email,", before RemoveLastChar is
		// applied with ','.
		fields.ForEach(delegate(string f)
		{
			cvsFields += string.Format("{0},", f);
		});
		cvsFields = ReportingUtils.RemoveLastChar(cvsFields, ',');
		string url = string.Format("me?fields={0}&access_token={1}", cvsFields, UserProfileManager.instance.userProfile.socialData.facebookAccessToken);
		FB.API(url, Facebook.HttpMethod.GET, delegate(FBResult result)
		{
			if (!string.IsNullOrEmpty(result.Error))
			{
				Log.Warning("Unable to fetch data: {0}", result.Error);
				callback(false, null);
			}
			else
			{
				JsonData data = JsonMapper.ToObject(result.Text);
				if (!data.IsObject)
				{
					Log.Warning("Invalid data returned ... {0}", data.ToJson());
					callback(false, null);
				}
				else
				{
					Dictionary<string, string> toReturn = new Dictionary<string, string>();
					fields.ForEach(delegate(string f)
					{
						// Fields may be dotted paths into nested objects, resolved by
						// GetJsonString.
						toReturn[f] = GetJsonString(f, data);
					});
					callback(true, toReturn);
				}
			}
		});
	}

	/// <summary>
	/// Walks a dotted path one level at a time. Example: "picture.data.url" looks up "picture",
	/// then recurses with "data.url", then with "url", whose value is returned as text. A missing
	/// leaf logs a warning and gives an empty string.
	/// </summary>
	private string GetJsonString(string key, JsonData jsonData)
	{
		int dotIndex = key.IndexOf(".");
		if (dotIndex == -1)
		{
			JsonData value = jsonData[key];
			if (value != null)
			{
				return value.ToString();
			}
			Log.Warning("key not found: {0}", key);
			return string.Empty;
		}
		string head = key.Split('.')[0];
		string rest = key.Replace(head + ".", string.Empty);
		jsonData = jsonData[head];
		return GetJsonString(rest, jsonData);
	}

	/// <summary>
	/// An unlinked profile reports false without any Graph call.
	/// </summary>
	public void CheckForPermissions(Action<bool> callback)
	{
		if (!UserProfileManager.instance.userProfile.IsLoggedWithFacebook)
		{
			callback(false);
		}
		else
		{
			CheckForPermissions(UserProfileManager.instance.userProfile.socialData.facebookAccessToken, callback);
		}
	}

	public void CheckForPermissions(string fbAccessToken, Action<bool> callback)
	{
		FB.API("me/permissions?access_token=" + fbAccessToken, Facebook.HttpMethod.GET, delegate(FBResult result)
		{
			if (!string.IsNullOrEmpty(result.Error))
			{
				Log.Warning("Permission denied?: {0}", result.Error);
				callback(false);
			}
			else
			{
				JsonData jsonData = JsonMapper.ToObject(result.Text);
				// Unwraps the "data" array when present, so the array check below works whether or
				// not the list is wrapped.
				if (jsonData["data"] != null)
				{
					jsonData = jsonData["data"];
				}
				if (jsonData.IsArray)
				{
					bool granted = false;
					for (int i = 0; i < jsonData.Count; i++)
					{
						// Uses the list format with one entry per permission and its status
						// string, and stops at the first user_friends entry.
						if ((string)jsonData[i]["permission"] == userFriendsPermission)
						{
							granted = ((string)jsonData[i]["status"] == "granted");
							break;
						}
					}
					// Falls back to a first element that holds user_friends as a key with the
					// value 1.
					if (!granted && jsonData.Count > 0 && jsonData[0].Contains(userFriendsPermission))
					{
						granted = ((int)jsonData[0][userFriendsPermission] == 1);
					}
					callback(granted);
				}
				else
				{
					callback(false);
				}
			}
		});
	}

	/// <summary>
	/// Returns an access token with friends access, or an empty string when none can be had. An
	/// already granted permission returns the stored token without contacting Facebook.
	/// </summary>
	public void GetPermission(Action<string> callback)
	{
		UserProfile userProf = UserProfileManager.instance.userProfile;
		if (userProf.HasFacebookFriendsAccess)
		{
			callback(userProf.socialData.facebookAccessToken);
		}
		else
		{
			FB.Login(userFriendsPermission, delegate(FBResult result)
			{
				if (!string.IsNullOrEmpty(result.Error))
				{
					Log.Warning("============>>>>>> Unable to get permission access!!!");
					callback(string.Empty);
					return;
				}
				// The check uses the token stored before this login; if it passes, the new token
				// from the login response is saved to the profile along with the friends-access
				// flag.
				CheckForPermissions(userProf.socialData.facebookAccessToken, delegate(bool hasPermissionEnabled)
				{
					if (hasPermissionEnabled)
					{
						JsonData jsonData = JsonMapper.ToObject(result.Text);
						string accessToken = (string)jsonData["access_token"];
						SocialData socialData = UserProfileManager.instance.userProfile.socialData;
						socialData.facebookAccessToken = accessToken;
						socialData.hasFacebookFriendsAccess = true;
						UserProfileManager.instance.userProfile.socialData = socialData;
						callback(accessToken);
					}
					else
					{
						callback(string.Empty);
					}
				});
			});
		}
	}

	public void OnFBInvite()
	{
		StartCoroutine(OnFBInviteCoroutine());
	}

	/// <summary>
	/// Sends a localized invite with no destinations and reports it only when the request finished
	/// without error.
	/// </summary>
	private IEnumerator OnFBInviteCoroutine()
	{
		FacebookAppRequestMsg appRequest = default(FacebookAppRequestMsg);
		appRequest.friendSelectorTitle = AppLocalization.instance.Get("UI_Friend_Invite_Request_Title");
		appRequest.msg = AppLocalization.instance.Get("UI_Friend_Invite_Request_Msg");
		AsyncResult<FacebookManager.AppRequestResult> request = SendSimpleAppRequest(appRequest);
		yield return StartCoroutine(request.WaitForCompletition());
		if (!request.error)
		{
			Reporting.FriendInvite(ReportingUtils.FriendInviteScene.STAGE, request.value);
		}
	}
}
