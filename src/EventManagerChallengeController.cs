/*
 * Keeps the challenge event's per-day user data and its daily and friends leaderboards. A
 * coroutine started by RefreshCurrentEventUserData uses the event state to decide whether to fetch
 * the user's day data through EventLand. That data is stored on the profile as
 * challengeEventUserData, and then the boards are refreshed. Ranking goes through
 * MissionLeaderboard, whose results are copied back into UserScore arrays. The remaining overrides
 * read the event tables in ClientDataModel.current or fields of the profile's challenge data.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System.Linq;
using System.Collections.Generic;

public class EventManagerChallengeController : EventManagerController
{
	private UserScore[] _topScores;
	public UserScore[] topScores
	{
		get { return _topScores; }
		set { _topScores = value; }
	}

	private UserScore[] _friendsScores;
	public UserScore[] friendsScores
	{
		get { return _friendsScores; }
		set { _friendsScores = value; }
	}

	private UserScore _userDailyScore;
	public UserScore userDailyScore
	{
		get { return _userDailyScore; }
		set { _userDailyScore = value; }
	}

	/// <summary>
	/// Empty boards keep the Select calls in RefreshLeaderboards working when a request fails or
	/// the friends request is skipped before any data has arrived.
	/// </summary>
	void Start()
	{
		_topScores = new UserScore[0];
		_friendsScores = new UserScore[0];
	}

	/// <summary>
	/// Completes with an error at once for a null event. Otherwise the coroutine completes the
	/// returned AsyncResult later, and callers wait on isDone.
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
		
		return RefreshChallengeEventUserData(currentEvent, asyncResult);
	}
	
	public override IEnumerator RefreshCurrentEventUserDataCoroutine(SWTDEventDM currentEvent)
	{
		AsyncResult<bool> asyncResult = RefreshCurrentEventUserData(currentEvent);
		yield return StartCoroutine(asyncResult.WaitForCompletition());
	}

	private AsyncResult<bool> RefreshChallengeEventUserData(SWTDEventDM currentEvent, AsyncResult<bool> asyncResult)
	{
		StartCoroutine(RefreshChallengeEventUserDataCoroutine(currentEvent, asyncResult));
		return asyncResult;
	}

	/// <summary>
	/// COMING_SOON ends without error. ENDED clears the stored day data and fetches the final
	/// boards once. ACTIVE calls EventLand only when the cached day is missing, not found in
	/// GetEventDays, or not the manager's current day. Any other state fails.
	/// </summary>
	private IEnumerator RefreshChallengeEventUserDataCoroutine(SWTDEventDM currentEvent, AsyncResult<bool> asyncResult = null)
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
			profile.challengeEventUserData = null;

		    // RefreshLeaderboards sets this flag after running for an ended event, so the final
		    // boards are fetched one time.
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
			if(profile.challengeEventUserData != null)
				serverDay = GetEventDays().TryGetValue(profile.challengeEventUserData.dayId);

			if(profile.challengeEventUserData == null || serverDay == null || serverDay.id != manager.currentEventDay.id)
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
		// ready is set whether or not the call fails. On failure the profile keeps its previous
		// challenge data.
		SessionManager.instance.EventLand(currentEvent.id, (Error err, EventLandResponse resp) => {
			
			if(err == null)
				UserProfileManager.instance.userProfile.challengeEventUserData = resp.payload;

			ready = true;
		});
		while(!ready) yield return null;
		// A failed call keeps earlier data, so this error fires only when no data existed before
		// the call.
		if(UserProfileManager.instance.userProfile.challengeEventUserData == null)
		{
			Log.Error("EventManagerChallenge: Couldn't retrieve event data from server.");
			asyncResult.error = true;
			asyncResult.isDone = true;
			yield break;
		}

		yield return StartCoroutine(RefreshLeaderboards(currentEvent));

		asyncResult.isDone = true;
	}

	public override IEnumerator RefreshLeaderboards(SWTDEventDM currentEvent, bool fromTryRefresh = false)
	{
		// Throttles only calls flagged fromTryRefresh. They are skipped until the stored update
		// time plus MIN_TIME_BETWEEN_LEADERBOARDS_UPDATE_SEGS times Consts.MILISECONDS has passed
		// in server time.
		if(fromTryRefresh && TimeUtility.ServerTs < lastTimeLeaderBoardsUpdated + MIN_TIME_BETWEEN_LEADERBOARDS_UPDATE_SEGS * Consts.MILISECONDS)
			yield break;
		Log.Debug("SWTDEventChallenge.RefreshLeaderboards()");
		// Unlike the arena version, any state of a non-null event is accepted here.
		if(currentEvent == null)
		    yield break;

		UserProfile profile = UserProfileManager.instance.userProfile;
		// Boards go to the controller registered on SWTDEventManager. The flag and timestamp at
		// the end are set on this instance.
		EventManagerChallengeController manager = SWTDEventManager.instance.managerController as EventManagerChallengeController;
		
		// The friends board is skipped only for users not logged in with Facebook, which leaves
		// friendsScores as it was.
		bool friendsReady = !profile.IsLoggedWithFacebook;
		if(!friendsReady)
		{
			SessionManager.instance.EventGetFriendsLeaderboard(currentEvent.id, profile.socialData.facebookAccessToken, (Error err, EventGetFriendsLeaderboardResponse resp) =>
			{
				if(err == null)
					manager.friendsScores = resp.payload ?? new UserScore[0];

				friendsReady = true;
			});
		}
		
		bool topReady = false;
		// Both requests run together, and a failed one leaves its previous array untouched.
		SessionManager.instance.EventGetDailyLeaderboard(currentEvent.id, (Error err, EventGetDailyLeaderboardResponse resp) =>
		{
			if(err == null)
				manager.topScores = resp.payload ?? new UserScore[0];

			topReady = true;
		});

		while(!topReady || !friendsReady)
			yield return null;

        // Server scores are copied into UserScoreSmall entries so MissionLeaderboard.SortAscending
        // can order and rank them. New UserScore objects are then built that hold only userId,
        // score and rankPosition.
        var friendsBoard = new MissionLeaderboard();
        friendsBoard.scores = manager.friendsScores.Select(s => new UserScoreSmall{ userId = s.userId, score = s.score }).ToArray();
        friendsBoard.SortAscending();
        manager.friendsScores = friendsBoard.scores.Select(s => new UserScore{ userId = s.userId, score = s.score, rankPosition = s.rankPosition }).ToArray();
		
		var topBoard = new MissionLeaderboard();
		
		topBoard.scores = manager.topScores.Select(s => new UserScoreSmall{ userId = s.userId, score = s.score }).ToArray();
		topBoard.SortAscending();
		
		
		manager.topScores = topBoard.scores.Select(s => new UserScore{ userId = s.userId, score = s.score, rankPosition = s.rankPosition }).ToArray();

		// topScores was just rebuilt, so a match is a new object on each refresh. With no match,
		// userDailyScore keeps the previous entry.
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

		// Set once both requests have answered, whether they failed or not.
		lastTimeLeaderBoardsUpdated = TimeUtility.ServerTs;
	}

	/// <summary>
	/// null stands for no daily score, and a real score of -1 also comes back as null.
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

	public override string heroOfferId() { return null; }
	/// <summary>
	/// Requires challengeEventUserData to be set; it is cleared once the event has ended.
	/// </summary>
	public override string currentDayId() { return UserProfileManager.instance.userProfile.challengeEventUserData.dayId; }
	public override string heroRewardId() { return ClientDataModel.current.eventControlVarsDM.heroReward; }
	public override string missionGateDS() { return ClientDataModel.current.eventControlVarsDM.missionGateDS; }
	public override string missionGateLS() { return ClientDataModel.current.eventControlVarsDM.missionGateLS; }
	public override string eventMainRewardHowToGetHelpPageId() { return ClientDataModel.current.eventControlVarsDM.eventMainRewardHowToGetHelpPageId; }
	public override long heroOfferEndTs() { return ClientDataModel.current.eventControlVarsDM.heroOfferEndTs; }
	/// <summary>
	/// -1 when no challenge data is loaded.
	/// </summary>
	public override int currentBracket()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		return (profile.challengeEventUserData == null) ? -1 : profile.challengeEventUserData.currentBracket;
	}
	public override Dictionary<string, HowToPlayEventPageDM> howToPlayEventPages() { return ClientDataModel.current.howToPlayEventPagesDM; }
	public override Dictionary<string, HowToPlayFirstTimeHelpPageDM> howToPlayFirstTimePages() { return ClientDataModel.current.howToPlayFirstTimeHelpPagesDM; }

	/// <summary>
	/// Keyed lookups into the event tables of ClientDataModel.current.
	/// </summary>
	public override AssetScreenDM eventScreenDM(string assetId) { return ClientDataModel.current.eventScreensDM.TryGetValue(assetId); }
	public override RewardSetDM GetRewardSet(string rewardSetId) { return ClientDataModel.current.eventRewardSetDM.TryGetValue(rewardSetId); }
	public override RewardSetDM GetRouletteRewardSet(string rewardSetId){ return ClientDataModel.current.eventRouletteRewardSetsDM.TryGetValue(rewardSetId); }
	public override EventPointsRewardDM GetPointsReward(string dayId) { return ClientDataModel.current.eventPointsRewardDM.TryGetValue(dayId); }

	public override Dictionary<string, EventDayDM> GetEventDays() { return ClientDataModel.current.eventDaysDM; }
}
