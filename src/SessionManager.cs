using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;
using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// The game's session with its server. Connect logs in; then every call goes as an HTTP POST of
/// its request's Thrift binary to AppConfig.serverUrl + "/" + the call's name, one at a time and in
/// the order made, with the common and session headers and a request id (SWServer). Each answer is
/// parsed by SWServer (the user it carries reaches the UserProfileManager), its session headers are
/// merged, a data model the server says is newer is fetched, and then the caller is called back.
/// A caller whose callback takes the error gets it; for the others the errors are handled here: a
/// lost connection asks to retry, a refused call resyncs the game through the splash.
/// </summary>
public class SessionManager : Singleton<SessionManager>
{
	public enum ConnectedState
	{
		Disconnected,
		Connecting,
		Connected
	}

	/// <summary>
	/// One call: its request, how to read its answer, and whom to tell.
	/// </summary>
	class Call
	{
		public string name;
		public TBase message;
		public NetworkQueue.Request request;
		public Func<NetworkQueue.Response, Error> parse;
		public Action<Error> complete;
		public bool callerHandlesErrors;
		public float minDuration;
		public Error error;
	}

	SWServer.Session session;
	ConnectedState _connectedState = ConnectedState.Disconnected;
	readonly List<Call> queue = new List<Call>();
	bool processing;
	int queueGeneration;
	bool updatingDataModel;

	public ConnectedState connectedState
	{
		get { return _connectedState; }
	}

	#region Session

	/// <summary>
	/// Logs in (again), unless a login is already going on; connectedState is Connecting until the
	/// login has answered and the data model is up to date, then Connected.
	/// </summary>
	public void Connect()
	{
		if (_connectedState == ConnectedState.Connecting)
		{
			return;
		}
		_connectedState = ConnectedState.Connecting;
		StartCoroutine(ConnectCoroutine());
	}

	IEnumerator ConnectCoroutine()
	{
		InitializationManager initialization = InitializationManager.instance;

		// The local data model is set up before the profile comes, so the profile links against it.
		if (ClientDataModel.current == null)
		{
			yield return StartCoroutine(initialization.DataModelCacheData());
		}

		if (session == null)
		{
			session = new SWServer.Session();
			session.dataModelVersion = initialization.dataModelVersion;
			session.dataModelHash = initialization.dataModelHash;
		}

		LoginRequest request = new LoginRequest();
		Call call = MakeCall<LoginResponse>("Login", request, null, false);
		while (true)
		{
			request.lcdToken = LCDController.instance.AccessToken;
			yield return StartCoroutine(Exchange(call));
			Error error = call.error;
			if (error == null)
			{
				break;
			}
			Log.Warning("SessionManager.Connect: {0}", error);
			if (error.code == ErrorCode.LCDTokenExpired)
			{
				LCDController.instance.lcdTokenValid = false;
			}
			else if (error.code == ErrorCode.DataModelUpdateRequired)
			{
				yield return StartCoroutine(UpdateDataModel());
			}
			else if (ShowFatalPopup(error))
			{
				yield break;
			}
			else
			{
				yield return StartCoroutine(AskRetry(error));
			}
		}

		yield return StartCoroutine(UpdateDataModel());
		_connectedState = ConnectedState.Connected;
		Log.Info("SessionManager: connected");
		StartProcessing();
	}

	/// <summary>
	/// Drops the calls not answered yet; their callbacks are never called.
	/// </summary>
	public void ClearRequestQueue()
	{
		queue.Clear();
		queueGeneration++;
	}

	/// <summary>
	/// Signs out of Facebook, so that the next sign-in asks for a token again, forgets the player's
	/// Facebook data and tells the server.
	/// </summary>
	public void LogoutFromFacebook()
	{
		FB.Logout();
		UserProfile profile = UserProfileManager.instance.userProfile;
		if (profile != null)
		{
			profile.ResetSocialData();
		}
		Send<DefaultResponse>("LogoutFromFacebook", new DefaultRequest(), null);
	}

	#endregion

	#region Calls

	public void AccelerateTask(string taskId, string acceleratorId, Action<DefaultResponse> cb)
	{
		TaskAccelerateRequest request = new TaskAccelerateRequest();
		request.taskId = taskId;
		request.acceleratorId = acceleratorId;
		SendHandled("AccelerateTask", request, cb);
	}

	public void AcceptRequest(string[] ids, Action<DefaultResponse> cb)
	{
		InboxAcceptRequest request = new InboxAcceptRequest();
		request.ids = ids;
		SendHandled("AcceptRequest", request, cb);
	}

	public void AkkForEnergyRequest(string[] userIds, string requestId, Action<Error, DefaultResponse> cb)
	{
		SocialAskForEnergyRequest request = new SocialAskForEnergyRequest();
		request.userIds = userIds;
		request.requestId = requestId;
		Send("AkkForEnergyRequest", request, cb);
	}

	public void ArenaGetDailyLeaderboard(string eventId, Action<Error, ArenaGetDailyLeaderboardResponse> cb)
	{
		ArenaGetDailyLeaderboardRequest request = new ArenaGetDailyLeaderboardRequest();
		request.eventId = eventId;
		Send("ArenaGetDailyLeaderboard", request, cb);
	}

	public void ArenaGetDailyTopRanking(string eventId, Action<Error, ArenaGetDailyTopRankingResponse> cb)
	{
		ArenaGetDailyTopRankingRequest request = new ArenaGetDailyTopRankingRequest();
		request.eventId = eventId;
		Send("ArenaGetDailyTopRanking", request, cb);
	}

	public void ArenaGetFriendsRanking(string eventId, string facebookAccessToken, Action<Error, ArenaGetFriendsRankingResponse> cb)
	{
		ArenaGetFriendsRankingRequest request = new ArenaGetFriendsRankingRequest();
		request.eventId = eventId;
		request.facebookAccessToken = facebookAccessToken;
		Send("ArenaGetFriendsRanking", request, cb);
	}

	public void ArenaHistoricalResults(string eventId, Action<Error, ArenaGetHistoricalResultResponse> cb)
	{
		ArenaGetHistoricalResultRequest request = new ArenaGetHistoricalResultRequest();
		request.eventId = eventId;
		Send("ArenaHistoricalResults", request, cb);
	}

	public void ArenaLand(string eventId, Action<Error, ArenaLandResponse> cb)
	{
		ArenaLandRequest request = new ArenaLandRequest();
		request.eventId = eventId;
		Send("ArenaLand", request, cb);
	}

	public void BeginTask(string taskId, TaskChampionSlot[] slots, Action<Error, DefaultResponse> cb)
	{
		TaskBeginRequest request = new TaskBeginRequest();
		request.taskId = taskId;
		request.slots = slots;
		Send("BeginTask", request, cb);
	}

	public void BuyDailyOffer(string offerId, Action<BankBuyFreeOfferResponse> cb)
	{
		SendHandled("BuyDailyOffer", new BankBuyFreeOfferRequest(offerId), cb);
	}

	public void BuyOffer(string offerId, string currencyId, Action<BankBuyOfferResponse> cb)
	{
		BankBuyOfferRequest request = new BankBuyOfferRequest(offerId);
		request.currencyId = currencyId;
		SendHandled("BuyOffer", request, cb);
	}

	public void CancelTask(string taskId, Action<DefaultResponse> cb)
	{
		TaskCancelRequest request = new TaskCancelRequest();
		request.taskId = taskId;
		SendHandled("CancelTask", request, cb);
	}

	public void ChampionHire(ChampionHireRequest request, Action<DefaultResponse> cb)
	{
		SendHandled("ChampionHire", request, cb);
	}

	public void ChampionIncreaseLuck(ChampionIncreaseLuckRequest request, Action<DefaultResponse> cb)
	{
		SendHandled("ChampionIncreaseLuck", request, cb);
	}

	public void ChampionPromote(ChampionPromoteRequest request, Action<DefaultResponse> cb)
	{
		SendHandled("ChampionPromote", request, cb);
	}

	public void ChangeName(string name, Action<Error, DefaultResponse> cb)
	{
		UserChangeNameRequest request = new UserChangeNameRequest();
		request.name = name;
		Send("ChangeName", request, cb);
	}

	public void ClaimTask(string taskId, TaskClaimStatus status, Action<TaskClaimResponse> cb)
	{
		TaskClaimRequest request = new TaskClaimRequest();
		request.taskId = taskId;
		request.status = status;
		SendHandled("ClaimTask", request, cb);
	}

	public void CooldownDailyOffer(string offerId, Action<DefaultResponse> cb)
	{
		SendHandled("CooldownDailyOffer", new BankRefreshFreeOfferRequest(offerId), cb);
	}

	/// <summary>
	/// Reports the end of a mission, at the difficulty of the battle being played (the first outside a
	/// battle). The callback comes no sooner than minLoadingTime seconds after the call, so the
	/// ending's loading shows for that long at least.
	/// </summary>
	public void EndMission(string missionId, MissionResult result, Dictionary<string, HeroKills> heroKills, Dictionary<TowerClass, TowerKills> towerKills,
		List<string> seenEnemies, int lives, List<TowerPlacement> towerPlacements, List<TowerPlacement> towerSales, Dictionary<string, int> spawnedEnemies,
		List<string> soldTowerSpots, Dictionary<string, UpgradedTowerSpots> upgradedTowerSpots, int coinsForEarlyWaves, List<KillerEnemies> killerEnemies,
		float minLoadingTime, Action<MissionCompleteResponse> cb)
	{
		MissionCompleteRequest request = new MissionCompleteRequest();
		request.missionId = missionId;
		request.result = result;
		request.heroKills = heroKills;
		request.towerKills = towerKills;
		request.seenEnemies = seenEnemies;
		request.lives = lives;
		request.towerPlacements = towerPlacements;
		request.towerSales = towerSales;
		request.spawnedEnemies = spawnedEnemies;
		request.soldTowerSpots = soldTowerSpots;
		request.upgradedTowerSpots = upgradedTowerSpots;
		request.coinsForEarlyWaves = coinsForEarlyWaves;
		request.killerEnemies = killerEnemies;
		MissionController battle = DisposableSingleton<MissionController>.instance;
		request.difficulty = battle == null ? 1 : battle.difficulty;
		Call call = MakeCall<MissionCompleteResponse>("EndMission", request, Handled(cb), false);
		call.minDuration = minLoadingTime;
		Enqueue(call);
	}

	public void EndTaskTutorial(string[] championInstanceIds, Action<DefaultResponse> cb)
	{
		TaskEndTutorialRequest request = new TaskEndTutorialRequest();
		request.championInstanceIds = championInstanceIds;
		SendHandled("EndTaskTutorial", request, cb);
	}

	public void EndTutorial(Action<DefaultResponse> cb)
	{
		SendHandled("EndTutorial", new DefaultRequest(), cb);
	}

	public void EventArenaComplete(ArenaCompleteRequest request, Action<Error, ArenaCompleteResponse> cb)
	{
		Send("EventArenaComplete", request, cb);
	}

	public void EventChallengeComplete(string eventId, string challengeId, MissionResult result, Dictionary<string, HeroKills> heroKills,
		Dictionary<TowerClass, TowerKills> towerKills, string[] seenEnemies, TowerPlacement[] towerPlacements, TowerPlacement[] towerSales,
		Dictionary<string, int> spawnedEnemies, bool didStopSpecialWave, int livesTaken, Action<Error, EventChallengeCompleteResponse> cb)
	{
		EventChallengeCompleteRequest request = new EventChallengeCompleteRequest();
		request.eventId = eventId;
		request.challengeId = challengeId;
		request.result = result;
		request.heroKills = heroKills;
		request.towerKills = towerKills;
		request.seenEnemies = seenEnemies;
		request.towerPlacements = towerPlacements;
		request.towerSales = towerSales;
		request.spawnedEnemies = spawnedEnemies;
		request.didStopSpecialWave = didStopSpecialWave;
		request.livesTaken = livesTaken;
		Send("EventChallengeComplete", request, cb);
	}

	public void EventGetDailyLeaderboard(string eventId, Action<Error, EventGetDailyLeaderboardResponse> cb)
	{
		EventGetDailyLeaderboardRequest request = new EventGetDailyLeaderboardRequest();
		request.eventId = eventId;
		Send("EventGetDailyLeaderboard", request, cb);
	}

	public void EventGetFriendsLeaderboard(string eventId, string facebookAccessToken, Action<Error, EventGetFriendsLeaderboardResponse> cb)
	{
		EventGetFriendsLeaderboardRequest request = new EventGetFriendsLeaderboardRequest();
		request.eventId = eventId;
		request.facebookAccessToken = facebookAccessToken;
		Send("EventGetFriendsLeaderboard", request, cb);
	}

	public void EventHistoricalResults(string eventId, Action<Error, EventGetHistoricalResultResponse> cb)
	{
		EventGetHistoricalResultRequest request = new EventGetHistoricalResultRequest();
		request.eventId = eventId;
		Send("EventHistoricalResults", request, cb);
	}

	public void EventLand(string eventId, Action<Error, EventLandResponse> cb)
	{
		EventLandRequest request = new EventLandRequest();
		request.eventId = eventId;
		Send("EventLand", request, cb);
	}

	public void EventLastDayRewards(string dayId, Action<Error, EventGetLastDayRewardsResponse> cb)
	{
		EventGetLastDayRewardsRequest request = new EventGetLastDayRewardsRequest();
		request.dayId = dayId;
		Send("EventLastDayRewards", request, cb);
	}

	public void GetFacebookPlayingFriends(string facebookAccessToken, SocialRequestAction action, Action<Error, SocialGetPlayingFriendsResponse> cb)
	{
		SocialGetPlayingFriendsRequest request = new SocialGetPlayingFriendsRequest();
		request.facebookAccessToken = facebookAccessToken;
		request.action = action;
		Send("GetFacebookPlayingFriends", request, cb);
	}

	public void GetInbox(long lastUpdate, Action<InboxGetResponse> cb)
	{
		InboxGetRequest request = new InboxGetRequest();
		request.lastUpdate = lastUpdate;
		SendHandled("GetInbox", request, cb);
	}

	public void GetLCDUserAccount(string facebookAccessToken, Action<Error, UserGetAccountResponse> cb)
	{
		UserGetAccountRequest request = new UserGetAccountRequest();
		request.facebookAccessToken = facebookAccessToken;
		Send("GetLCDUserAccount", request, cb);
	}

	public void GetUser(string userId, Action<UserGetResponse> cb)
	{
		UserGetRequest request = new UserGetRequest();
		request.userId = userId;
		SendHandled("GetUser", request, cb);
	}

	public void GetWorldRankings(string worldId, string facebookAccessToken, Action<RankingWorldRankingsResponse> cb)
	{
		RankingWorldRankingsRequest request = new RankingWorldRankingsRequest();
		request.worldId = worldId;
		request.facebookAccessToken = facebookAccessToken;
		SendHandled("GetWorldRankings", request, cb);
	}

	public void LoadLCDUserAccount(string facebookAccessToken, Action<Error, UserLoadAccountResponse> cb)
	{
		UserLoadAccountRequest request = new UserLoadAccountRequest();
		request.facebookAccessToken = facebookAccessToken;
		Send("LoadLCDUserAccount", request, cb);
	}

	public void MarkTutorialAsViewed(string[] ids, Action<DefaultResponse> cb)
	{
		TutorialMarkAsViewedRequest request = new TutorialMarkAsViewedRequest();
		request.ids = ids;
		SendHandled("MarkTutorialAsViewed", request, cb);
	}

	public void MissionRaid(string missionId, int difficulty, int tickets, Action<MissionRaidResponse> cb)
	{
		MissionRaidRequest request = new MissionRaidRequest();
		request.missionId = missionId;
		request.difficulty = difficulty;
		request.tickets = tickets;
		SendHandled("MissionRaid", request, cb);
	}

	public void MissionRaidRefresh(string missionId, int difficulty, Action<DefaultResponse> cb)
	{
		MissionRaidRefreshRequest request = new MissionRaidRefreshRequest();
		request.missionId = missionId;
		request.difficulty = difficulty;
		SendHandled("MissionRaidRefresh", request, cb);
	}

	public void MissionRevive(string missionId, Action<DefaultResponse> cb)
	{
		MissionReviveRequest request = new MissionReviveRequest();
		request.missionId = missionId;
		SendHandled("MissionRevive", request, cb);
	}

	public void NotifyUpgradedGuestAccountUsingFacebook(string facebookAccessToken, Action<Error, SocialUpgradeFacebookAccountResponse> cb)
	{
		SocialUpgradeFacebookAccountRequest request = new SocialUpgradeFacebookAccountRequest();
		request.facebookAccessToken = facebookAccessToken;
		Send("NotifyUpgradedGuestAccountUsingFacebook", request, cb);
	}

	public void PutLCDUserAccount(string facebookAccessToken, Action<Error, DefaultResponse> cb)
	{
		UserPutAccountRequest request = new UserPutAccountRequest();
		request.facebookAccessToken = facebookAccessToken;
		Send("PutLCDUserAccount", request, cb);
	}

	public void SellItems(CurrencyAmount item, Action<DefaultResponse> cb)
	{
		ItemSellRequest request = new ItemSellRequest();
		request.item = item;
		SendHandled("SellItems", request, cb);
	}

	public void SellRelic(string relicId, Action<DefaultResponse> cb)
	{
		RelicSellRequest request = new RelicSellRequest();
		request.relicId = relicId;
		SendHandled("SellRelic", request, cb);
	}

	public void SellRelic(RelicInstance relic, Action<DefaultResponse> cb)
	{
		SellRelic(relic.id, cb);
	}

	public void SocialSendEnergyRequest(string[] userIds, string requestId, Action<Error, DefaultResponse> cb)
	{
		SocialSendEnergyRequest request = new SocialSendEnergyRequest();
		request.userIds = userIds;
		request.requestId = requestId;
		Send("SocialSendEnergyRequest", request, cb);
	}

	public void TowerEquipRelic(TowerClass towerClass, ForceSide forceSide, List<RelicEquipSlot> relics, Action<DefaultResponse> cb)
	{
		TowerEquipRelicRequest request = new TowerEquipRelicRequest();
		request.towerClass = towerClass;
		request.forceSide = forceSide;
		request.relics = relics;
		SendHandled("TowerEquipRelic", request, cb);
	}

	/// <summary>
	/// Sets the relics of every tower class given, with no force side; the callback comes once, with
	/// the last answer.
	/// </summary>
	public void TowerEquipRelic(Dictionary<TowerClass, List<RelicEquipSlot>> relics, Action<DefaultResponse> cb)
	{
		int left = relics.Count;
		if (left == 0)
		{
			if (cb != null)
			{
				cb(new DefaultResponse());
			}
			return;
		}
		foreach (KeyValuePair<TowerClass, List<RelicEquipSlot>> towerRelics in relics)
		{
			TowerEquipRelic(towerRelics.Key, ForceSide.NONE, towerRelics.Value, delegate(DefaultResponse response)
			{
				left--;
				if (left == 0 && cb != null)
				{
					cb(response);
				}
			});
		}
	}

	public void UnlockHeroSlot(Action<DefaultResponse> cb)
	{
		SendHandled("UnlockHeroSlot", new DefaultRequest(), cb);
	}

	public void UnlockPerk(string championInstanceId, string rarityId, string perkId, Action<DefaultResponse> cb)
	{
		ChampionUnlockPerkRequest request = new ChampionUnlockPerkRequest();
		request.championInstanceId = championInstanceId;
		request.rarityId = rarityId;
		request.perkId = perkId;
		SendHandled("UnlockPerk", request, cb);
	}

	public void UseChampionXPItems(string championInstanceId, List<CurrencyAmount> items, Action<DefaultResponse> cb)
	{
		ChampionUseXPItemsRequest request = new ChampionUseXPItemsRequest();
		request.championInstanceId = championInstanceId;
		request.items = items;
		SendHandled("UseChampionXPItems", request, cb);
	}

	public void UseUserItems(List<CurrencyAmount> items, Action<DefaultResponse> cb)
	{
		UserUseItemsRequest request = new UserUseItemsRequest();
		request.items = items;
		SendHandled("UseUserItems", request, cb);
	}

	#endregion

	#region Sending

	/// <summary>
	/// A call whose caller gets the error, if any, with a null response.
	/// </summary>
	void Send<TResponse>(string name, TBase message, Action<Error, TResponse> cb) where TResponse : TBase, new()
	{
		Enqueue(MakeCall<TResponse>(name, message, cb, true));
	}

	/// <summary>
	/// A call whose caller gets only a successful response; errors are handled here.
	/// </summary>
	void SendHandled<TResponse>(string name, TBase message, Action<TResponse> cb) where TResponse : TBase, new()
	{
		Enqueue(MakeCall<TResponse>(name, message, Handled(cb), false));
	}

	static Action<Error, TResponse> Handled<TResponse>(Action<TResponse> cb)
	{
		if (cb == null)
		{
			return null;
		}
		return delegate(Error error, TResponse response) { cb(response); };
	}

	Call MakeCall<TResponse>(string name, TBase message, Action<Error, TResponse> cb, bool callerHandlesErrors) where TResponse : TBase, new()
	{
		Call call = new Call();
		call.name = name;
		call.message = message;
		call.callerHandlesErrors = callerHandlesErrors;
		TResponse result = default(TResponse);
		call.parse = delegate(NetworkQueue.Response response)
		{
			Error error = null;
			result = default(TResponse);
			try
			{
				SWServer.ParseNetworkResponse<TResponse>(response, delegate(Error parseError, TResponse data, SWServer.Session newSession)
				{
					error = parseError;
					result = data;
					if (newSession != null)
					{
						SWServer.CopySession(ref session, newSession);
					}
				});
			}
			catch (Exception e)
			{
				Log.Error("SessionManager: cannot read the answer to {0}: {1}", name, e);
				error = Error.Exception(e);
			}
			return error;
		};
		call.complete = delegate(Error error)
		{
			if (cb != null)
			{
				cb(error, error == null ? result : default(TResponse));
			}
		};
		return call;
	}

	void Enqueue(Call call)
	{
		queue.Add(call);
		StartProcessing();
	}

	void StartProcessing()
	{
		if (!processing && _connectedState == ConnectedState.Connected && queue.Count > 0)
		{
			StartCoroutine(ProcessQueue());
		}
	}

	/// <summary>
	/// Sends the queued calls in order while connected. A call whose answer is an error the session
	/// can mend (an expired token, a newer data model, an expired session) is sent again; a lost
	/// connection asks the player to retry; a refused call resyncs the game. Its caller is called
	/// back once it has its answer, the profile merged and the data model up to date.
	/// </summary>
	IEnumerator ProcessQueue()
	{
		processing = true;
		while (queue.Count > 0 && _connectedState == ConnectedState.Connected)
		{
			Call call = queue[0];
			int generation = queueGeneration;
			float started = Time.realtimeSinceStartup;
			bool answered = false;
			bool resync = false;

			while (!answered && !resync)
			{
				yield return StartCoroutine(Exchange(call));
				if (generation != queueGeneration)
				{
					break;
				}
				Error error = call.error;
				if (error == null || call.callerHandlesErrors && !IsSessionError(error))
				{
					answered = true;
				}
				else if (error.code == ErrorCode.LCDTokenExpired)
				{
					LCDController.instance.lcdTokenValid = false;
				}
				else if (error.code == ErrorCode.DataModelUpdateRequired)
				{
					yield return StartCoroutine(UpdateDataModel());
				}
				else if (error.code == ErrorCode.SessionExpired)
				{
					_connectedState = ConnectedState.Disconnected;
					Connect();
					while (_connectedState != ConnectedState.Connected)
					{
						yield return null;
					}
				}
				else if (ShowFatalPopup(error))
				{
					processing = false;
					yield break;
				}
				else if (IsConnectionError(error))
				{
					yield return StartCoroutine(AskRetry(error));
				}
				else
				{
					resync = true;
				}
			}

			if (generation != queueGeneration)
			{
				// The queue was cleared while this call was out: nobody waits for it any more.
				continue;
			}
			queue.RemoveAt(0);

			if (resync)
			{
				Log.Error("SessionManager: the server refused {0}: {1}", call.name, call.error);
				PopupManager.ShowPopup(PopupDataModel.OutOfSync(Resync));
				continue;
			}
			if (call.error == null)
			{
				yield return StartCoroutine(UpdateDataModel());
			}
			while (Time.realtimeSinceStartup - started < call.minDuration)
			{
				yield return null;
			}
			if (generation == queueGeneration)
			{
				call.complete(call.error);
			}
		}
		processing = false;
	}

	/// <summary>
	/// Sends a call once (after the LCD token is valid) and reads its answer into call.error.
	/// </summary>
	IEnumerator Exchange(Call call)
	{
		yield return StartCoroutine(LCDController.instance.WaitForValidToken());

		if (call.request == null)
		{
			call.request = new NetworkQueue.Request();
			call.request.url = AppConfig.serverUrl.TrimEnd('/') + "/" + call.name;
		}
		call.request.body = ThriftUtility.SerializeBinary(call.message);
		SWServer.AddCommonHeadersToRequest(call.request);
		SWServer.AddSessionToRequest(session, call.request);
		// Kept from the first send, so the server knows a resent call.
		SWServer.AddUniqueRequestId(session, call.request);

		NetworkQueue.Response response = null;
		NetworkQueue.instance.Send(call.request, delegate(NetworkQueue.Response answer) { response = answer; });
		while (response == null)
		{
			yield return null;
		}
		call.error = call.parse(response);
	}

	/// <summary>
	/// Errors the session deals with whatever the caller: they are never handed to it.
	/// </summary>
	static bool IsSessionError(Error error)
	{
		switch (error.code)
		{
			case ErrorCode.LCDTokenExpired:
			case ErrorCode.DataModelUpdateRequired:
			case ErrorCode.SessionExpired:
			case ErrorCode.Maintenance:
			case ErrorCode.BinaryUpdateRequired:
			case ErrorCode.DuplicateSession:
			case ErrorCode.Banned:
				return true;
		}
		return false;
	}

	static bool IsConnectionError(Error error)
	{
		switch (error.code)
		{
			case ErrorCode.Communication:
			case ErrorCode.Exception:
			case ErrorCode.Deserialize:
			case ErrorCode.UnknownError:
			case ErrorCode.Flood:
				return true;
		}
		return false;
	}

	/// <summary>
	/// Shows the popup of an error that ends the game (maintenance, an app too old, another device
	/// on the account, a ban); true when it was one.
	/// </summary>
	static bool ShowFatalPopup(Error error)
	{
		switch (error.code)
		{
			case ErrorCode.Maintenance:
				PopupManager.ShowPopup(PopupDataModel.Maintenance(error.message));
				return true;
			case ErrorCode.BinaryUpdateRequired:
				PopupManager.ShowPopup(PopupDataModel.BinaryUpdateRequired(error.extraData));
				return true;
			case ErrorCode.DuplicateSession:
				PopupManager.ShowPopup(PopupDataModel.DuplicateSession());
				return true;
			case ErrorCode.Banned:
				PopupManager.ShowPopup(PopupDataModel.Banned());
				return true;
		}
		return false;
	}

	/// <summary>
	/// Asks the player to retry (or quit), and waits for the retry.
	/// </summary>
	static IEnumerator AskRetry(Error error)
	{
		Log.Warning("SessionManager: connection error: {0}", error);
		bool retry = false;
		Action onRetry = delegate { retry = true; };
		PopupManager.ShowPopup(error.code == ErrorCode.Flood ? PopupDataModel.NetworkErrorFlood(onRetry) : PopupDataModel.NetworkError(onRetry));
		while (!retry)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Goes back to the splash and logs in again, dropping the calls not answered yet.
	/// </summary>
	void Resync()
	{
		SceneTransitionManager.ClearHistory();
		Singleton<InitializationManager>.instance.GoOnline();
		ClearRequestQueue();
		PopupManager.ClearAllPopUps();
		SceneTransitionManager.PopToScene(SceneRegistry.SplashScene);
	}

	/// <summary>
	/// When the server's data model (dm-version/dm-hash headers) differs from the one the game
	/// holds, downloads it from dm-url, stores it as the dynamic data model and sets it up through
	/// InitializationManager.DataModelCacheData. A failed download leaves the held one in place.
	/// </summary>
	IEnumerator UpdateDataModel()
	{
		InitializationManager initialization = InitializationManager.instance;
		if (updatingDataModel || session == null || string.IsNullOrEmpty(session.dataModelUrl))
		{
			yield break;
		}
		bool changed = session.dataModelVersion != initialization.dataModelVersion
			|| !string.IsNullOrEmpty(session.dataModelHash) && session.dataModelHash != initialization.dataModelHash;
		if (!changed)
		{
			yield break;
		}

		updatingDataModel = true;
		Log.Info("SessionManager: fetching data model version {0} from {1}", session.dataModelVersion, session.dataModelUrl);
		NetworkQueue.Request request = new NetworkQueue.Request();
		request.url = session.dataModelUrl;
		NetworkQueue.Response response = null;
		LowPriorityQueue.instance.Send(request, delegate(NetworkQueue.Response answer) { response = answer; });
		while (response == null)
		{
			yield return null;
		}
		if (response.error != null || response.bodyBytes == null || response.bodyBytes.Length == 0)
		{
			Log.Error("SessionManager: cannot download the data model from {0}: {1}", request.url, response.error);
			updatingDataModel = false;
			yield break;
		}

		ConnectDataModel config = new ConnectDataModel();
		config.version = session.dataModelVersion;
		config.hash = session.dataModelHash;
		config.assetUrl = session.dataModelUrl;
		byte[] dataModel = response.bodyBytes;
		AccessBase.Error error = null;
		bool written = false;
		WorkQueue.Do(delegate
		{
			error = DataModelFile.instance.WriteDynamic(dataModel, config);
			written = true;
		});
		while (!written)
		{
			yield return null;
		}
		if (error != null)
		{
			Log.Error("SessionManager: cannot store the data model: {0}", error.description);
			updatingDataModel = false;
			yield break;
		}

		initialization.dataModelVersion = config.version;
		initialization.dataModelHash = config.hash;
		initialization.dataModelAssetUrl = config.assetUrl;
		yield return StartCoroutine(initialization.DataModelCacheData());
		updatingDataModel = false;
	}

	#endregion
}
