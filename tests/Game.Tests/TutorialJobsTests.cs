using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials and the account screens around them, in the game started as the program starts it
/// (StartedGame), through the screens' own handlers.
/// </summary>
public class TutorialJobsTests : StartedGame
{
	/// <summary>
	/// Boots a player whose tutorial is not done, as a new player boots, and runs until the screen shows.
	/// </summary>
	void StartInTutorial(SceneRegistry scene)
	{
		AppConfig.skipTutorial = false;
		GameHost.Start(player);
		Assert.True(RunUntil(() => Shown(scene), 6000));
	}

	/// <summary>
	/// A migrated player in the tutorial: the migration tutorial's pages, then its offer to play or skip.
	/// </summary>
	void StartTheMigrationTutorial()
	{
		GameServer.Player.migrated = true;
		StartInTutorial(SceneRegistry.MigrationTutorialScene);
		MigrationTutorialController tutorial = Find<MigrationTutorialController>();
		Assert.True(RunUntil(() => tutorial.finishButton.activeSelf, 300));
		tutorial.OnRightButton();
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null && PopupManager.CurrentPopupDM.scene == SceneRegistry.GenericPopUpScene, 120));
	}

	[Fact]
	public void AMigratedPlayerInTheTutorialGetsTheMigrationTutorialAndSkippingItEndsTheTutorialAtHome()
	{
		StartTheMigrationTutorial();
		Press(GenericPopup(), p => p.OnLeftButton());

		SkipTheCrawl(3000);
		Assert.True(GameServer.profile.basicUserData.tutorialEnded);
		Assert.True(TutorialState.IsDone);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AMigratedPlayerPlaysTheMigrationTutorialFromTheHomeToItsEnd()
	{
		StartTheMigrationTutorial();
		Press(GenericPopup(), p => p.OnRightButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
		Continue(TutorialState.Step.MigrationStart);

		// The inbox, its dialog, its gifts accepted; the champion's steps.
		Find<MainMenuController>().OnInboxButton();
		InboxPopUpController inbox = SlidIn<InboxPopUpController>();
		Continue(TutorialState.Step.MigrationInboxA_Detail);
		inbox.OnAcceptAll();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 300));
		HireTheChampionAndBuyItsPerk(true);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));

		// The world the tutorial points at, its stages, then the player's rank on the profile, from the menu bar.
		Continue(TutorialState.Step.MigrationStage_PlanetDetail);
		UIButton planet = Find<PlanetSelectionController>().migrationTutorialController.availableButtons.Last();
		UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>().Single(r => r.button == planet).OnClickAction();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
		Continue(TutorialState.Step.MigrationStage_StageDetail);
		Find<MainMenuController>().OnUserProfileButton();
		UserProfilePopUpController rank = SlidIn<UserProfilePopUpController>();
		Continue(TutorialState.Step.MigrationPlayerRank_Detail);
		rank.OnLeftButton();
		Continue(TutorialState.Step.MigrationInboxB_Detail);
		Continue(TutorialState.Step.MigrationInboxB_MenuButton);

		// Its end: the popup's ok ends the tutorial on the server and shows the intro crawl, whose skip
		// goes home.
		Press(GenericPopup(), p => p.OnRightButton());
		SkipTheCrawl(600);
		Assert.True(TutorialState.IsDone);
		Assert.True(GameServer.profile.basicUserData.tutorialEnded);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Waits for the step's dialog and presses its continue, which moves the tutorial on.
	/// </summary>
	static void Continue(TutorialState.Step step)
	{
		TutorialDialogPopupController dialog = null;
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM is TutorialDialogPopupController.Model model && model.step == step && model.messages > 0
			&& (dialog = UnityEngine.Object.FindObjectsOfType<TutorialDialogPopupController>().FirstOrDefault(p => p.continueButtonContainer.activeSelf)) != null, 300));
		Press(dialog, p => p.OnRightButton());
		Assert.True(RunUntil(() => TutorialState.currentStep != step, 120));
	}

	/// <summary>
	/// Waits for the tutorial's message in the battle (its welcome, the mission's end) and presses its continue.
	/// </summary>
	static void ContinueTheMessage()
	{
		string title = AppLocalization.instance.Get("UI_TutorialBegin_Welcome_Message_Title");
		TutorialDialogPopupController message = null;
		Assert.True(RunUntil(() => (message = UnityEngine.Object.FindObjectsOfType<TutorialDialogPopupController>().FirstOrDefault(p => p.title.text == title)) != null, 600));
		TutorialState.Step step = TutorialState.currentStep;
		Press(message, p => p.OnRightButton());
		Assert.True(RunUntil(() => TutorialState.currentStep != step, 120));
	}

	/// <summary>
	/// The step of the tutorial, or of the migration tutorial, of that name.
	/// </summary>
	static TutorialState.Step Step(bool migration, string name)
	{
		return TutorialState.ParseStep((migration ? "Migration" : "") + name);
	}

	/// <summary>
	/// The champion's steps, from the menu bar's champions button: the champion the tutorial points at,
	/// hired; its details, its perks and its perk tree, whose perk is bought; then back twice.
	/// </summary>
	static void HireTheChampionAndBuyItsPerk(bool migration)
	{
		Find<MainMenuController>().OnChampionsCollectionButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionCollectionScene), 600));
		ChampionCollectionSceneController collection = Find<ChampionCollectionSceneController>();
		TutorialUIController pointer = migration ? collection.migrationTutorialController : collection.tutorialController;
		Assert.True(RunUntil(() => pointer.availableButtons.Count > 0, 120));
		pointer.availableButtons.Last().SendMessage("OnClick");
		SlidIn<ChampionCollectionDetailsPopUpController>().OnHireButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.GachaChampionResultsScene), 600));
		Find<GachaChampionResultsController>().OnContinueButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionCollectionScene), 600));
		ChampionCollectionDetailsPopUpController details = SlidIn<ChampionCollectionDetailsPopUpController>();
		Continue(Step(migration, "Champion_UnlockDetail"));

		details.OnChampionPerksButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionPerksScene), 600));
		Continue(Step(migration, "Champion_PerkDetail"));
		ChampionPerksController perks = Find<ChampionPerksController>();
		perks.rarityPerksItems[0].OnUnlockedClick();
		PerkTreePopUpController tree = SlidIn<PerkTreePopUpController>();
		Find<PerkRowItemController>().leftPerkItemController.OnButtonClick();
		Continue(Step(migration, "Champion_UnlockPerkDetail"));
		tree.perkDescriptionPanelController.OnBuyButton();
		Assert.True(RunUntil(() => TutorialState.currentStep == Step(migration, "Champion_ClosePerkTree1"), 300));
		ChampionInstance champion = UserProfileManager.instance.userProfile.champions.Values.Single();
		Assert.True(champion.IsPerkUnlocked(ClientDataModel.current.perksDM["P_ARMOR"], champion.championRarityDM));

		tree.ClosePerkDescription();
		Press(tree, t => t.OnLeftButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 300));
		perks.OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionCollectionScene), 600));
		Find<ChampionCollectionSceneController>().OnBackButton();
	}

	/// <summary>
	/// Accepts the Facebook upsell the sync shows first, and runs until the login the SDK refuses
	/// (no account can sign in on this device) has been answered.
	/// </summary>
	static void ConnectWithFacebook()
	{
		ConnectWithFacebookPopUpController upsell = Find<ConnectWithFacebookPopUpController>();
		Press(upsell, p => p.OnRightButton());
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<ConnectWithFacebookPopUpController>() == null, 300));
		Engine.RunFrames(60);
	}

	[Fact]
	public void ConnectingWithFacebookFromTheSettingsOrTheFriendsButtonAndCancellingTheLoginLinksNothingAndOpensNoFriends()
	{
		StartGame();
		Find<MainMenuController>().OnSettingsButton();
		SettingsPopUpController settings = Find<SettingsPopUpController>();
		Press(settings, p => p.OnConnectWithFacebookButton());
		ConnectWithFacebook();

		Assert.False(FB.IsLoggedIn);
		Assert.Null(UserProfileManager.instance.userProfile.socialData);
		Assert.Null(GameServer.profile.socialData);
		Assert.False(UserProfileManager.instance.userProfile.IsLoggedWithFacebook);
		// Only the settings, still open.
		Assert.Equal(1, PopupManager.PopupCount);
		Assert.Equal(SceneRegistry.SettingsPopUpScene, PopupManager.CurrentPopupDM.scene);

		// The settings closed, the friends button syncs Facebook first; cancelled, no friends open.
		Press(settings, p => p.OnLeftButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0 && UnityEngine.Object.FindObjectOfType<SettingsPopUpController>() == null, 300));
		Find<MainMenuController>().OnFriensButton();
		ConnectWithFacebook();

		Assert.False(FB.IsLoggedIn);
		Assert.Null(UserProfileManager.instance.userProfile.socialData);
		Assert.Null(UnityEngine.Object.FindObjectOfType<AskAndSendLivesPopUpController>());
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.True(Shown(SceneRegistry.PlanetSelectionScene));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LinkingAndLoadingAnAccountTheLCDCannotReachChangeNothingAndKeepTheSettingsOpen()
	{
		StartGame();
		long id = GameServer.profile.basicUserData._id;
		Find<MainMenuController>().OnSettingsButton();
		SettingsPopUpController settings = Find<SettingsPopUpController>();

		// The link: the platform's answer is only logged.
		Press(settings, p => p.OnLinkAnotherDeviceButton());
		Engine.RunFrames(30);
		Assert.Equal(1, PopupManager.PopupCount);

		// The load, after its warning: not loaded, so no restart and the settings stay.
		settings.OnLoadGameData();
		Press(GenericPopup(), p => p.OnRightButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 1, 300));
		Engine.RunFrames(60);
		Assert.Equal(SceneRegistry.SettingsPopUpScene, PopupManager.CurrentPopupDM.scene);
		Assert.False(UserProfileManager.instance.userJustLoadedLinkedAccount);
		Assert.True(Shown(SceneRegistry.PlanetSelectionScene));
		Assert.Equal(id, UserProfileManager.instance.userProfile.basicUserData._id);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheFirstVisitToTheTasksPlaysTheTaskTutorialToItsRewardAndTheNextStartsNoTutorial()
	{
		StartGame();
		// A player past the tutorial, of the rank the tasks open at, holding a champion, in a program that
		// plays the tutorials.
		GameServer.profile.basicUserData.tutorialEnded = true;
		GameServer.profile.basicUserData.playerRankPoints = 100000;
		ChampionJobsTests.HoldTheChampion();
		AppConfig.skipTutorial = false;
		RestartPastThePromotion();

		Find<MainMenuController>().OnTasksButton();
		Assert.Equal(TutorialState.Step.TaskTutorialStart, TutorialState.currentStep);
		Assert.True(RunUntil(() => Shown(SceneRegistry.TasksScene), 600));
		// The tutorial points at its own task among the tasks; tapped, its detail and its dialog.
		UIButton task = Assert.Single(Find<TasksSceneController>().tutorialController.availableButtons.Distinct());
		task.SendMessage("OnClick");
		TaskDetailPopupController detail = Find<TaskDetailPopupController>();
		Continue(TutorialState.Step.TaskPopupDetail);

		// The champion's slot, the champion, the begin; the tutorial's accelerator ends the task at once.
		MenuJobsTests.FillTheTasksSlot(detail);
		detail.OnBeginTask();
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.TaskAcceleratorOpen, 600));
		detail.OpenAcceleratorPopup();
		TaskAcceleratorPopupController accelerators = Find<TaskAcceleratorPopupController>();
		Assert.True(RunUntil(() => accelerators.tutorialController.availableButtons.Count > 0, 120));
		Press(accelerators, p => p.tutorialController.availableButtons.Last().SendMessage("OnClick"));
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.TaskCollect, 600));

		// Collected: the server gives the tutorial's reward and keeps it seen; the results' close goes home.
		int softCurrency = GameServer.profile.currencies[KnownCurrency.softCurrency.ToString()];
		Press(detail, d => d.OnClaimTask());
		Press(SlidIn<GachaResultsPopupController>(), p => p.OnRightButton());
		Assert.True(RunUntil(() => TutorialState.IsDone && Shown(SceneRegistry.PlanetSelectionScene), 600));
		Assert.Equal(softCurrency + 100, GameServer.profile.currencies[KnownCurrency.softCurrency.ToString()]);
		Assert.Contains(TaskTutorialHardcodeManager.tutorialTaskId, GameServer.profile.tutorialsViewed);

		// The next visit: the tasks, with no tutorial.
		Find<MainMenuController>().OnTasksButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.TasksScene), 600));
		Assert.Equal(TutorialState.Step.TutorialDone, TutorialState.currentStep);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ANewPlayerPlaysTheTutorialFromItsFirstBattleToTheHomeWithTheTutorialEndedOnTheServer()
	{
		// The boot reaches online and pushes the tutorial's first mission.
		StartInTutorial(SceneRegistry.MiniGameScene);
		Assert.Equal(InitializationManager.State.OnlineReady, InitializationManager.instance.CurrentState);
		Assert.Equal(TutorialHardcodeManager.firstTutorialMissionId, Assert.IsType<MiniGameSceneController.Model>(SceneTransitionManager.CurrentSceneDM).missionId);
		PlayTheFirstBattle();

		// On the tutorial's world, from the menu bar: the champion's steps, then back on the world.
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
		HireTheChampionAndBuyItsPerk(false);
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
		PickTheDarkSidesMissionWithTheChampion();
		PlayTheSecondBattle();

		// The inbox's gift accepted; the store's offer, bought with it, shows its results in the tutorial's scene.
		Find<MainMenuController>().OnInboxButton();
		SlidIn<InboxPopUpController>().OnAcceptAll();
		Continue(TutorialState.Step.Store_MenuButtonDetail);
		Find<MainMenuController>().OnStoreButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StoreScene), 600));
		StoreController store = Find<StoreController>();
		StoreListItemController offer = null;
		Assert.True(RunUntil(() => (offer = store.specialTable.container.GetComponentsInChildren<StoreListItemController>().SingleOrDefault()) != null, 120));
		Assert.Same(TutorialHardcodeManager.tutorialOffer, offer.offerDM);
		offer.OnClickAction();
		SlidIn<StorePopupController>().OnRightButton();
		SlidIn<PurchaseConfirmationPopupController>().OnRightButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.TutorialBeginScene), 1200));
		Press(SlidIn<GachaResultsPopupController>(), p => p.OnRightButton());

		// The name: an empty one, the game says so and sends nothing.
		ChangeNamePopUpController name = SlidIn<ChangeNamePopUpController>();
		name.nameLabel.text = " ";
		name.OnRightButton();
		Press(GenericPopup(), p => p.OnRightButton());
		Assert.True(RunUntil(() => name.okButton.activeSelf && PopupManager.CurrentPopupDM.scene == SceneRegistry.ChangeNamePopUpScene, 120));
		Assert.Equal(string.Empty, GameServer.profile.basicUserData.name);
		// A name: the welcome, whose ok ends the tutorial on the server; the crawl, whose skip goes home.
		name.nameLabel.text = "Kira";
		name.OnRightButton();
		Press(GenericPopup(), p => p.OnRightButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.CrawlIntroScene), 1200));
		Assert.True(GameServer.profile.basicUserData.tutorialEnded);
		Assert.Equal("Kira", GameServer.profile.basicUserData.name);
		Find<CrawlIntroSceneController>().SkipAnim();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
		Assert.True(TutorialState.IsDone);

		// Started again: home, the crawl kept seen.
		RestartGame();
		Assert.False(KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).GetValue<bool>(CrawlIntroSceneController.MUST_SEE_CRAWL_INTRO, true));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The tutorial's first battle, as its steps point: the welcome; a ranged tower on its spot; the
	/// champion sent where the arrow points by a tap on the map; the first wave called; the second wave's
	/// dialogs; won, its message and its results.
	/// </summary>
	static void PlayTheFirstBattle()
	{
		ContinueTheMessage();
		Assert.Equal(TutorialState.Step.MissionA_TapTowerSlot1, TutorialState.currentStep);
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<TutorialArrowDisplay>() != null, 60));
		BuildableSpot spot = MissionController.instance.map.GetBuildableSpot("towerPoint1");
		spot.OnTap();
		Engine.RunFrames(1);
		spot.display.GetComponentsInChildren<BuildableSpotButtonTowerBuild>().First(b => b.towerDM.towerType == TowerType.RANGED).OnTap();
		Continue(TutorialState.Step.MissionA_ConfirmBuildRangedTower1);
		spot.display.GetComponentInChildren<BuildableSpotButtonConfirm>().OnTap();
		Assert.True(RunUntil(() => spot.isOccupied, 60));

		HeroEntity champion = EntityFactory.instance.entities.OfType<HeroEntity>().Single();
		champion.OnTap();
		TapTheMap(TutorialHardcodeManager.missionBTargetPos);
		Assert.Equal(TutorialState.Step.MissionA_TapFirstWave, TutorialState.currentStep);
		BattleTests.CallTheFirstWave();

		// The first wave gone, the tutorial spawns the second; its dialogs point at the skill.
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.MissionB_PointSkillBar, 60 * 60));
		Continue(TutorialState.Step.MissionB_PointSkillBar);
		Continue(TutorialState.Step.MissionB_ActivateSkill);
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.MissionA_MissionComplete, 60 * 60));
		ContinueTheMessage();
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.MissionA_RewardScreen, 60 * 30));
		Find<MiniGameEndingPopUpController>().OnRightButton();
	}

	/// <summary>
	/// A tap on the battle's map at the point, as the player's finger gives it.
	/// </summary>
	static void TapTheMap(Vector2 point)
	{
		Input.mousePosition = InputManager.instance.minigameCamera.WorldToScreenPoint(point);
		Input.mouseButtonsDown[0] = Input.mouseButtonsHeld[0] = true;
		Engine.RunFrames(1);
		Input.mouseButtonsDown[0] = Input.mouseButtonsHeld[0] = false;
		Input.mouseButtonsUp[0] = true;
		Engine.RunFrames(1);
		Input.mouseButtonsUp[0] = false;
	}

	/// <summary>
	/// The pre-battle steps: the dark side's mission the tutorial points at, its deck edited to take the
	/// champion, then started.
	/// </summary>
	static void PickTheDarkSidesMissionWithTheChampion()
	{
		Continue(TutorialState.Step.PreBattle_StageDetail);
		StageSelectionListItemController row = Find<StageSelectionListItemController>();
		Assert.Contains(row.darkSlot.button, Find<StageSelectionController>().tutorialController.availableButtons);
		row.darkSlot.OnClickAction();
		PreBattlePopupController preBattle = SlidIn<PreBattlePopupController>();
		Press(preBattle, p => p.OnContinueButton());
		Press(preBattle, p => p.OnEditDeckButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionSelectorScene), 600));
		ChampionSelectorController selector = Find<ChampionSelectorController>();
		Assert.True(RunUntil(() => selector.championSlots[0].addChampionViewGameObject.activeSelf, 60));
		selector.championSlots[0].OnClickHero();
		ChampionSelectorPopupController chooser = Find<ChampionSelectorPopupController>();
		ChampionListItemController cell = null;
		Assert.True(RunUntil(() => (cell = chooser.GetComponentsInChildren<ChampionListItemController>().FirstOrDefault(c => c.container.activeSelf)) != null, 120));
		cell.OnChampClicked();
		Press(chooser, p => p.OnConfirm());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 120));
		selector.OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
		Press(SlidIn<PreBattlePopupController>(), p => p.OnStartMissionButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.MiniGameScene), 600));
		Assert.Equal(TutorialHardcodeManager.secondTutorialMissionId, Assert.IsType<MiniGameSceneController.Model>(SceneTransitionManager.CurrentSceneDM).missionId);
	}

	/// <summary>
	/// The tutorial's second battle: the tower standing on its spot, tapped and upgraded; the first wave
	/// called; the auto-play; won, its results.
	/// </summary>
	static void PlayTheSecondBattle()
	{
		BuildableSpot spot = MissionController.instance.map.GetBuildableSpot("towerPoint0");
		Assert.True(RunUntil(() => spot.isOccupied, 120));
		TowerEntity tower = Assert.IsAssignableFrom<TowerEntity>(spot.occupant);
		spot.OnTap();
		Engine.RunFrames(1);
		spot.display.GetComponentsInChildren<BuildableSpotButtonUpgrade>().Single().OnTap();
		spot.display.GetComponentInChildren<BuildableSpotButtonConfirm>().OnTap();
		Assert.True(RunUntil(() => !tower.isUpgrading && tower.towerDM.id == "T_RANGE2", 300));
		BattleTests.CallTheFirstWave();
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.MissionB_TapAutoPlay, 60 * 60));
		UIManager.instance.OnAutoPlayButton();
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.MissionB_End, 60 * 120));
		MiniGameEndingPopUpController results = Find<MiniGameEndingPopUpController>();
		Assert.True(RunUntil(() => results.rightButtonSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !results.rightButtonSlider.onTransition, 60 * 20));
		results.OnRightButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
	}
}
