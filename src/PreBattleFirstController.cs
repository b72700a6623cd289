/*
 * First pre-battle screen. Start reads the world and mission from the scene model, derives the
 * unlocked difficulty from saved progress, fills the labels and map preview, then fills the
 * friends and top leaderboards in parallel coroutines. Transition-in waits on assetsLoaded, which
 * Start sets only after the map preview has loaded. Friends data also arrives through a
 * world-leaderboard event that is subscribed at the end of Start and removed in OnDestroy.
 * Difficulty clicks update the reward labels and stars, and Continue passes the chosen difficulty
 * to the second pre-battle scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PreBattleFirstController : SceneController {
	
	public class Model : SceneModel {
		public WorldDM world;
		public MissionDM mission;
	}
	
	[System.Serializable]
	public struct LeaderboardData {
		public GameObject friendsLeaderboardContainer;
		public GameObject friendsLeaderboardButtonEnabledState;
		public GameObject friendsLeaderboardButtonDisabledState;
		public GameObject topLeaderboardContainer;
		public GameObject topLeaderboardButtonEnabledState;
		public GameObject topLeaderboardButtonDisabledState;
		public GameObject noFriendsDataContainer;
		public ScrollableList friendsLeaderboardTable;
		public ScrollableList topLeaderboardTable;
		
		public GameObject loadingDataContainer;  // Optional, can be null
		public GameObject loadingFbDataContainer; // Optional, can be null
	}
	
	public UILabel missionName;
	public UILabel worldName;
	public UILabel descriptionLabel;
	public UILabel totalStarsLabel;
	public PrefabProxy mapPreviewProxy;
	
	[SerializeField]
	public LeaderboardData leaderboardProperties;
	
	public PreBattleDifficultySlot[] difficultySlots;
	public UILabel difficultyLabel;
	public UILabel pointsLabel;
	public UILabel softCurrencyLabel;
	
	public PreBattleFirstStarsController stars;
	public PrefabProxy firstWinProxy;
	public static string FIRST_WIN_PREFAB = "FirstWinIcon";
	
	private Model model;
	private int  currentDifficulty;
	private int highestDificulty;
	private int highestDifficultyStars;
	
	/// <summary>
	/// Tracks which leaderboard view is shown; SwitchLeaderboard flips it together with the
	/// containers and button states.
	/// </summary>
	private bool isFriendLeaderboard = true;
	
	private MissionLeaderboard friendsLeaderboard;
	private MissionLeaderboard topLeaderboard;
	/// <summary>
	/// Sorted copy of the friends scores that the friends table rows read by position.
	/// </summary>
	private MissionLeaderboard tmpFriendsLeaderboard;
	private List<UserScore> tmpFriendsScores;
	
	private bool assetsLoaded;
	
	private bool existsFriendsLeaderboard {
		get { return friendsLeaderboard != null && friendsLeaderboard.scores != null && friendsLeaderboard.scores.Length > 0; }
	}

	private bool existsTopLeaderboard {
		get { return topLeaderboard != null && topLeaderboard.scores != null && topLeaderboard.scores.Length > 0; }
	}

	private IEnumerator Start() {
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		LoadFirstWin();
		
		model = SceneTransitionManager.CurrentSceneDM as Model;
		// Without a scene model, falls back to fixed world and mission ids.
		if (model == null) {
			model = new Model {
				world = ClientDataModel.current.worldsDM["C01W01"],
				mission = ClientDataModel.current.missionsDM["C01W01M01"]
			};
		}
		// Until saved progress says otherwise, difficulty 1 is offered with no stars, and the
		// total reads zero out of three stars per difficulty level.
		int maxDifficulty = ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel;
		totalStarsLabel.SetLocalizationParameters(0, 3 * maxDifficulty);
		currentDifficulty = 1;
		highestDifficultyStars = 0;

		Dictionary<string, MissionProgress> userMission = UserProfileManager.instance.userProfile.missions;
		if (model != null && userMission != null && userMission.ContainsKey(model.mission.id)) {
			MissionProgress currentMissionProgress = userMission[model.mission.id];
			totalStarsLabel.SetLocalizationParameters(MissionUtils.TotalStarsAcquiredInMission(currentMissionProgress), 3 * maxDifficulty);
			
			// Starts from the saved difficulty, but at least 1. Three stars below the top level
			// moves on to the next difficulty with zero stars. Otherwise the saved difficulty
			// stays and shows the stars enum's integer value plus one. With a maximum of 3, three
			// stars at difficulty 1 gives difficulty 2 with 0 stars, while three stars at
			// difficulty 3 stays at 3.
			currentDifficulty = Mathf.Max(1, currentMissionProgress.difficulty);
			if (currentMissionProgress.starsAmount == StarsAmount.THREE && currentDifficulty < maxDifficulty) {
				currentDifficulty++;
			} else if (currentDifficulty <= ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel){
				highestDifficultyStars = (int)currentMissionProgress.starsAmount + 1;
			} else {
				highestDifficultyStars = 3;
			}
		}
		
		// The clamped value becomes the highest unlocked difficulty, which is both selected and
		// passed to every slot.
		currentDifficulty = Mathf.Min(currentDifficulty, maxDifficulty);
		highestDificulty = currentDifficulty;
		ChangeDifficulty(highestDificulty);
		
		foreach(PreBattleDifficultySlot slot in difficultySlots) {
			slot.Configure(highestDificulty);
		}
		worldName.text = model == null ? string.Empty : model.world.name;
		missionName.text = model == null ? string.Empty : model.mission.name;
		descriptionLabel.text = model == null ? string.Empty : model.mission.description;
		// The map preview is awaited, but the two leaderboard coroutines are only started, so
		// assetsLoaded turns true before any leaderboard data arrives.
		yield return StartCoroutine(mapPreviewProxy.ChangeAssetCoroutine(model.mission.mapPreviewAssetName, model.mission.mapPreviewBundleId));
		
		StartCoroutine(ConfigureFriendsLeaderboard());
		StartCoroutine(ConfigureTopLeaderboard());
		
		assetsLoaded = true;
		
		LeaderBoards.FriendsMissions.worldLeaderboardUpdated += HandleWorldLeaderboardUpdated;
	}
	
	/// <summary>
	/// Holds the scene's transition-in, polling once per frame, until Start has loaded the map
	/// preview.
	/// </summary>
	public override IEnumerator OnBeginTransitionIn () {
		while (!assetsLoaded) {
			yield return null;
		}
		yield return StartCoroutine(base.OnBeginTransitionIn());
	}

	/// <summary>
	/// Rebuilds the friends table for this scene's world and ignores updates for other worlds.
	/// Scores are copied into a fresh leaderboard, sorted ascending and handed to the table by
	/// count. With no friends scores, the view switches to the top leaderboard, the no-friends
	/// container is shown and the table reloads with zero rows.
	/// </summary>
	private void HandleWorldLeaderboardUpdated(string worldId) {
		if (worldId != model.world.id) {
			return;
		}
			
		friendsLeaderboard = LeaderBoards.FriendsMissions.GetMissionLeaderBoard(model.world.id, model.mission.id);
		
		if(existsFriendsLeaderboard) {
			tmpFriendsScores = new List<UserScore>(friendsLeaderboard.scores);
		} else {
			tmpFriendsScores = new List<UserScore>();
			ShowTopLeaderboard();
			leaderboardProperties.noFriendsDataContainer.SetActive(true);
		}
		
		tmpFriendsLeaderboard = new MissionLeaderboard();
		tmpFriendsLeaderboard.missionId = model.mission.id;
		tmpFriendsLeaderboard.scores = tmpFriendsScores.ToArray();
		tmpFriendsLeaderboard.SortAscending();

		leaderboardProperties.friendsLeaderboardTable.SetConfigureInstanceDelegate(ConfigureFriendLeaderboardInstance);
		leaderboardProperties.friendsLeaderboardTable.ReloadData( tmpFriendsLeaderboard.scores.Length );
		leaderboardProperties.friendsLeaderboardTable.GotoTop();
	}

	/// <summary>
	/// Shows the friends view, with its loading indicator while the ranking loads, and polls once
	/// per frame until loading ends. It then builds the table by calling the update handler
	/// directly for this world.
	/// </summary>
	private IEnumerator ConfigureFriendsLeaderboard() {
		leaderboardProperties.friendsLeaderboardContainer.SetActive(true);
		leaderboardProperties.topLeaderboardContainer.SetActive(false);
		
		if (LeaderBoards.FriendsMissions.isLoadingFacebookWorldRanking && leaderboardProperties.loadingFbDataContainer != null) {
			leaderboardProperties.loadingFbDataContainer.SetActive(true);
		}
		
		// Wait until LeaderBoard class is ready
		while (LeaderBoards.FriendsMissions.isLoadingFacebookWorldRanking) {
			yield return null;	
		}
		
		if (leaderboardProperties.loadingFbDataContainer != null) {
			leaderboardProperties.loadingFbDataContainer.SetActive(false);
		}
		
		HandleWorldLeaderboardUpdated(model.world.id);
	}	
	
	/// <summary>
	/// Requests the mission's top ranking and polls once per frame until the callback sets
	/// requestReady. Missing or empty scores log a warning and leave the table unfilled; otherwise
	/// the scores are sorted ascending and loaded into the table. The loading indicator is hidden
	/// on both paths.
	/// </summary>
	private IEnumerator ConfigureTopLeaderboard() {
		if (leaderboardProperties.loadingDataContainer != null) {
			leaderboardProperties.loadingDataContainer.SetActive(true);
		}
		
		bool requestReady = false;
		SessionManager.instance.GetMissionTopRanking(model.mission.id, (response) => {
			requestReady = true;
			topLeaderboard = response.payload;
		});
		
		while (!requestReady) {
			yield return null;
		}
		
		if(topLeaderboard == null || topLeaderboard.scores == null || topLeaderboard.scores.Length == 0) {
			Log.Warning("Unable to configure top leaderboard... there is no data for mission: {0}", model.mission.id);
			if (leaderboardProperties.loadingDataContainer != null) {
				leaderboardProperties.loadingDataContainer.SetActive(false);
			}
			yield break;
		}
		
		topLeaderboard.SortAscending();
		
		leaderboardProperties.topLeaderboardTable.SetConfigureInstanceDelegate(ConfigureTopLeaderboardInstance);
		leaderboardProperties.topLeaderboardTable.ReloadData( topLeaderboard.scores.Length );
		leaderboardProperties.topLeaderboardTable.GotoTop();
		
		if (leaderboardProperties.loadingDataContainer != null) {
			leaderboardProperties.loadingDataContainer.SetActive(false);
		}
	}

	/// <summary>
	/// Row callback for the friends table: fills the row at pos from the sorted copy and passes
	/// true as the final flag. Rows without a UserListItemController are left as they are.
	/// </summary>
	private void ConfigureFriendLeaderboardInstance(Transform t, int pos) {		
		UserListItemController item = t.GetComponent<UserListItemController>();
		if(item != null) {
			UserScore userScore = tmpFriendsLeaderboard.scores[pos];
			StartCoroutine(item.SetData(userScore.userId, 
				userScore.name,
				userScore.rankPosition,
				userScore.rankPoints,
				userScore.score,
				userScore.pictureUrl,
				true));
		}
	}
	
	/// <summary>
	/// Same as the friends row callback, but reads topLeaderboard and passes false as the final
	/// flag.
	/// </summary>
	private void ConfigureTopLeaderboardInstance(Transform t, int pos) {
		UserListItemController item = t.GetComponent<UserListItemController>();
		if(item != null) {
			UserScore userScore = topLeaderboard.scores[pos];
			StartCoroutine(item.SetData(userScore.userId,
				userScore.name,
				userScore.rankPosition,
				userScore.rankPoints,
				userScore.score,
				userScore.pictureUrl,
				false));
		}
	}

	/// <summary>
	/// Each Show method switches only when the other view is active, so repeated taps leave the
	/// state unchanged.
	/// </summary>
	public void ShowFriendLeaderboard() {
		if(isFriendLeaderboard) return;
		SwitchLeaderboard();
	}
	
	public void ShowTopLeaderboard() {
		if(!isFriendLeaderboard) return;
		SwitchLeaderboard();
	}
	
	private void SwitchLeaderboard() {
		isFriendLeaderboard = !isFriendLeaderboard;
		leaderboardProperties.friendsLeaderboardContainer.SetActive(isFriendLeaderboard);
		leaderboardProperties.friendsLeaderboardButtonEnabledState.SetActive(isFriendLeaderboard);
		leaderboardProperties.friendsLeaderboardButtonDisabledState.SetActive(!isFriendLeaderboard);
		
		leaderboardProperties.topLeaderboardContainer.SetActive(!isFriendLeaderboard);		
		leaderboardProperties.topLeaderboardButtonEnabledState.SetActive(!isFriendLeaderboard);
		leaderboardProperties.topLeaderboardButtonDisabledState.SetActive(isFriendLeaderboard);
	}

	/// <summary>
	/// UIButton.current identifies the slot being clicked. Clicking the already selected slot does
	/// nothing; otherwise every slot is deselected before the clicked one is selected.
	/// </summary>
	public void OnDifficultySlotClick() {
		PreBattleDifficultySlot clickedSlot = UIButton.current.GetComponent<PreBattleDifficultySlot>();
		if(clickedSlot != null && !clickedSlot.selected) {
			foreach(PreBattleDifficultySlot slot in difficultySlots) {
				slot.selected = false;
			}
			clickedSlot.selected = true;
			ChangeDifficulty(clickedSlot.index);
		}
	}
	
	/// <summary>
	/// Difficulty levels start at 1 while the reward arrays start at 0, so difficulty 2 reads
	/// element 1; each label is updated only when the mission has an entry. Difficulties below the
	/// highest unlocked one show maximum stars, and the highest shows highestDifficultyStars.
	/// </summary>
	private void ChangeDifficulty(int index) {
		currentDifficulty = index;
		difficultyLabel.text = MissionUtils.LocalizeDifficulty(currentDifficulty);
		
		SoftCurrencyBaseRewardDM softCurrencyBaseRewardDM;
		if (ClientDataModel.current.softCurrencyBaseRewardsDM.TryGetValue(model.mission.id, out softCurrencyBaseRewardDM)) {
			softCurrencyLabel.SetLocalizationParameters(softCurrencyBaseRewardDM.difficultyLevels[currentDifficulty - 1]);
		}		
		
		PointsMultiplierDM pointsMultiplierDM;
		if (ClientDataModel.current.pointsMultipliersDM.TryGetValue(model.mission.id, out pointsMultiplierDM)) {
			pointsLabel.SetLocalizationParameters(pointsMultiplierDM.difficultyLevels[currentDifficulty - 1]);
		}
		
		if (currentDifficulty < highestDificulty) {
			stars.ShowStars(ClientDataModel.maxStars);
		} else {
			stars.ShowStars(highestDifficultyStars);
		}
		
	
	}

	public void OnContinueClick() {
		SceneTransitionManager.PushToScene(SceneRegistry.PreBattleSecondScene, new PreBattleSecondController.Model {
			world = model.world,
			mission = model.mission,
			difficulty = currentDifficulty
		});
	}
	
	/// <summary>
	/// Logged in with friends access, the invite runs at once. Logged in without access, permission
	/// is requested and a non-empty token pops the scene. Not logged in, the account is synced
	/// first and the invite runs only when the sync reports no error.
	/// </summary>
	public void OnInviteFBFriends() {
		var callback = new System.Action(() => {
			FacebookManager.instance.OnFBInvite ();
		});
		
		if (UserProfileManager.instance.userProfile.IsLoggedWithFacebook) {
			if (UserProfileManager.instance.userProfile.HasFacebookFriendsAccess) {
				callback();
			} else {
				FacebookManager.instance.GetPermission((newToken) => {
					if (!string.IsNullOrEmpty(newToken)) {
						SceneTransitionManager.PopScene();
					}
				});
			}
		} else {
			FacebookManager.instance.SyncSocialAccount(true, (error) => {
				if (!error) {
					callback();
				}
			});
		}
	}

	void OnDestroy() {
		LeaderBoards.FriendsMissions.worldLeaderboardUpdated -= HandleWorldLeaderboardUpdated;
	}
	
	/// <summary>
	/// Loads the first-win icon only when its proxy is assigned. A missing asset entry logs a
	/// warning, and an entry with an empty asset name loads nothing.
	/// </summary>
	private void LoadFirstWin() {
		if (firstWinProxy != null) {
			AssetScreenDM assetScreenDM = ClientDataModel.current.generalAssetsDM.TryGetValue( FIRST_WIN_PREFAB );
			
			if (assetScreenDM == null) {	
				Log.Warning("Unable to load full bg: general asset id: {0}", FIRST_WIN_PREFAB);
			} else if (!string.IsNullOrEmpty(assetScreenDM.assetName)) {
				StartCoroutine(firstWinProxy.ChangeAssetCoroutine(assetScreenDM.assetName, assetScreenDM.bundleId));
			}
		}
	}
}
