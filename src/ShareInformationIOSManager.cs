/*
 * Writes the user profile's life settings through ShareInformationIOS: the maximum lives, the
 * recharge rate and the time of full recharge. On start it waits for the profile through a
 * coroutine and shares once the wait ends. On pause it shares right away if a profile is already
 * loaded. The waitingUserProfile flag keeps more than one start-up wait from being queued.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class ShareInformationIOSManager : Singleton<ShareInformationIOSManager>
{
	#region Private Variables ////////////////////////////////////////////////////////////////////////

	private bool waitingUserProfile = false;

	#endregion // Private Variables ////////////////////////////////////////////////////////////////////////

	#region Public Methods ////////////////////////////////////////////////////////////////////////

	public void ShareUserProfileInfoOnStart()
	{
		// Calls made while a wait is pending are ignored. The flag is cleared in the callback
		// before sharing, so a later call can start a new wait.
		if(!waitingUserProfile)
		{
			waitingUserProfile = true;
			
			CoroutineHelper.instance.ExecuteAfterCoroutine(
				UserProfileManager.instance.WaitForUserProfile(), 
				delegate
				{
					waitingUserProfile = false;
					ShareUserProfileInfo(UserProfileManager.instance.userProfile);
				}
			);
		}
	}

	public void ShareUserProfileInfoOnPause()
	{
		var userProfile = UserProfileManager.instance.userProfile;
		if(userProfile != null)
		{
			ShareUserProfileInfo(userProfile);
		}
	}

	#endregion // Public Methods ////////////////////////////////////////////////////////////////////////

	#region Private Methods ////////////////////////////////////////////////////////////////////////
	
	private void ShareUserProfileInfo(UserProfile userProfile)
	{
        var clientDataModel = ClientDataModel.current;
        ShareInformationIOS.SetIntegerValue("maxLives", userProfile.maxMissionEnergy);
        ShareInformationIOS.SetIntegerValue("livesRechargeRate", (int)clientDataModel.generalConfigDM.missionEnergyReplenishRate);
        // Full recharge time is the last refill timestamp plus the missing energy times the
        // replenish rate. Example: timestamp 1000, max 5, current 3 and rate 600 give 1000 + 2 *
        // 600 = 2200.
        ShareInformationIOS.SetDoubleValue("livesFullRechargedTime", userProfile.basicUserData.lastEnergyRefilledTs + (userProfile.maxMissionEnergy - userProfile.currentMissionEnergy) * clientDataModel.generalConfigDM.missionEnergyReplenishRate);
	}

	#endregion // Private Methods ////////////////////////////////////////////////////////////////////////
}
