/*
 * Drives the pre-battle popup for one mission. Once the online state is reached, it fills the
 * title, map, boss, difficulty, tower preview and reward list from client data and the user
 * profile, then lets the player change difficulty, review champions, raid or start the mission.
 * The selected difficulty drives most of the state: ChangeDifficulty rebuilds both reward lists
 * and the energy cost, which ConfigureRewardInstance, OnRaidButton and OnStartMissionButton then
 * read. Panels are animated sliders, and Update polls their states every frame so the rewards
 * table and leaderboard views are enabled only when nothing covers them.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.Common;
using BridaFen;

public class PreBattlePopupController : PopupController
{
	/// <summary>
	/// Passed to DynamicTutorialsState.CheckStepById each time the champions view is opened through
	/// OnContinueButton.
	/// </summary>
	public const string dynamicTutorialId = "DT_IncreaseScraps";

	[Header("Modals")]
	public GameObject firstContainer;
	public SlidingModalsManager sliderManager;
	public AnimatedSlideWithOffset championsSelectedSlider;
	public RaidTicketsPanelController raidTicketsPanelController;
	public AnimatedSlideWithOffset difficultySlider;
	public AnimatedSlideWithOffset championSlider;
	public AnimatedSlideWithOffset leaderboardSlider;

	public MissionRewardDetailsController rewardDetailsController;

	[Header("First Modal")]
	public UILabel subtitleLabel;
	public PrefabProxy mapProxy;
	public PrefabProxy bossProxy;
	public GameObject bossContainer;
	public GameObject infoContainer;
	public UILabel[] difficultyLabels;
	public PreBattleStarsController stars;
	public GameObject rewardsListContainer;
	public ScrollableList rewardsTable;
	public AnimatedSlideWithOffset raidDifficultyInfo;
	public AnimatedSlideWithOffset raidCompleteMissionInfo;

	public GameObject raidContainer;
	public GameObject noRaidContainer;
	public CurrencyProxy raidTicketIcon;

	[Header("Second Modal")]
	public PrefabProxy towerProxy;
	public UILabel towerLabel;
	public CharacterSelectionSlot[] championSlots;
	public UILabel scrapsLabel;
	public UILabel energyLabel;
	public UIButton startButton;
	public UIButton raidButton;
	public GameObject raidInfoButton;
	public UILabel raidTicketLabel;

	[Header("Other Stuff")]
	public PreBattleDifficultyController[] difficultySlots;
	public PreBattleChampionController championHelp;
	public PreBattleLeaderboardController leaderboardController;

	/// <summary>
	/// Input set by whoever opens the popup; both callbacks receive the difficulty that is selected
	/// when they run.
	/// </summary>
	public class Model : PopupDataModel
	{
		public WorldDM worldDM;
		public MissionDM missionDM;
		/// <summary>
		/// A value of 0 or less opens the popup at the highest unlocked difficulty; larger values
		/// are capped at that difficulty in Initialize.
		/// </summary>
		public int difficulty = 0;
		public bool openSecondContainer = false;
		public Action<int> startMissionCb;
		public Action<int> editDeckCb;
	}
	private Model popupModel = null;

	private bool bossExists = false;
	private bool infoActive = false;
	private bool isChampionSliderConfigured = false;
	private int currentDifficulty = 0;
	/// <summary>
	/// Highest difficulty the player may select, counted from 1 and clamped to maxDifficultyLevel.
	/// </summary>
	private int highestDificulty = 0;
	/// <summary>
	/// Stars shown for highestDificulty; ChangeDifficulty shows maxStars for any lower difficulty
	/// instead.
	/// </summary>
	private int highestDifficultyStars = 0;
	private int currentEnergyCost = 0;
	/// <summary>
	/// Makes the delayed GotoListItem call in ChangeDifficulty run only once per Initialize.
	/// </summary>
	private bool rewardsFlag;
	/// <summary>
	/// The normal list shown in the table; raidExtraRewards are appended after it only while the
	/// raid panel is open.
	/// </summary>
	private List<MiniGameEndingRewardsController.RewardStruct> allRewards;
	private List<MiniGameEndingRewardsController.RewardStruct> raidExtraRewards;
	private bool isLeaderboardOpen = false;

	public DynamicTutorialButtonController[] dynamicTutorialButtons;

	/// <summary>
	/// Initialize is deferred until the online state. In the editor with no model, it also requests
	/// going online so the popup can be tested alone.
	/// </summary>
	protected override void Start()
	{
		var manager = InitializationManager.instance;

		manager.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

		if (this.model == null && Application.isEditor)
		{
			manager.ExecuteOnState(InitializationManager.State.BootReady, manager.GoOnline);
		}
	}

	private void Initialize()
	{
		// Decremented again in OnDestroy, so the counter tracks open popups of this kind.
		++PopupManager.popupIdCounter;

		// Draws the rewards list one depth above the popup camera so it renders on top.
		this.rewardsTable.camera.depth = this.camera.depth + 1f;

		popupModel = this.model as Model;

		if (popupModel == null && Application.isEditor)
		{	//convenience for quickly testing with play button
			popupModel = new Model();
			popupModel.worldDM = ClientDataModel.current.worldsDM["C01W01"];
			popupModel.missionDM = ClientDataModel.current.missionsDM["C01W01M01"];
		}

		var userProfile = UserProfileManager.instance.userProfile;
		var missionDM = popupModel.missionDM;

		this.title.text = missionDM.name;
		this.message.text = missionDM.description;
		this.subtitleLabel.SetLocalizationParameters(missionDM.missionIndex);
		// Start stays disabled while the current deck for the mission's side is empty.
		this.startButton.isEnabled = userProfile.currentDeck(missionDM.forceSide).Count > 0;
		gameObject.SetForceSide(missionDM.forceSide);

		isChampionSliderConfigured = false;

		raidTicketsPanelController.onCloseRaidSlider = OnCloseRaidSlider;
		raidTicketsPanelController.onGoToStore = OnDismissButton;

		leaderboardController.Configure(leaderboardSlider, popupModel.worldDM.id, missionDM.id, camera.depth + 1f);

		if (string.IsNullOrEmpty(missionDM.mapPreviewAssetName) == false)
		{
			StartCoroutine(this.mapProxy.ChangeAssetCoroutine(missionDM.mapPreviewAssetName, missionDM.mapPreviewBundleId, -1, true));
		}

		// Jumps straight to the champions view, but only after the main popup slider has finished
		// opening.
		if (popupModel.openSecondContainer)
			StartCoroutine(WaitForMainPopupSliderAndExecute(OnContinueButton));

		var boss = missionDM.boss;
		this.bossExists = boss != null;

		if (this.bossExists)
			StartCoroutine(this.bossProxy.ChangeAssetCoroutine(boss.portraitAssetName, boss.metaGameBundleId, this.bossProxy.gameObject.layer, true));


		// Set to true and then toggled, so infoActive ends false, which shows the boss (if any)
		// and hides the info panel.
		this.infoActive = true;
		OnInfoButton(); // move to correct position

		var maxDifficulty = ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel;

		// Difficulties start at 1, so resetting to 0 keeps ChangeDifficulty's early return from
		// firing on the first call.
		currentDifficulty = 0;
		highestDificulty = 1;
		highestDifficultyStars = 0;
		rewardsFlag = false;


		// Unlock rule: with stored difficulty 2, three stars and a maximum of 3, the highest
		// becomes 3 with 0 stars; otherwise the highest stays at the stored value and its stars
		// come from the stored stars amount plus one.
		if (userProfile.missions != null && userProfile.missions.ContainsKey (missionDM.id))
		{
			var missionData = userProfile.missions[missionDM.id];
			// Keeps the value at least 1, even when the stored difficulty is 0.
			highestDificulty = Mathf.Max(1, missionData.difficulty);


			if(missionData.starsAmount == StarsAmount.THREE && highestDificulty < maxDifficulty)
			{
				highestDificulty++;
			}
			else
			{
				if(highestDificulty <= maxDifficulty)
				{
					highestDifficultyStars = (int)missionData.starsAmount + 1;
				}
				else
				{
					// Reached only when the stored difficulty exceeds the maximum; it is clamped
					// to the maximum below and shown as fully starred.
					highestDifficultyStars = ClientDataModel.maxStars;
				}
			}
		}

		// Runs once for the current state, then subscribes; OnDestroy unsubscribes.
		UpdateRaidTickets(UserProfileManager.instance.userProfile);
		UserProfileManager.instance.Updated += UpdateRaidTickets;


		// Clamped after the star calculation, so a stored difficulty above the cap lands on the
		// cap.
		highestDificulty = Mathf.Min (highestDificulty, maxDifficulty);


		// Example: model difficulty 5 with highest 3 gives 3; model difficulty 0 also gives 3.
		ChangeDifficulty(popupModel.difficulty > 0 ? Mathf.Min(popupModel.difficulty, highestDificulty): highestDificulty);

		// Configured after ChangeDifficulty so the slots receive the final current difficulty;
		// clicking a slot only marks a selection via SelectDifficulty.
		foreach(var slot in this.difficultySlots)
		{
			slot.Configure(this.currentDifficulty, this.highestDificulty, this.highestDifficultyStars);
			slot.cb = SelectDifficulty;
		}

		// Marks the newly unlocked hero slots as seen, then tells the player with a generic OK
		// popup.
		if (MissionUtils.HasUnlockedHeroSlot())
		{
			MissionUtils.UpdateUnlockedHeroSlots();
			PopupManager.ShowPopup (PopupDataModel.Ok(AppLocalization.instance.Get ("PreBattle_UnlockedSlot_Title"), AppLocalization.instance.Get ("PreBattle_UnlockedSlot_Msg"), SceneRegistry.GenericPopUpScene));
		}

		foreach (var dynamicTutorialButton in dynamicTutorialButtons)
		{
			dynamicTutorialButton.forceSide = missionDM.forceSide;
		}
	}

	private void OnDestroy()
	{
		--PopupManager.popupIdCounter;

		UserProfileManager.instance.Updated -= UpdateRaidTickets;
	}

	/// <summary>
	/// The raid section appears only after the tutorial and when the profile can raid; the ticket
	/// count label is updated either way.
	/// </summary>
	private void UpdateRaidTickets(UserProfile userProfile)
	{
		bool showTicket = userProfile.CanRaidMissions() && TutorialState.IsDone;

		raidContainer.SetActive(showTicket);
		// The currency icon asset is loaded only while the icon is active in the hierarchy.
		if (showTicket && raidTicketIcon.gameObject.activeInHierarchy)
		{
			StartCoroutine(raidTicketIcon.ChangeAssetCoroutine(ClientDataModel.current.missionsControlVarsDM.missionRaid_CurrencyId));
		}

		noRaidContainer.SetActive(showTicket == false);
		raidTicketLabel.text = userProfile.raidTickets.ToString();
	}

	/// <summary>
	/// If the difficulty slider is fully open, it is closed and the slots are reset to d before the
	/// early return. OnCloseDifficultyButton relies on this to close the modal without rebuilding
	/// anything.
	/// </summary>
	private void ChangeDifficulty(int d)
	{
		if (difficultySlider.currentState == AnimatedSlideWithOffset.CurrentState.End)
		{
			sliderManager.HideModal(difficultySlider, false);
			foreach (var slot in difficultySlots)
			{
				slot.Configure(d);
			}
		}

		if (currentDifficulty == d)
			return;

		currentDifficulty = d;

		foreach(var label in difficultyLabels)
			label.text = MissionUtils.LocalizeDifficulty(currentDifficulty);

		// Example: with highest 3, difficulty 2 shows maxStars and difficulty 3 shows
		// highestDifficultyStars.
		int numStarsEarned = currentDifficulty < highestDificulty ? ClientDataModel.maxStars : highestDifficultyStars;
		stars.ShowStars(numStarsEarned);

		var userProfile = UserProfileManager.instance.userProfile;

		var missionInfo = ClientDataModel.current.missionsInfoDM.TryGetValue(popupModel.missionDM.id);
		if (missionInfo == null)
		{
			Log.Error("Couldn't find missionInfoDM for mission {0}", popupModel.missionDM.id);
		}
		else
		{
			// Indexes info by difficulty minus one, while the reward lookup below searches on each
			// entry's difficulty field.
			var preset = ClientDataModel.current.baseTowers[missionInfo.info[currentDifficulty - 1].preset_TowerClass];
			towerLabel.text = preset.baseName;

			var assetInfo = preset.GetAssetInfo(popupModel.missionDM.faction);
			StartCoroutine(towerProxy.ChangeAssetCoroutine(assetInfo.assetName, assetInfo.bundleId, -1, true));
		}

		// Rebuilt on every change so ConfigureRewardInstance never sees the previous difficulty's
		// rewards.
		allRewards = new List<MiniGameEndingRewardsController.RewardStruct>();
		raidExtraRewards = new List<MiniGameEndingRewardsController.RewardStruct>();

		// Stays empty if no mission info or matching difficulty entry exists, leaving both lists
		// empty.
		var rewards = new RewardItem[] {};

		if (missionInfo != null)
		{
			var rewardObj = missionInfo.info.FirstOrDefault(r => r.difficulty == currentDifficulty);

			if (rewardObj != null)
			{
				// Regular rewards are added without setting itemType, so their sort rank comes
				// from the struct's default type.
				rewards = RewardUtils.GroupMissionRewards(rewardObj.rewardSetId).Values.ToArray();
				if (rewards.Length > 0)
				{
					foreach (var reward in rewards)
					{
						allRewards.Add(new MiniGameEndingRewardsController.RewardStruct { reward = reward });
					}
				}


				// Every roulette lot whose key matches contributes its reward set. Missing sets
				// are skipped, and the merged items are grouped once and tagged ROULETTE.
				List<ClientGachaLotDM> rouletteRewardSetsIDs = ClientDataModel.current.rouletteLotDM.Values.Where( r => r.key == rewardObj.rouletteLotKey).ToList();
				if (rouletteRewardSetsIDs != null && rouletteRewardSetsIDs.Count > 0)
				{
					List<RewardItem> rewardsList = new List<RewardItem>();
					foreach( ClientGachaLotDM rouletteRewardSetData in rouletteRewardSetsIDs)
					{
						RewardSetDM rewardSetDM = ClientDataModel.current.rouletteRewardSetsDM.TryGetValue(rouletteRewardSetData.rewardSetId);
						if (rewardSetDM != null && rewardSetDM.rewardItems != null)
							rewardsList.AddRange(rewardSetDM.rewardItems);
					}

					rewards = RewardUtils.GroupRewards(rewardsList.ToArray()).Values.ToArray();
					if (rewards.Length > 0)
					{
						foreach (var reward in rewards)
						{
							allRewards.Add(new MiniGameEndingRewardsController.RewardStruct { reward = reward, itemType = MiniGameEndingRewardsListItemController.ListItemType.ROULETTE });
						}
					}
				}


				// First-clear rewards are listed only while this difficulty has not been
				// completed.
				if (!MissionUtils.IsMissionDifficultyCompleted(popupModel.missionDM, currentDifficulty))
				{
					rewards = RewardUtils.GroupMissionRewards(rewardObj.firstTimeClear_RewardSetId).Values.ToArray();
					if (rewards.Length > 0)
					{
						foreach (var reward in rewards)
						{
							allRewards.Add(new MiniGameEndingRewardsController.RewardStruct { reward = reward, itemType = MiniGameEndingRewardsListItemController.ListItemType.FIRST_CLEAR });
						}
					}
				}

				// Raid XP rewards go to a separate list that the table shows only in the raid
				// view.
				rewards = RewardUtils.GroupMissionRewards(rewardObj.raidXP_RewardSetId).Values.ToArray();
				foreach (var reward in rewards)
				{
					raidExtraRewards.Add(new MiniGameEndingRewardsController.RewardStruct { reward = reward });
				}

				// The energy cost changes only when a matching difficulty entry is found;
				// otherwise the previous cost remains.
				this.currentEnergyCost = rewardObj.energyCost;
				this.energyLabel.text = this.currentEnergyCost.ToString();
			}
		}


		// Raiding needs a finished tutorial, full stars at this difficulty and a profile that can
		// raid. When raiding isn't possible, the raid info button is shown instead.
		var raidable = TutorialState.IsDone && numStarsEarned >= ClientDataModel.maxStars && userProfile.CanRaidMissions();

		raidButton.isEnabled = raidable;
		raidInfoButton.SetActive(!raidable);

		allRewards.Sort(SortByRewardType);
		rewardsTable.SetConfigureInstanceDelegate(ConfigureRewardInstance);
		rewardsTable.ReloadData(allRewards.Count);
		rewardsTable.GotoTop();

		// On the first call only, once the main slider has settled, the list is moved with
		// GotoListItem(-1, true).
		if(rewardsFlag == false)
		{
			StartCoroutine(WaitForMainPopupSliderAndExecute(delegate {
				rewardsTable.GotoListItem(-1, true);
			}));
			rewardsFlag = true;
		}	 
	}

	/// <summary>
	/// Ranks run from 1 to 5, so the subtraction cannot overflow; List.Sort is not stable, so equal
	/// ranks may change order.
	/// </summary>
	private int SortByRewardType(MiniGameEndingRewardsController.RewardStruct a, MiniGameEndingRewardsController.RewardStruct b)
	{
		return GetRewardSortOrder(a) - GetRewardSortOrder(b);
	}

	/// <summary>
	/// Champion rewards whose id is in badgesToChampionDict come first, ahead of any item type, so
	/// such a first-clear reward still ranks 1. Then come first-clear, roulette and normal rewards,
	/// and anything else is last.
	/// </summary>
	private int GetRewardSortOrder(MiniGameEndingRewardsController.RewardStruct item)
	{
		if (item.reward.rewardType == RewardType.CHAMPION && ClientDataModel.current.badgesToChampionDict.ContainsKey(item.reward.rewardId))
		{
			return 1;
		}

		if (item.itemType == MiniGameEndingRewardsListItemController.ListItemType.FIRST_CLEAR)
		{
			return 2;
		}

		if (item.itemType == MiniGameEndingRewardsListItemController.ListItemType.ROULETTE)
		{
			return 3;
		}

		if (item.itemType == MiniGameEndingRewardsListItemController.ListItemType.NORMAL)
		{
			return 4;
		}

		return 5;
	}

	/// <summary>
	/// Only moves the highlighted slot; the difficulty changes when OnChangeDifficultyButton reads
	/// the selected slot.
	/// </summary>
	private void SelectDifficulty(int d)
	{
		foreach (var slot in difficultySlots)
		{
			slot.Configure(d);
		}
	}

	/// <summary>
	/// Positions map first to allRewards, then to raidExtraRewards. Example: with 4 normal and 2
	/// raid rewards, position 5 shows raidExtraRewards[1]; later positions are left as they are.
	/// </summary>
	private void ConfigureRewardInstance(Transform t, int pos)
	{
		var item = t.GetComponent<PreBattleRewardListItemController>();

		var forceSide = popupModel.missionDM.forceSide;

		var rewardsCount = allRewards.Count;
		var totalRewardsCount = rewardsCount + raidExtraRewards.Count;

		if (pos < rewardsCount)
		{
			item.Configure(allRewards[pos].reward, forceSide, allRewards[pos].itemType, OnRewardSelectedHandler);
		}
		else if (pos < totalRewardsCount)
		{
			item.Configure(raidExtraRewards[pos - rewardsCount].reward, forceSide, raidExtraRewards[pos - rewardsCount].itemType, OnRewardSelectedHandler);
		}
	}

	/// <summary>
	/// Fills the champion slots in three passes that share the index i: champions, then "add" slots
	/// up to the hero slot count, then locked slots. Example: 2 champions, 3 hero slots and 5 slots
	/// give champions in slots 0–1, "add" in slot 2 and locked in slots 3–4.
	/// </summary>
	private void UpdateChampionsUI()
	{
		var userProfile = UserProfileManager.instance.userProfile;

		var deck = userProfile.currentDeck(popupModel.missionDM.forceSide).Values.ToArray();

		var gold = (float) popupModel.missionDM.startingCoins;

		// deck slots containing champions
		var deckNumChampions = Mathf.Min(new int[]{ deck.Length, userProfile.heroSlots, championSlots.Length });
		var i = 0;
		for ( ; i < deckNumChampions; i++)
		{
			var champion = deck[i];
			championSlots[i].PlaceChampionView(champion, ShowChampionDetails);
			// Each champion adds its bonus share of the starting coins. Example: 100 coins with
			// bonuses 0.1 and 0.25 gives 135, rounded up for display.
			gold += (float) popupModel.missionDM.startingCoins * champion.scrapBonusPercentage;
		}
		scrapsLabel.text = gold.CeilToInt().ToString();

		// deck slots that will show "add"
		deckNumChampions = Mathf.Min(userProfile.heroSlots, championSlots.Length);
		for ( ; i < deckNumChampions; i++)
		{
			championSlots[i].PlaceAddView(OnEditDeckFromSlot);
		}

		// deck slots that are locked
		for ( ; i < championSlots.Length; i++)
		{
			// The locked view gets this method as its callback, so the slots can be rebuilt.
			championSlots[i].PlaceLockedView(null, UpdateChampionsUI);
		}
	}

	/// <summary>
	/// Closes reward details first so the champion panel and the details panel are never open
	/// together.
	/// </summary>
	void ShowChampionDetails(ChampionInstance champion)
	{
		sliderManager.HideModal(rewardDetailsController.modal, false);
		sliderManager.ShowModal(championSlider, false);
		championHelp.Configure(champion, popupModel.missionDM.startingCoins);
	}

	/* PUBLIC */

	public void CloseAllActiveModals()
	{
		// Hides every modal, then reopens the leaderboard slider if isLeaderboardOpen is set.
		sliderManager.HideEverythingWithDelay(delegate
		{
			if (isLeaderboardOpen)
			{
				sliderManager.ShowModal(leaderboardSlider, false);
			}
		}
		);
	}


	/* UI */
	public void OnInfoButton()
	{
		// The boss container is shown only when the mission has a boss and the info panel is
		// hidden.
		infoActive = !infoActive;
		bossContainer.SetActive(bossExists && !infoActive);
		infoContainer.SetActive(infoActive);
	}

	public void OnDifficultyButton()
	{
		sliderManager.ShowModal(difficultySlider, false);
	}

	public void OnCloseDifficultyButton()
	{
		// Passing the current difficulty closes the slider and resets the slot selection; the
		// early return in ChangeDifficulty skips the rebuild.
		ChangeDifficulty(currentDifficulty);
	}

	public void OnChangeDifficultyButton()
	{
		// Uses the first slot marked selected.
		PreBattleDifficultyController slot = difficultySlots.FirstOrDefault((PreBattleDifficultyController s) => s.isSelected);

		if(slot == null)
		{
			Log.Error("No difficulty change because no slot is selected.");
			OnCloseDifficultyButton();
			return;
		}

		ChangeDifficulty(slot.index);
	}

	public void OnContinueButton()
	{
		// The tutorial advances only when it is waiting on the PreBattle_Continue step.
		if (!TutorialState.IsDone)
		{
			switch (TutorialState.currentStep)
			{
				case TutorialState.Step.PreBattle_Continue:
					TutorialState.Advance();
					break;
			}
		}

		sliderManager.HideModal(rewardDetailsController.modal, false);

		// The first container and rewards table are hidden only after the champions slider has
		// finished showing.
		championsSelectedSlider.StartShowTransition(false, delegate
		{
			firstContainer.SetActive(false);
			rewardsTable.gameObject.SetActive(false);
		});


		// The champion slots are built once per Initialize, after the slider container becomes
		// active.
		if (!isChampionSliderConfigured)
		{
			StartCoroutine(WaitToBeActiveAndExecute(championsSelectedSlider.container.gameObject, delegate
			{
				championsSelectedSlider.gameObject.SetForceSide(popupModel.missionDM.forceSide);
				UpdateChampionsUI();
			}));
			isChampionSliderConfigured = true;
		}

		DynamicTutorialsState.instance.CheckStepById(dynamicTutorialId, popupModel.missionDM.forceSide, null);
	}

	public void OnInfoHidden()
	{
		rewardsTable.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows why raiding is blocked: nothing when the profile can't raid, a "complete the mission"
	/// note when it was never completed, and a difficulty note when this difficulty lacks full
	/// stars. The click is reported in every case.
	/// </summary>
	public void OnRaidBlocked()
	{
		var numStarsEarned = currentDifficulty < highestDificulty ? ClientDataModel.maxStars : highestDifficultyStars;
		var userProfile = UserProfileManager.instance.userProfile;

		if (!userProfile.CanRaidMissions())
		{
			// Block touches on locked buttons too
		}
		else if (highestDificulty == 1 && highestDifficultyStars == 0)
		{
			rewardsTable.gameObject.SetActive(false);
			raidCompleteMissionInfo.gameObject.SetActive(true);
			raidCompleteMissionInfo.StartShowTransition(false, null);
		}
		else if (numStarsEarned < ClientDataModel.maxStars)
		{
			rewardsTable.gameObject.SetActive(false);
			raidDifficultyInfo.gameObject.SetActive(true);
			raidDifficultyInfo.StartShowTransition(false, null);
		}

		Reporting.RaidClick(popupModel.missionDM, currentDifficulty, userProfile.raidTickets, userProfile.RemainingRaidsThisPeriod(popupModel.missionDM, currentDifficulty));
	}

	public void OnRaidButton()
	{
		//hide mid modal
		sliderManager.HideModal(rewardDetailsController.modal, false);

		// Hidden during the transition, then reloaded with raid extras appended; Update skips its
		// own toggling while this panel is open.
		rewardsTable.gameObject.SetActive(false);

		raidTicketsPanelController.slider.StartShowTransition(false, delegate
			{
				firstContainer.SetActive(false);

				rewardsTable.gameObject.SetActive(true);
				rewardsTable.camera.enabled = true;
				rewardsTable.collider.enabled = true;
				rewardsListContainer.SetActive(true);
				rewardsTable.ReloadData(allRewards.Count + raidExtraRewards.Count);
				rewardsTable.GotoTop();
			});

		// The panel is configured once its container is active, using the difficulty and energy
		// cost current at click time.
		StartCoroutine(WaitToBeActiveAndExecute(raidTicketsPanelController.slider.container.gameObject, delegate
		{
			raidTicketsPanelController.Configure(this.popupModel, this.currentDifficulty, this.currentEnergyCost);
		}));

		var userProfile = UserProfileManager.instance.userProfile;
		Reporting.RaidClick(popupModel.missionDM, currentDifficulty, userProfile.raidTickets, userProfile.RemainingRaidsThisPeriod(popupModel.missionDM, currentDifficulty));
	}

	/// <summary>
	/// Reloads with allRewards.Count only, which drops the raid extras from the table.
	/// </summary>
	public void OnCloseRaidSlider()
	{
		firstContainer.SetActive(true);
		rewardsTable.gameObject.SetActive(false);
		raidTicketsPanelController.slider.StartHideTransition(false, delegate
			{
				rewardsTable.gameObject.SetActive(true);
				rewardsTable.ReloadData(allRewards.Count);
				rewardsTable.GotoTop();
			});
	}

	/// <summary>
	/// Returns at once for a null callback; otherwise polls every frame until the object is active
	/// in the hierarchy.
	/// </summary>
	IEnumerator WaitToBeActiveAndExecute(GameObject gameobjectToWait, Action callback)
	{
		if (callback == null)
		{
			yield break;
		}
		while (gameobjectToWait.activeInHierarchy == false)
		{
			yield return null;
		}
		callback();
	}

	/// <summary>
	/// Waits until the main popup slider is fully open and no longer moving.
	/// </summary>
	IEnumerator WaitForMainPopupSliderAndExecute(Action cb)
	{
		while (mainPopUpSlider.currentState != AnimatedSlideWithOffset.CurrentState.End || mainPopUpSlider.onTransition)
			yield return null;
		cb();
	}

	private void OnEditDeckFromSlot(ChampionInstance ch)
	{
		OnEditDeckButton();
	}

	/// <summary>
	/// Advances the tutorial on its edit step, closes the popup, then hands the current difficulty
	/// to the edit-deck callback.
	/// </summary>
	public void OnEditDeckButton()
	{
		if (!TutorialState.IsDone)
		{
			switch (TutorialState.currentStep)
			{
				case TutorialState.Step.PreBattle_Edit:
					TutorialState.Advance();
					break;
			}
		}

		OnDismissButton(); // Close popup since popup will auto-close after roster editing

		if (popupModel.editDeckCb != null)
		{
			popupModel.editDeckCb(currentDifficulty);
		}
	}

	public void OnFriendsLeaderboardButton()
	{
		ShowLeaderboard(PreBattleLeaderboardController.Tab.FRIENDS);
		Reporting.LeaderBoardFriendsTabClick();
	}

	public void OnTopLeaderboardButton()
	{
		ShowLeaderboard(PreBattleLeaderboardController.Tab.TOP);
		Reporting.LeaderBoardTopTabClick();
	}

	public void OnConnectToFacebookButton()
	{
		FacebookManager.instance.SyncSocialAccount(true);
	}

	public void OnInviteMoreFriendsButton()
	{
		FacebookManager.instance.OnFBInvite();
	}

	/// <summary>
	/// Ignored during the tutorial; the champion and reward detail panels are closed before the
	/// leaderboard opens.
	/// </summary>
	void ShowLeaderboard(PreBattleLeaderboardController.Tab tab)
	{
		if (!TutorialState.IsDone)
		{
			return;
		}
		
		sliderManager.HideModal(championSlider, false);
		sliderManager.HideModal(rewardDetailsController.modal, false);

		sliderManager.ShowModal(leaderboardSlider, false);
		leaderboardController.ChangeTab(tab);
	}

	void OnRewardSelectedHandler(RewardItem item)
	{
		sliderManager.HideModal(championSlider, false);

		sliderManager.ShowModal(rewardDetailsController.modal, false);
	
		rewardDetailsController.Configure(item);
	}

	/// <summary>
	/// CheckStartMission decides from the energy cost which action runs; both close the popup
	/// first.
	/// </summary>
	public void OnStartMissionButton()
	{
		var startMission = new Action(() =>
			{
				OnDismissButton();
				if (popupModel.startMissionCb != null)
					popupModel.startMissionCb(currentDifficulty);
			});

		var goToStore = new Action(() => 
			{
				OnDismissButton();
				SceneTransitionManager.PushToScene(SceneRegistry.InventoryScene);
			});

		MissionUtils.CheckStartMission(currentEnergyCost, startMission, goToStore);
	}

	/// <summary>
	/// Back closes layers in order: any modal, the champions view, the raid panel, a raid info
	/// note, and finally the popup itself. Nothing happens during the tutorial.
	/// </summary>
	public override void OnBackButton()
	{
		if (!TutorialState.IsDone)
		{
			return;
		}
		
		if (sliderManager.isAnyModalActive)
		{
			sliderManager.HideActiveModal();
		}
		else if (championsSelectedSlider.container.gameObject.activeInHierarchy)
		{
			championsSelectedSlider.StartHideTransition(false, null);
			firstContainer.SetActive(true);
			rewardsTable.gameObject.SetActive(true);
		}
		else if (raidTicketsPanelController.slider.container.gameObject.activeInHierarchy)
		{
			OnCloseRaidSlider();
		}
		else if (raidDifficultyInfo.currentState == AnimatedSlideWithOffset.CurrentState.End || raidCompleteMissionInfo.currentState == AnimatedSlideWithOffset.CurrentState.End)
		{
			OnCloseRaidInfoModal();
		}
		else
		{
			base.OnBackButton();
		}
	}

	/// <summary>
	/// Closes whichever raid info note is fully shown; OnInfoHidden then restores the rewards
	/// table.
	/// </summary>
	public void OnCloseRaidInfoModal()
	{
		if (raidDifficultyInfo.currentState == AnimatedSlideWithOffset.CurrentState.End)
		{
			raidDifficultyInfo.StartHideTransition(false, OnInfoHidden);
		}
		else if (raidCompleteMissionInfo.currentState == AnimatedSlideWithOffset.CurrentState.End)
		{
			raidCompleteMissionInfo.StartHideTransition(false, OnInfoHidden);
		}
	}

	/// <summary>
	/// The champions slider is hidden if open or moving. If modals are open, the base dismiss is
	/// deferred until they are hidden.
	/// </summary>
	public override void OnDismissButton()
	{
		if (championsSelectedSlider.currentState == AnimatedSlideWithOffset.CurrentState.End || championsSelectedSlider.onTransition)
		{
			championsSelectedSlider.StartHideTransition(true, null);
		}

		if (sliderManager.isAnyModalActive)
		{
			sliderManager.HideEverythingWithDelay(base.OnDismissButton);
		}
		else
		{
			base.OnDismissButton();
		}
	}

	/// <summary>
	/// Skipped while the raid panel is open or moving, so the table state set in OnRaidButton is
	/// not overwritten.
	/// </summary>
	protected override void Update()
	{
		base.Update();

		if (raidTicketsPanelController.slider.currentState == AnimatedSlideWithOffset.CurrentState.End || raidTicketsPanelController.slider.onTransition)
		{
			return;
		}

		var anModalIsActive = mainPopUpSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && mainPopUpSlider.onTransition == false;
		leaderboardSlider.container.gameObject.SetActive(anModalIsActive);
		// The rewards table is enabled only when the difficulty and champions sliders are fully
		// closed and the first container is active.
		var difficultyModalActive = difficultySlider.currentState == AnimatedSlideWithOffset.CurrentState.Start && !difficultySlider.onTransition && championsSelectedSlider.currentState == AnimatedSlideWithOffset.CurrentState.Start && !championsSelectedSlider.onTransition;
		rewardsTable.camera.enabled = difficultyModalActive && firstContainer.activeInHierarchy ;
		rewardsTable.collider.enabled = rewardsTable.camera.enabled;
		rewardsListContainer.SetActive(rewardsTable.camera.enabled);

		SetUpLaderboardContainers();
	}

	/// <summary>
	/// Leaderboard tables show only when its slider is fully open and the champion and reward
	/// detail sliders are fully closed; the current tab picks which container is active.
	/// </summary>
	private void SetUpLaderboardContainers()
	{
		var activeLeaderboard = leaderboardSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !leaderboardSlider.onTransition;
		activeLeaderboard = activeLeaderboard && championSlider.currentState == AnimatedSlideWithOffset.CurrentState.Start && !championSlider.onTransition;
		activeLeaderboard = activeLeaderboard && rewardDetailsController.modal.currentState == AnimatedSlideWithOffset.CurrentState.Start && !rewardDetailsController.modal.onTransition;

		var activeFriendsBuilds = activeLeaderboard && leaderboardController.currentTab == PreBattleLeaderboardController.Tab.FRIENDS;
		var activeTopBuilds = activeLeaderboard && leaderboardController.currentTab == PreBattleLeaderboardController.Tab.TOP;

		leaderboardController.friendsLeaderboardContainer.SetActive(activeFriendsBuilds);
		leaderboardController.topLeaderboardContainer.SetActive(activeTopBuilds);

		leaderboardController.friendsTable.camera.enabled = activeLeaderboard;
		leaderboardController.topTable.camera.enabled = activeLeaderboard;
	}

}
