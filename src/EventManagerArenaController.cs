/*
 * Keeps the arena event's per-day user data and its leaderboards on the client.
 * RefreshCurrentEventUserData starts a coroutine that uses the event state to decide whether to
 * fetch the user's day data through ArenaLand. That data is stored on the user profile, and then
 * RefreshLeaderboards runs. RefreshLeaderboards fetches up to three boards in parallel, ranks them
 * with SortAscending and picks the player's own entry. Callers read the outcome from the isDone
 * and error flags of the returned AsyncResult. The other overrides read arena tables from
 * ClientDataModel.current or fields of the profile's arena data.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System.Linq;
using System.Collections.Generic;

public class EventManagerArenaController : EventManagerController
{
	private ArenaUserScore[] _topScores;
	public ArenaUserScore[] topScores
	{
		get { return _topScores; }
		set { _topScores = value; }
	}

	private ArenaUserScore[] _friendsScores;
	public ArenaUserScore[] friendsScores
	{
		get { return _friendsScores; }
		set { _friendsScores = value; }
	}

	private ArenaUserScore _userDailyScore;
	public ArenaUserScore userDailyScore
	{
		get { return _userDailyScore; }
		set { _userDailyScore = value; }
	}

	private ArenaUserScore[] _top100Scores;
	public ArenaUserScore[] top100Scores
	{
		get { return _top100Scores; }
		set { _top100Scores = value; }
	}

	/// <summary>
	/// Starts the boards as empty arrays so they can be read and iterated before the first server
	/// answer arrives. userDailyScore stays null until a refresh finds the player.
	/// </summary>
	IEnumerator Start()
	{
		_topScores = new ArenaUserScore[0];
		_friendsScores = new ArenaUserScore[0];
		_top100Scores = new ArenaUserScore[0];

		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
	}

	/// <summary>
	/// With no event, this returns at once with error set. Otherwise
	/// RefreshArenaEventUserDataCoroutine completes the returned AsyncResult later, so callers must
	/// wait on isDone instead of reading it right away.
	/// </summary>
	public override AsyncResult<bool> RefreshCurrentEventUserData(SWTDEventDM currentEvent)
	{
		AsyncResult<bool> asyncResult = new AsyncResult<bool>();

		if( currentEvent == null )
		{
			asyncResult.error = true;
			asyncResult.isDone = true;
			return asyncResult;
		}

		return RefreshAreneEventUserData(currentEvent, asyncResult);
	}

	/// <summary>
	/// Lets callers yield until the refresh finishes. Any error stays inside the AsyncResult, which
	/// this wrapper does not hand back.
	/// </summary>
	public override IEnumerator RefreshCurrentEventUserDataCoroutine(SWTDEventDM currentEvent)
	{
		AsyncResult<bool> asyncResult = RefreshCurrentEventUserData(currentEvent);
		yield return StartCoroutine(asyncResult.WaitForCompletition());
	}

	private AsyncResult<bool> RefreshAreneEventUserData(SWTDEventDM currentEvent, AsyncResult<bool> asyncResult)
	{
		StartCoroutine(RefreshArenaEventUserDataCoroutine(currentEvent, asyncResult));
		return asyncResult;
	}

	/// <summary>
	/// COMING_SOON finishes without error. ENDED drops the cached day data. ACTIVE asks the server only
	/// when there is no cached day, its dayId is not in GetEventDays, or it differs from the
	/// manager's current day. Any other state ends with an error.
	/// </summary>
	private IEnumerator RefreshArenaEventUserDataCoroutine(SWTDEventDM currentEvent, AsyncResult<bool> asyncResult = null)
	{
		if(currentEvent == null)
		{
			asyncResult.error = true;
			asyncResult.isDone = true;
			yield break;
		}

		UserProfile profile = UserProfileManager.instance.userProfile;
		SWTDEventManager manager = SWTDEventManager.instance;
		
		bool shouldRefresh = false;
		
		if(currentEvent.state == SWTDEventState.COMING_SOON)
		{
			asyncResult.isDone = true;
			yield break;
		}
		else if(currentEvent.state == SWTDEventState.ENDED)
		{
			profile.arenaEventUserData = null;

			// RefreshLeaderboards sets this flag once it has run for an ended event. The final
			// boards are therefore fetched a single time, and later calls keep them.
			if(!hasLastLeaderboardsOnEventEnd)
				yield return StartCoroutine(RefreshLeaderboards(currentEvent));

			asyncResult.isDone = true;
			yield break;
		}
		else if(currentEvent.state == SWTDEventState.ACTIVE)
		{
			if(manager.currentEventDay == null)
			{
				asyncResult.error = true;
				asyncResult.isDone = true;
				yield break;
			}
			
			EventDayDM serverDay = null;
			if(profile.arenaEventUserData != null)
				serverDay = GetEventDays().TryGetValue(profile.arenaEventUserData.dayId);

			if(profile.arenaEventUserData == null || serverDay == null || serverDay.id != manager.currentEventDay.id)
				shouldRefresh = true;
		}
		else
		{
			asyncResult.error = true;
			asyncResult.isDone = true;
			Log.Error("unknown state: should implement!");
			yield break;
		}
		
		if(!shouldRefresh)
		{
			asyncResult.isDone = true;
			yield break;
		}

		bool ready = false;
		// The callback sets ready whether the call succeeded or failed, so the loop below ends
		// once the server answers. On error the profile keeps whatever arena data it had.
		SessionManager.instance.ArenaLand(currentEvent.id, (Error err, ArenaLandResponse resp) => {
			
			if(err == null)
				UserProfileManager.instance.userProfile.arenaEventUserData = resp.payload;

			ready = true;
		});
		while(!ready) yield return null;
		// A failed ArenaLand leaves the previous data in place, so this error path is taken only
		// when nothing was cached before the call.
		if(UserProfileManager.instance.userProfile.arenaEventUserData == null)
		{
			Log.Error("EventManagerArena: Couldn't retrieve arena event data from server.");
			asyncResult.error = true;
			asyncResult.isDone = true;
			yield break;
		}
		
		yield return StartCoroutine(RefreshLeaderboards(currentEvent));
		
		asyncResult.isDone = true;
	}

	public override IEnumerator RefreshLeaderboards(SWTDEventDM currentEvent, bool fromTryRefresh = false)
	{
		// Only calls made with fromTryRefresh are throttled. They are skipped until ServerTs
		// passes the last update time plus MIN_TIME_BETWEEN_LEADERBOARDS_UPDATE_SEGS times
		// Consts.MILISECONDS.
		if(fromTryRefresh && TimeUtility.ServerTs < lastTimeLeaderBoardsUpdated + MIN_TIME_BETWEEN_LEADERBOARDS_UPDATE_SEGS * Consts.MILISECONDS)
			yield break;

		Log.Debug("SWTDEventController.ArenaRefreshLeaderboards()");
		// Boards are requested only while the event is ACTIVE or ENDED. In any other state the method ends
		// without touching the stored boards or the timestamp.
		if(currentEvent == null || (currentEvent.state != SWTDEventState.ACTIVE && currentEvent.state != SWTDEventState.ENDED))
		{
			bool currentEventIsNull = currentEvent == null;
			string currentEventState = (!currentEventIsNull) ? currentEvent.state.ToString() : "current event is null";
			Log.Debug("SWTDEventController.ArenaRefreshLeaderboards() -> current event is null {0} or current event state is not valid -> {1}", currentEventIsNull, currentEventState);
			yield break;
		}

		UserProfile profile = UserProfileManager.instance.userProfile;
		// Scores are written to the controller registered on SWTDEventManager. The ENDED flag and
		// the timestamp at the end are set on this instance.
		EventManagerArenaController manager = SWTDEventManager.instance.managerController as EventManagerArenaController;

		// Friends are requested only for a Facebook-logged user while the event is not ENDED.
		// Otherwise friendsScores keeps its current value.
		bool friendsReady = !profile.IsLoggedWithFacebook || currentEvent.state == SWTDEventState.ENDED;
		if(!friendsReady)
		{
			SessionManager.instance.ArenaGetFriendsRanking(currentEvent.id, profile.socialData.facebookAccessToken, (Error err, ArenaGetFriendsRankingResponse resp) =>
			{
				if(err == null)
					manager.friendsScores = SortAscending(resp.payload ?? new ArenaUserScore[0]);

				friendsReady = true;
			});
		}

		// The daily and top-100 requests run alongside the friends request. Each callback replaces
		// its board only on success, so a failed request leaves the previous array.
		bool topTierReady = false;
		SessionManager.instance.ArenaGetDailyLeaderboard(currentEvent.id, (Error err, ArenaGetDailyLeaderboardResponse resp) =>
		{
			if(err == null)
				manager.topScores = SortAscending(resp.payload ?? new ArenaUserScore[0]);

			topTierReady = true;
		});

		bool top100Ready = false;
		SessionManager.instance.ArenaGetDailyTopRanking(currentEvent.id, (Error err, ArenaGetDailyTopRankingResponse resp) =>
		{
			if(err == null)
				manager.top100Scores = SortAscending(resp.payload ?? new ArenaUserScore[0]);

			top100Ready = true;
		});

		// Polled once per frame until every started request has answered.
		while(!topTierReady || !friendsReady || !top100Ready)
			yield return null;

		// Takes the first top-board entry whose userId matches the player's id. If none matches,
		// userDailyScore keeps its earlier value.
		foreach (var score in manager.topScores)
		{
			if (score.userId == profile.basicUserData._id.ToString())
			{
				manager.userDailyScore = score;
				break;
			}
		}

		if(currentEvent.state == SWTDEventState.ENDED)
			hasLastLeaderboardsOnEventEnd = true;

		// Reached only after all requests have answered, even failed ones, so the throttle window
		// restarts either way.
		lastTimeLeaderBoardsUpdated = TimeUtility.ServerTs;
	}

	/// <summary>
	/// A value of -1 means there is no daily score and is returned here as null. A real score of -1
	/// would also come back as null.
	/// </summary>
	public override string GetUserAccumulatedEventPoints ()
	{
		int temp = GetUserAccumulatedEventPointsValue ();

		if (temp == -1) {
			return null;
		} else {
			return temp.ToString ();
		}
	}

	public override int GetUserAccumulatedEventPointsValue ()
	{
		if (userDailyScore == null) {
			return -1;
		} else {
			return userDailyScore.score;
		}
	}

	public override string GetUserRankPosition ()
	{
		if (userDailyScore == null) {
			return null;
		} else {
			return userDailyScore.rankPosition.ToString ();
		}
	}

	/// <summary>
	/// Sorts a list copy with ArenaUserScore.SortByRankPositionDescending, then numbers the result
	/// 1, 2, 3 in that order with no shared places, so tied scores still get distinct ranks. The
	/// input must not be null; callers pass an empty array in place of a null payload.
	/// </summary>
	public static ArenaUserScore[] SortAscending(ArenaUserScore[] toSortArray)
	{
		List<ArenaUserScore> temp = toSortArray.ToList();
		temp.Sort( new ArenaUserScore.SortByRankPositionDescending() );
		toSortArray = temp.ToArray();
		SetRankPositions (toSortArray, 1, false);
		return toSortArray;
	}

	/// <summary>
	/// The first entry gets startingPosition, and the counter grows by one per entry even on ties.
	/// With sharePositions, an entry equal in score to the previous one reuses its rank: scores 50,
	/// 50, 30 become 1, 1, 3. Without sharing they become 1, 2, 3.
	/// </summary>
	private static void SetRankPositions(ArenaUserScore[] toSortArray, int startingPosition = 1, bool sharePositions = true)
	{
		int auxIterator = startingPosition;
		for (int i = 0; i < toSortArray.Length; i++) 
		{
			if (i == 0) 
			{
				toSortArray[i].rankPosition = auxIterator;
				auxIterator++;
			} 
			else 
			{
				
				if (sharePositions && toSortArray[i].score == toSortArray [i - 1].score) 
				{
					toSortArray [i].rankPosition = toSortArray [i - 1].rankPosition;
				} 
				else 
				{
					toSortArray [i].rankPosition = auxIterator;
				}
				
				auxIterator++;
			}
		}
	}

	public override string heroOfferId() { return null; }
	/// <summary>
	/// Reads dayId directly, so the profile's arena data must be set when this is called; that data
	/// is cleared once the event has ended.
	/// </summary>
	public override string currentDayId() { return UserProfileManager.instance.userProfile.arenaEventUserData.dayId; }
	public override string heroRewardId() { return ClientDataModel.current.arenaControlVarsDM.heroReward; }
	public override string missionGateDS() { return ClientDataModel.current.arenaControlVarsDM.missionGateDS; }
	public override string missionGateLS() { return ClientDataModel.current.arenaControlVarsDM.missionGateLS; }
	public override string eventMainRewardHowToGetHelpPageId() { return ClientDataModel.current.arenaControlVarsDM.eventMainRewardHowToGetHelpPageId; }
	public override long heroOfferEndTs() { return ClientDataModel.current.arenaControlVarsDM.heroOfferEndTs; }
	/// <summary>
	/// -1 stands for no arena data loaded.
	/// </summary>
	public override int currentBracket()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		return (profile.arenaEventUserData == null) ? -1 : profile.arenaEventUserData.currentBracket;
	}
	
	public override Dictionary<string, HowToPlayEventPageDM> howToPlayEventPages() { return ClientDataModel.current.arenaHowToPlayEventPagesDM; }
	public override Dictionary<string, HowToPlayFirstTimeHelpPageDM> howToPlayFirstTimePages() { return ClientDataModel.current.arenaHowToPlayFirstTimeHelpPagesDM; }
	
	/// <summary>
	/// Keyed lookups into the arena tables of ClientDataModel.current.
	/// </summary>
	public override AssetScreenDM eventScreenDM(string assetId) { return ClientDataModel.current.arenaEventScreensDM.TryGetValue(assetId); }
	public override RewardSetDM GetRewardSet(string rewardSetId) { return ClientDataModel.current.arenaRewardSetDM.TryGetValue(rewardSetId); }
	public override RewardSetDM GetRouletteRewardSet(string rewardSetId){ return ClientDataModel.current.arenaRouletteRewardSetsDM.TryGetValue(rewardSetId); }
	public override EventPointsRewardDM GetPointsReward(string dayId) { return ClientDataModel.current.arenaPointsRewardDM.TryGetValue(dayId); }
	
	public override Dictionary<string, EventDayDM> GetEventDays() { return ClientDataModel.current.arenaEventDaysDM; }
}
