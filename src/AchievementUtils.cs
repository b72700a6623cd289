/*
 * Keeps the player's achievement states in step with profile updates, queues the ones that have
 * just been completed and shows them one at a time as popups. Awake subscribes
 * ConfigureAchievements to UserProfileManager.AchievementUpdated. The first call, with no old
 * dictionary, only stores the active achievements. Each later call compares new progress with the
 * stored copy, queues achievements that reached 1, recounts completed trophies per tier and calls
 * ShowPopUp. That starts a single coroutine that drains the queue. It waits for each popup to be
 * destroyed before showing the next, and StopPopUp cancels it together with the popup on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using LocalDataModel;

public class AchievementUtils : Singleton<AchievementUtils>
{
	public enum AchievementUtilsPopUp
	{
		NONE,
		NORMAL,
		MINIGAME
	}
	
	/// <summary>
	/// NONE makes the popup coroutine end at once without draining the queue, and MINIGAME switches
	/// the popup to the mini-game trophy scene.
	/// </summary>
	[HideInInspector] public AchievementUtilsPopUp currentPopup = AchievementUtilsPopUp.NORMAL;
	
	/// <summary>
	/// Set to non-null only while the popup coroutine runs; IsShowingPopup and the guard in
	/// ShowPopUp both depend on it, so it must be cleared wherever the coroutine ends.
	/// </summary>
	IEnumerator currentPopupCoroutine;
	PopupDataModel currentPopupModel;

	/// <summary>
	/// Last known state of each achievement, keyed by id, kept so that each update can tell whether
	/// progress has just reached 1.
	/// </summary>
	Dictionary<string, Achievement> currentAchievements = new Dictionary<string, Achievement>();
	Queue<AchievementDM> achievementQueue = new Queue<AchievementDM>();
	
	public bool IsShowingPopup { get { return currentPopupCoroutine != null; } }

	void Awake()
	{
		UserProfileManager.instance.AchievementUpdated += ConfigureAchievements;
	}

	void OnDestroy()
	{
		UserProfileManager.instance.AchievementUpdated -= ConfigureAchievements;
	}

	/// <summary>
	/// Drops the pending popups only; a popup already on screen stays until StopPopUp or its own
	/// destruction.
	/// </summary>
	public void PopAchievements()
	{
		achievementQueue.Clear();
	}

	/// <summary>
	/// All four start at zero and are recomputed from scratch after every update that passes the
	/// early returns in ConfigureAchievements.
	/// </summary>
	int bronzeCount, silverCount, goldCoint, platinumCount;
	/// <summary>
	/// Any trophy type other than the four listed gives "0".
	/// </summary>
	public string AchievementCount(TrophyType trophyType)
	{
		switch(trophyType)
		{
		case TrophyType.BRONZE:
			return bronzeCount.ToString();
		case TrophyType.GOLD:
			return goldCoint.ToString();
		case TrophyType.PLATINUM:
			return platinumCount.ToString();
		case TrophyType.SILVER:
			return silverCount.ToString();
		}
		
		return "0";
	}
	
	void ConfigureAchievements( Dictionary<string, Achievement> oldAchievements, Dictionary<string, Achievement> newAchievements )
	{
		// The inactive keys are collected with ToList before removal, so removing them does not
		// disturb the enumeration. This removal changes the caller's dictionary, and the stored
		// copy keeps later edits to currentAchievements from reaching it.
		if ( oldAchievements == null ) {
			// When we get an achievement list for the first time, we must remove all achievements that are not active. We store the others.
			List<string> keysToRemove = newAchievements.Where( w => w.Value.achievementDM != null && w.Value.achievementDM.isActive == false ).Select( s => s.Key ).ToList();

			if ( keysToRemove != null && keysToRemove.Count > 0 ) {
				for ( int i = 0, count = keysToRemove.Count; i < count; i++ ) {
					newAchievements.Remove( keysToRemove[i] );
				}
			}

			currentAchievements = new Dictionary<string, Achievement>(newAchievements);
			return;
		}

		if ( newAchievements.Count == 0 ) {
			return;
		}

		// The flag is consumed here: this one update returns without storing states, counting or
		// showing anything, and the flag is reset to false.
		if ( UserProfileManager.instance.userJustLoadedLinkedAccount ) {
			UserProfileManager.instance.userJustLoadedLinkedAccount = false;
			return;
		}

		foreach ( var a in newAchievements.Values ) {
			// Inactive achievements are skipped.
			if ( a.achievementDM != null && a.achievementDM.isActive == false ) {

			} else {
				// Example: stored progress 0.5 and new progress 1 give true; stored 1 and new 1
				// give false, so nothing is queued twice; an id not yet stored counts as just
				// completed when its progress is 1.
				var justCompleted = a.progress == 1;
				if ( currentAchievements.ContainsKey( a.id ) ) {
					justCompleted = justCompleted && currentAchievements[a.id].progress < 1;
					currentAchievements[a.id] = a;
				} else {
					currentAchievements.Add( a.id, a );
				}

				// If the client data model has no entry for the id, TryGetValue leaves
				// achievementDM null, so the achievement is stored but neither queued nor counted.
				if ( a.achievementDM == null ) {
					ClientDataModel.current.achievementsDM.TryGetValue( a.id, out a.achievementDM );
				}
				if ( justCompleted && a.achievementDM != null ) {
					achievementQueue.Enqueue(a.achievementDM);
					Reporting.AchievementObtained( a.achievementDM );
				}
			}
		}

		// Counts cover every stored achievement, including those kept from the first call, not
		// only the ones in this update.
		bronzeCount = silverCount = goldCoint = platinumCount = 0;
		foreach( var a in currentAchievements ) {
			if(a.Value.progress == 1 && a.Value.achievementDM != null)
			{
				switch(a.Value.achievementDM.trophyType)
				{
				case TrophyType.BRONZE:
					bronzeCount++;
					break;
				case TrophyType.GOLD:
					goldCoint++;
					break;
				case TrophyType.PLATINUM:
					platinumCount++;
					break;
				case TrophyType.SILVER:
					silverCount++;
					break;
				}
			}
		}

		// Called even when nothing was queued; in that case the coroutine finds an empty queue and
		// ends.
		ShowPopUp();
	}
	
	public void ShowPopUp()
	{
		// Only one coroutine runs at a time; entries queued while it runs are still shown, because
		// its loop checks the queue count again after each popup.
		if ( currentPopupCoroutine == null ) {
			currentPopupCoroutine = ShowPopUpCoroutine();
			StartCoroutine( currentPopupCoroutine );
		}
	}

	public void StopPopUp()
	{
		if ( currentPopupCoroutine != null ) {
			StopCoroutine( currentPopupCoroutine );
			currentPopupCoroutine = null;
		}

		if ( currentPopupModel != null ) {
			PopupManager.DestroyPopup( currentPopupModel );
			currentPopupModel = null;
		}
	}
	
	IEnumerator ShowPopUpCoroutine()
	{
		// The field is cleared here so that a later ShowPopUp can start a new coroutine.
		if ( currentPopup == AchievementUtilsPopUp.NONE ) {
			currentPopupCoroutine = null;
			yield break;
		}

		SceneRegistry scene = SceneRegistry.AchievementPopUpScene;
		switch (currentPopup) {
		case AchievementUtilsPopUp.NORMAL:
			scene = SceneRegistry.AchievementPopUpScene;
			break;
		case AchievementUtilsPopUp.MINIGAME:
			scene = SceneRegistry.MiniGameAchievedTrophyPopUpScene;
			break;
		}

		// While the tutorial is at MissionB_End, the tutorial achievement is queued each time the
		// coroutine starts.
		if( !TutorialState.IsDone )
		{
			if( TutorialState.currentStep == TutorialState.Step.MissionB_End )
			{
				achievementQueue.Enqueue( TutorialHardcodeManager.tutorialAchievement );
			}
		}
		
		while ( achievementQueue.Count > 0 ) {
			var achievementDM = achievementQueue.Dequeue();
			currentPopupModel = PopupDataModel.AchievementPopUpModel( achievementDM, scene );
			PopupManager.ShowPopup( currentPopupModel );

			// Waits one frame at a time until the popup manager marks this popup destroyed.
			while ( currentPopupModel._destroy == false ) {
				yield return null;
			}
		}
		
		currentPopupModel = null;
		currentPopupCoroutine = null;
	}
	
	/// <summary>
	/// Returns id mapped to the integer trophy type for each achievement that is complete in the
	/// new dictionary and whose id is absent from the old one. An id already present in old is left
	/// out whatever its old progress, and each included entry needs a non-null achievementDM.
	/// </summary>
	public Dictionary<string, int> DeltaAchievements(Dictionary<string, Achievement> oldAchievements, Dictionary<string, Achievement> newAchievements)
	{
		Dictionary<string, int> deltaAchievements = new Dictionary<string, int>();
		
		foreach(var a in newAchievements)
		{
			if(a.Value.progress == 1f && !oldAchievements.ContainsKey(a.Key))
			{
				deltaAchievements.Add(a.Key, (int)a.Value.achievementDM.trophyType);
			}
		}
		
		return deltaAchievements;
	}
	
	/// <summary>
	/// Returns null for any trophy type other than the four listed.
	/// </summary>
	public static string GetMedalSpriteName(TrophyType trophyType)
	{
		string retVal = null;
		switch(trophyType)
		{
		case TrophyType.BRONZE:
			retVal = "medal_bronze";
			break;
		case TrophyType.SILVER:
			retVal = "medal_silver";
			break;
		case TrophyType.GOLD:
			retVal = "medal_gold";
			break;
		case TrophyType.PLATINUM:
			retVal = "medal_platinum";
			break;
		}
		return retVal;
	}
}
