/*
 * Drives one stage marker on the map. Configure stores the world and mission, sets the labels and
 * friend-avatar visibility, chooses which reward marker object is active, and fires a locked,
 * unlocked or recently-unlocked animator trigger. The recently-unlocked trigger waits until input
 * blocking ends and then a further configurable delay. ConfigureFriends fills the avatar slots
 * from scores and runs a callback once every started avatar load has finished. Clicking the marker
 * fades to a loading screen and pushes the pre-battle scene with this world and mission.
 */
using System.Collections;
using UnityEngine;

public class StageMarkerController: MonoBehaviour {
	public GameObject[] activeStates;
	public GameObject activeStateDecoration;
	[Tooltip("This animator must have this tree triggers: LockedStage, UnlockedStage, RecentlyUnlockedStage")]
	public Animator stageMarkerAnimator;
	public UILabel stageNumberLabel;
	public UILabel starsLabel;
	public GameObject levelContainer;
	public GameObject friendsContainer;
	public GameObject friendsContracted;
	/// <summary>
	/// Configure gives both handlers the same draggable camera, so drags that start on the marker
	/// or on its friends area act on one camera.
	/// </summary>
	[SerializeField] DragCameraHandlers cameraHandlers = new  DragCameraHandlers();
	[RangeAttribute(0.1f, 99f)]
	public float delaySecondsToStartMissionUnlock = 3f;

	WorldDM world;
	MissionDM mission;

	/// <summary>
	/// Returns an empty string until Configure has run; missionId below behaves the same way.
	/// </summary>
	public string worldId {
		get {
			return world == null ? string.Empty : world.id;
		}
	}

	public string missionId {
		get {
			return mission == null ? string.Empty : mission.id;
		}
	}

	/// <summary>
	/// Must run before ConfigureFriends and OnClick, which read mission and world.
	/// </summary>
	public void Configure(WorldDM world, MissionDM mission, UIDraggableCamera cameraDrag) {
		this.world = world;
		this.mission = mission;
		cameraHandlers.mainHandler.draggableCamera = cameraDrag;
		cameraHandlers.friendsHandler.draggableCamera = cameraDrag;

		stageNumberLabel.text = MissionUtils.GetMissionIndex(mission).ToString();

		int maxDifficulty = ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel;

		// The friend UI is active only for Facebook-logged users; ConfigureFriends exits early
		// when it is inactive.
		friendsContracted.SetActive(Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook);
		friendsContainer.SetActive(Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook);

		if (MissionUtils.IsMissionComplete(mission.id)) {
			collider.enabled = true;
			activeStateDecoration.SetActive(true);
			StartCoroutine(SetStageMarkerState(StageMarkerAnimationStates.UnlockedStage));

			MissionProgress progress = Singleton<UserProfileManager>.instance.userProfile.missions[mission.id];
			// The difficulty is clamped to the configured maximum before choosing a marker.
			int difficulty = Mathf.Min(progress.difficulty, maxDifficulty);
			int stars = MissionUtils.CurrentDifficultyMissionStarsAcquired(progress);

			// The label shows total stars out of 3 per difficulty level; a maximum of 3 gives "x /
			// 9".
			starsLabel.SetLocalizationParameters(MissionUtils.TotalStarsAcquiredInMission(progress), 3 * maxDifficulty);

			int numberOfEnabledMarkerTypes = activeStates.Length;
			// With fewer marker objects than the difficulty reached, only the last one is shown.
			// For 3 objects at difficulty 4, indexes 0 and 1 are turned off and index 2 is turned
			// on.
			if(numberOfEnabledMarkerTypes < difficulty) {
				for(int i = 0; i < numberOfEnabledMarkerTypes - 1; i++) {
					activeStates[i].SetActive(false);
				}
				activeStates[numberOfEnabledMarkerTypes - 1].SetActive(true);
			}
			else {
				// we have to show the minor state if we have 3 stars without
				// unlocking next difficulty, else we show the state depending on difficulty level
				int indexToShowOnMap = (stars == 3) && (difficulty < maxDifficulty) ? difficulty :  difficulty - 1;// for not maximum levels of difficulty, the marker has to show the next level of reward.
				// With maxDifficulty 3: difficulty 1 with 3 stars shows index 1, difficulty 1 with
				// 2 stars shows index 0, and difficulty 3 shows index 2. An index outside the
				// array leaves every object off.
				for(int i = 0; i < numberOfEnabledMarkerTypes; i++) {
					activeStates[i].SetActive(i == indexToShowOnMap);
				}
			}
		} else {
			bool unlocked = MissionUtils.IsMissionUnlocked(mission);
			collider.enabled = unlocked;

			// This checks the prerequisite mission's id, not this one's. This branch takes
			// precedence over the plain unlocked state.
			if (Singleton<UserProfileManager>.instance.IsMissionRecentlyUnlocked(mission.prerequisite_MissionId)) {
				Singleton<UserProfileManager>.instance.RemoveNewLevelUnlocked();
				StartCoroutine(SetStageMarkerState(StageMarkerAnimationStates.RecentlyUnlockedStage));
			}

			else if (unlocked) {
				StartCoroutine(SetStageMarkerState(StageMarkerAnimationStates.UnlockedStage));
			}

			else {
				StartCoroutine(SetStageMarkerState(StageMarkerAnimationStates.LockedStage));
			}

			levelContainer.SetActive(unlocked);
			stageNumberLabel.gameObject.SetActive(unlocked);
			// An incomplete mission shows zero stars, and only the first marker object, and only
			// when it is unlocked.
			starsLabel.SetLocalizationParameters(0, 3 * maxDifficulty);
			activeStates[0].SetActive(unlocked);
			activeStateDecoration.SetActive(unlocked);
			for (int i = 1; i < activeStates.Length; i++) {
				activeStates[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Trigger names are the enum names, so the animator needs triggers with exactly those names.
	/// The delay starts only after ShouldBlockInput clears and is measured in Time.time, which
	/// stops advancing while the time scale is zero.
	/// </summary>
	IEnumerator SetStageMarkerState(StageMarkerAnimationStates state) {
		if(state != StageMarkerAnimationStates.RecentlyUnlockedStage) {
			stageMarkerAnimator.SetTrigger(state.ToString());
		}
		else {
			while(LoadingPopupManager.ShouldBlockInput) {
				yield return null;
			}

			float endTime = Time.time + delaySecondsToStartMissionUnlock;
			while(Time.time < endTime) {
				yield return null;
			}


			stageMarkerAnimator.SetTrigger(state.ToString());
		}
	}
	/// <summary>
	/// Fills the smaller of the score count and the avatar slot count; 5 scores with 3 slots fill
	/// 3. The contracted view's collider is turned on only for more than one score. cb is not
	/// called on either early exit.
	/// </summary>
	public IEnumerator ConfigureFriends(UserScore[] scores, System.Action cb) {
		if(!friendsContracted.activeInHierarchy) {
			yield break;
		}
		if(scores == null || scores.Length == 0) {
			Log.Warning("There is no data to configure friends for mission {0}...", mission.id);
			friendsContracted.SetActive(false);

			yield break;
		}

		if(scores.Length > 1) {
			friendsContracted.collider.enabled = true;
		}


		// Passing true includes inactive avatar objects, which are then activated one by one.
		FriendAvatarBehaviour[] friends = friendsContracted.GetComponentsInChildren<FriendAvatarBehaviour>(true);
		int downloadCounter = 0;
		int maxData = Mathf.Min(scores.Length, friends.Length);
		for(int i = 0; i < maxData; i++) {
			friends[i].gameObject.SetActive(true);
			UserScore s = scores[i];
			StartCoroutine(LoadFriendAvatar(friends[i], s.userId, s.name, s.pictureUrl, () => { downloadCounter++; }));
		}

		// Each LoadFriendAvatar increments downloadCounter on completion, so this loop ends after
		// all maxData loads have finished.
		while(downloadCounter < maxData) {
			yield return null;
		}

		if(cb != null) {
			cb();
		}
	}

	/// <summary>
	/// Wraps the avatar coroutine so the caller learns when this one load has finished.
	/// </summary>
	IEnumerator LoadFriendAvatar(FriendAvatarBehaviour friend, string userId, string name, string pictureUrl, System.Action callback) {
		yield return StartCoroutine(friend.SetFriendAvatar(userId, name, pictureUrl));
		callback();
	}

	public void OnClick() {
		StartCoroutine(PushToPrebattleCoroutine());
	}

	/// <summary>
	/// Input is blocked only for the fade-in and released just before the scene push.
	/// </summary>
	IEnumerator PushToPrebattleCoroutine() {
		UICamera.StartBlockingInput();
		yield return StartCoroutine(LoadingPopupManager.ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType.ScreenShot));
		UICamera.StopBlockingInput();
		SceneTransitionManager.PushToScene(SceneRegistry.PreBattleFirstScene, new PreBattleFirstController.Model {
			world = world,
			mission = mission
		});
	}

	/// <summary>
	/// Serializable so both handlers can be assigned in the inspector through the cameraHandlers
	/// field.
	/// </summary>
	[System.Serializable]
	public struct DragCameraHandlers {
		public UIDragCamera mainHandler;
		public UIDragCamera friendsHandler;
	}

	/// <summary>
	/// These names are sent as animator trigger strings, so renaming a member breaks the animation.
	/// </summary>
	public enum StageMarkerAnimationStates {
		LockedStage,
		UnlockedStage,
		RecentlyUnlockedStage

	}
}
