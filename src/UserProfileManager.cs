/*
 * Holds the current UserProfile, merges partial profile updates into it and raises events for the
 * changes. UpdateUserProfile copies each section that is non-null in the incoming profile onto the
 * stored one. Before overwriting, it raises onBasicUserDataUpdated, onRankUp through
 * CheckPlayerRankUpdated, and AchievementUpdated, then calls PostRead and the Updated event. Init
 * starts a coroutine that waits until the profile and client data are ready and then, once a
 * second, refills mission energy from elapsed server time. It also keeps short-lived flags:
 * recently unlocked missions and planet, the next-difficulty flag and the music side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using LocalDataModel;
using System;

public class UserProfileManager : Singleton<UserProfileManager>
{
	public delegate void UpdatedCallback( UserProfile newUserProfile );
	public event UpdatedCallback Updated;

	public delegate void AchievementUpdatedCallback( Dictionary<string, Achievement> oldAchievements, Dictionary<string, Achievement> newAchievements );
	public event AchievementUpdatedCallback AchievementUpdated;

	public event Action<BasicUserData, BasicUserData> onBasicUserDataUpdated;
    public event Action<BasicUserData, BasicUserData> onRankUp; // Saves previous BasicUserData and new one.

    UserProfile _userProfile;
	bool _unlockedNextDifficulty;
	/// <summary>
	/// AddNewMissionUnlocked does not check for duplicates, so the same id can appear more than
	/// once; RemoveNewMissionUnlocked removes every copy.
	/// </summary>
	List<string> newMissionsUnlocked = new List<string>(); // Mission Ids.
	string _newPlanetUnlockedId; // Planet Id.

    private YieldInstruction waitOneSecond = new WaitForSeconds(1f);

    // Locally saved, not on the server.
    public bool userJustLoadedLinkedAccount = false;

    public void SetUnlockedNextDifficulty(bool val)
    {
        _unlockedNextDifficulty = val;
    }

    public bool GetUnlockedNextDifficulty()
    {
        return _unlockedNextDifficulty;
    }

	// New missions unlocked
	public void AddNewMissionUnlocked(string missionId)
	{
		newMissionsUnlocked.Add(missionId);
	}

	public void RemoveNewMissionUnlocked(string missionId)
	{
        // Notice O(n)
        newMissionsUnlocked.RemoveAll(m => m == missionId);
	}

	public bool IsMissionRecentlyUnlocked(string missionId)
	{
		return newMissionsUnlocked.Contains(missionId);
	}

	// Planet unlocked - Same thing as Missions
	public void RemoveNewPlanetUnlocked(){
		// An empty id means no planet is pending; IsPlanetRecentlyUnlocked treats null the same
		// way.
		_newPlanetUnlockedId = string.Empty;
	}

	public void SetNewPlanetUnlockedId(string planetId)
	{
		_newPlanetUnlockedId = planetId;
	}

	public bool IsPlanetRecentlyUnlocked()
	{
		return !string.IsNullOrEmpty( _newPlanetUnlockedId );
	}

	public string GetNewPlanetUnlockedId()
	{
		return IsPlanetRecentlyUnlocked() ? _newPlanetUnlockedId : string.Empty;
	}
	
	// Second login shown
	public bool secondLoginShown { get; set; }
	
	// Mission played
	public string lastPlayedMissionUid { get; set; }

	public UserProfile userProfile
	{
		get { return _userProfile; }
	}
	
    /// <summary>
    /// Calls the callback.
    /// </summary>
	public void OnUpdated()
	{
		if ( Updated != null ) {
			Updated( _userProfile );
		}
	}

	public IEnumerator WaitForUserProfile()
	{
		// Checks once per frame and ends only when the profile is set, the client data model
		// exists and its post-processing has finished.
		while ( this.userProfile == null || ClientDataModel.current == null || ! ClientDataModel.postProcessFinished ) {
			yield return null;
		}
	}

	bool initialized = false;
	public void Init()
	{
		// Guard that keeps repeated Init calls from starting extra energy coroutines.
		if(initialized) return;
		initialized = true;
		StartCoroutine(EnergyRechargeCoroutine());
	}

	/// <summary>
	/// Checks the player rank updated.
	/// </summary>
	/// <param name="oldBasicData">Old basic user data.</param>
	/// <param name="newBasicData">New basic user data.</param>
	private bool CheckPlayerRankUpdated(BasicUserData oldBasicData, BasicUserData newBasicData)
	{
		// If old basic data is null, we should not show it, since is the first loading of the profile.
		if (oldBasicData == null) return false;

		// Points are compared first. Example: 1200 to 1350 points within the same rank gives
		// false, and only a change of rank can give true.
		int playerXPOld = oldBasicData.playerRankPoints;
		int playerXPNew = newBasicData.playerRankPoints;

		// Player XP changed?
		if (playerXPOld == playerXPNew)
			return false;

		int playerLevelOld = UserProgressionUtils.PlayerXpToRank(playerXPOld);
		int playerLevelNew = UserProgressionUtils.PlayerXpToRank(playerXPNew);

		// Player Level changed?
        if (playerLevelOld != playerLevelNew &&
            ! UserProfileManager.instance.userJustLoadedLinkedAccount &&
            onRankUp != null)
        {
            // Returns true only when there is a listener, so a rank change with no subscriber
            // still returns false.
            onRankUp.Invoke(oldBasicData, newBasicData);
			return true;
		}

		return false;
	}

	public void UpdateUserProfile( UserProfile newUserProfile )
	{
		// The first update merges into a fresh empty profile, so the events on that call receive
		// that profile's sections as the old values.
		if( _userProfile == null )
		{
			_userProfile = new UserProfile();
		}

		// Each section is replaced only when the incoming profile carries it; null sections leave
		// the stored data untouched, which lets partial updates merge.
		if (newUserProfile.basicUserData != null)
		{
			// Listeners receive the stored basic data before it is overwritten a few lines below.
			if (onBasicUserDataUpdated != null)
				onBasicUserDataUpdated( _userProfile.basicUserData, newUserProfile.basicUserData );

			// Check if we must show Level up popup
			if (CheckPlayerRankUpdated(_userProfile.basicUserData, newUserProfile.basicUserData))
			{
				_userProfile.TriggerMissionEnergyChanged(newUserProfile);
			}

			_userProfile.basicUserData = newUserProfile.basicUserData;
		}
		
		if( newUserProfile.currencies != null )
		{
			// Energy is compared against the stored profile before its currencies are replaced.
			if (_userProfile.currentMissionEnergy != newUserProfile.currentMissionEnergy)
			{
				_userProfile.TriggerMissionEnergyChanged(newUserProfile);
			}

			// Writes the stored hard currency amount into the incoming profile before the incoming
			// currencies replace the stored ones.
			var hardCurrency = _userProfile.hardCurrentyAmount;
			newUserProfile.hardCurrentyAmount = hardCurrency;
			_userProfile.currencies = newUserProfile.currencies;
		}
		
		if (newUserProfile.decks != null)
			_userProfile.decks = newUserProfile.decks;
		
		if (newUserProfile.missions != null)
			_userProfile.missions = newUserProfile.missions;
		
		if (newUserProfile.towers != null)
			_userProfile.towers = newUserProfile.towers;
		
		if( newUserProfile.relics != null )
		{
			_userProfile.relics = newUserProfile.relics;
		}

		if( newUserProfile.enemiesCollection != null )
			_userProfile.enemiesCollection = newUserProfile.enemiesCollection;
		
		if( newUserProfile.tutorialsViewed != null )
			_userProfile.tutorialsViewed = newUserProfile.tutorialsViewed;

		if (newUserProfile.achievements != null)
		{
			// Listeners receive the stored and incoming dictionaries before replacement. While the
			// linked-account flag is set, no event is raised, but the achievements are still
			// replaced.
			if ( ! UserProfileManager.instance.userJustLoadedLinkedAccount && AchievementUpdated != null ) {
				AchievementUpdated( _userProfile.achievements, newUserProfile.achievements );
			}

			_userProfile.achievements = newUserProfile.achievements;
		}
			
		if (newUserProfile.purchases != null)
			_userProfile.purchases = newUserProfile.purchases;
		
		if( newUserProfile.challengeEventUserData != null )
			_userProfile.challengeEventUserData = newUserProfile.challengeEventUserData;

		if (newUserProfile.champions != null)
			_userProfile.champions = newUserProfile.champions;

		if (newUserProfile.tasks != null)
			_userProfile.tasks = newUserProfile.tasks;

		if (newUserProfile.stepUpPurchases != null)
			_userProfile.stepUpPurchases = newUserProfile.stepUpPurchases;


		// Runs after every section has been merged, followed by the Updated event.
		_userProfile.PostRead();
		OnUpdated();
	}

	IEnumerator EnergyRechargeCoroutine()
	{
        yield return StartCoroutine( WaitForUserProfile() );
		// Maximum energy and recharge rate are read once, so later changes to either are not
		// picked up by this loop.
		int maxEnergy = userProfile.maxMissionEnergy;
        long rechargeRate = ClientDataModel.current.generalConfigDM.missionEnergyReplenishRate;

        // A rate of zero or less ends the coroutine without recharging and also avoids dividing by
        // zero.
        if (rechargeRate > 0) {
            while(true) {
                yield return waitOneSecond;

                int currentValue = userProfile.currentMissionEnergy;

                // Negative energy and full energy are both skipped.
                if (currentValue > -1 && currentValue < maxEnergy) {
                    long lastRecharge = userProfile.basicUserData.lastEnergyRefilledTs;
                    // Example: rate 60000, last refill 0, ServerTs 181500 give delta 180500 and 3
                    // recharges. The refill time moves to 180000, keeping the leftover, and energy
                    // rises by 3, capped at the maximum.
                    long delta = TimeUtility.ServerTs - lastRecharge - 1000;

                    int recharges = Mathf.FloorToInt(delta / rechargeRate);
                    userProfile.basicUserData.lastEnergyRefilledTs = lastRecharge + (recharges * rechargeRate);
                    userProfile.currentMissionEnergy = Mathf.Min(maxEnergy, currentValue + recharges);
                }
            }
        }
	}

	public IEnumerator DownloadSelfUserPicture() 
	{
		Log.Debug( "Downloading own picture. FfbId: {0}", this.userProfile.socialData.facebookId );

		// Without a Facebook login, it returns before any download.
		if ( ! this.userProfile.IsLoggedWithFacebook ) {
			yield break;
		}
		
		yield return StartCoroutine( LeaderBoards.UserAvatarsManager.instance.DownloadUserPicture( this.userProfile.basicUserData._id.ToString(), this.userProfile.socialData.facebookId,
														LeaderBoards.UserAvatarsManager.PictureSize.EXTRA_BIG, LeaderBoards.UserAvatarsManager.PictureType.small ) );

		// Reads the picture only after the download coroutine has finished, looked up by user id
		// and Facebook id.
		this.userProfile.socialData.userPicture = LeaderBoards.UserAvatarsManager.GetUserPicture( this.userProfile.basicUserData._id.ToString(), this.userProfile.socialData.facebookId );
		Log.Debug( "Download picture complete. userPicture Set!" );
	}

	public ForceSide mainMusicForceSide{ get; private set; }

	public void SetMainMusicForceSide( ForceSide side )
	{
		mainMusicForceSide = side;
		
		// NONE is never kept: it is replaced by the side whose numeric value matches a randomly
		// drawn integer, parsed from its string form.
		if( mainMusicForceSide == ForceSide.NONE )// Random.
		{
			int randomSide = UnityEngine.Random.Range( 1, 2);
			mainMusicForceSide = ( ForceSide )Enum.Parse( typeof( ForceSide ), randomSide.ToString() );
		}
	}
}
