/*
 * Abstract base for the per-event-type controllers. It fixes the contract for refreshing user data
 * and leaderboards and for reading event configuration, and it holds the leaderboard state the
 * subclasses share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class EventManagerController : MonoBehaviour
{
	/// <summary>
	/// RefreshLeaderboards uses this minimum gap to throttle calls made with fromTryRefresh,
	/// multiplying it by Consts.MILISECONDS before comparing against server time.
	/// </summary>
	protected const int MIN_TIME_BETWEEN_LEADERBOARDS_UPDATE_SEGS = 300;

	/// <summary>
	/// Set after leaderboards have been fetched for an ENDED event, so they are not fetched again.
	/// </summary>
	protected bool 		hasLastLeaderboardsOnEventEnd	= false;
	/// <summary>
	/// Stays -1 until the first completed leaderboard refresh stores the server time.
	/// </summary>
	protected long 	lastTimeLeaderBoardsUpdated = -1;

	public abstract AsyncResult<bool> RefreshCurrentEventUserData(SWTDEventDM currentEvent);
	public abstract IEnumerator RefreshCurrentEventUserDataCoroutine(SWTDEventDM currentEvent);
	public abstract IEnumerator RefreshLeaderboards(SWTDEventDM currentEvent, bool fromTryRefresh = false);

	public abstract string heroOfferId();
	public abstract string currentDayId();
	public abstract string heroRewardId();
	public abstract string missionGateLS();
	public abstract string missionGateDS();
	public abstract string eventMainRewardHowToGetHelpPageId();
	public abstract long heroOfferEndTs();
	public abstract int currentBracket();
	public abstract Dictionary<string, HowToPlayEventPageDM> howToPlayEventPages();
	public abstract Dictionary<string, HowToPlayFirstTimeHelpPageDM> howToPlayFirstTimePages();

	public abstract AssetScreenDM eventScreenDM(string assetId);

	public abstract string GetUserAccumulatedEventPoints ();
	public abstract int GetUserAccumulatedEventPointsValue ();
	public abstract string GetUserRankPosition ();
	
	public abstract RewardSetDM GetRewardSet(string rewardSetId);
	public abstract RewardSetDM GetRouletteRewardSet (string rewardSetId);
	public abstract EventPointsRewardDM GetPointsReward(string dayId);
	
	public abstract Dictionary<string, EventDayDM> GetEventDays();
	
}
