using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens the player opens from the home screen, in the game started as the program starts it
/// (StartedGame), through the buttons' handlers.
/// </summary>
public class MenuJobsTests : StartedGame
{
	[Fact]
	public void TheProfileButtonShowsItsTutorialTheFirstTimeThenTheProfileAndTheTutorialNeverAgain()
	{
		StartGame();
		MainMenuController menu = Find<MainMenuController>();

		menu.OnUserProfileButton();
		DynamicTutorialPopupController tutorial = Find<DynamicTutorialPopupController>();
		DynamicTutorialPopupController.Model model = Assert.IsType<DynamicTutorialPopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(MainMenuController.dynamicTutorialId, model.dynamicTutorialsDM.id);
		// Not seen yet: back does not close it.
		Press(tutorial, p => p.OnBackButton());
		Engine.RunFrames(30);
		Assert.Same(model, PopupManager.CurrentPopupDM);
		// Two pages: next, then finish on the last one.
		Press(tutorial, p => p.OnRightButton());
		Assert.True(tutorial.finishButton.activeSelf);
		Assert.False(tutorial.rightButton.activeSelf);
		tutorial.OnRightButton();

		// Marked as viewed on the server; the profile follows.
		Assert.True(RunUntil(() => GameServer.profile.tutorialsViewed.Contains(MainMenuController.dynamicTutorialId), 300));
		UserProfilePopUpController profile = Find<UserProfilePopUpController>();
		Assert.Equal(SceneRegistry.UserProfilePopUpScene, PopupManager.CurrentPopupDM.scene);
		Assert.Equal(1, PopupManager.PopupCount);
		Press(profile, p => p.OnLeftButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 120));

		// After a restart: the profile at once.
		RestartGame();
		Assert.True(BridaFen.Common.Singleton.Singleton<DynamicTutorialsState>.instance.isStepCompleted(MainMenuController.dynamicTutorialId));
		Find<MainMenuController>().OnUserProfileButton();
		Find<UserProfilePopUpController>();
		Assert.Null(UnityEngine.Object.FindObjectOfType<DynamicTutorialPopupController>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnEndedTaskIsClaimedFromItsDetailForItsRewardsWhichItsResultsShow()
	{
		StartGame();
		// On the server, a player of a rank the tasks are open to, whose task has ended.
		GameServer.profile.basicUserData.playerRankPoints = 1000;
		GameServer.profile.tasks["TASK_01"] = new Task { taskId = "TASK_01", champions = new TaskChampionSlot[0], endTs = TimeUtility.ServerTs - 1000 };
		RestartGame();
		string soft = KnownCurrency.softCurrency.ToString();
		int before = GameServer.profile.currencies[soft];

		Find<MainMenuController>().OnTasksButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.TasksScene), 600));
		Find<TasksSceneController>().OnCompletedClick();
		Find<TaskListItemController>().SendMessage("OnClick");
		TaskDetailPopupController detail = Find<TaskDetailPopupController>();
		Press(detail, d => d.OnClaimTask());

		// The results show the task's reward set, which the server gave; the task is claimed.
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM is GachaResultsPopupController.Model && PopupManager.PopupCount == 1, 600));
		RewardItem[] rewards = ClientDataModel.current.taskRewardSetsDM[ClientDataModel.current.tasksDM["TASK_01"].guaranteed_RewardSetId].rewardItems;
		Assert.Equal(rewards, ((GachaResultsPopupController.Model)PopupManager.CurrentPopupDM).rewards, (a, b) => a.rewardId == b.rewardId && a.rewardAmount == b.rewardAmount);
		Assert.Equal(before + rewards.Single().rewardAmount, GameServer.profile.currencies[soft]);
		Assert.Equal(1, GameServer.profile.tasks["TASK_01"].timesCompleted);
		Find<GachaResultsPopupController>();
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheTrophiesScreenCountsTheCompletedOnesAndListsThemByTypeOrByProgress()
	{
		StartGame();
		// The server's player has since completed the (silver) rank 3 trophy, is halfway to the (bronze)
		// rank 2 one, and has seen the profile's tutorial.
		GameServer.profile.achievements = new Dictionary<string, Achievement>
		{
			{ "ACH_RANK_02", new Achievement { id = "ACH_RANK_02", progress = 0.5f } },
			{ "ACH_RANK_03", new Achievement { id = "ACH_RANK_03", progress = 1 } }
		};
		GameServer.profile.tutorialsViewed = new[] { MainMenuController.dynamicTutorialId };
		RestartGame();

		// From the player's profile.
		Find<MainMenuController>().OnUserProfileButton();
		Press(Find<UserProfilePopUpController>(), p => p.OnViewTrophies());
		Assert.True(RunUntil(() => Shown(SceneRegistry.TrophyScene), 300));
		TrophyController trophies = Find<TrophyController>();
		Assert.True(RunUntil(() => trophies.table.GetListItemInstances().Count == 1, 10));

		Assert.Equal("1/2", trophies.amountLabel.text);
		TrophyFilterButton category = Assert.Single(trophies.buttonTable.GetListItemInstances()).GetComponent<TrophyFilterButton>();
		Assert.Equal("ACH_RANK", category.achievementFilter);
		Assert.True(category.selected);
		// Bronze before silver; the completed one shows its medal, the other its progress.
		TrophyListItem row = trophies.table.GetListItemInstances()[0].GetComponent<TrophyListItem>();
		Assert.Equal(AppLocalization.instance.Get("ACH_RANK_02_name"), row.items[0].nameLabel.text);
		Assert.True(row.items[0].lockedSprite.gameObject.activeSelf);
		Assert.Equal(0.5f, row.items[0].circularFilledSprite.fillAmount);
		Assert.Equal(AppLocalization.instance.Get("ACH_RANK_03_name"), row.items[1].nameLabel.text);
		Assert.True(row.items[1].medalSprite.gameObject.activeSelf);
		Assert.False(row.items[1].percentageLabel.gameObject.activeSelf);

		// By progress: the completed one first.
		trophies.OnSortButton();
		Assert.Equal(AppLocalization.instance.Get("Trophy_SortProgress"), trophies.sortLabel.text);
		Assert.True(RunUntil(() => trophies.table.GetListItemInstances().Count == 1, 10));
		row = trophies.table.GetListItemInstances()[0].GetComponent<TrophyListItem>();
		Assert.Equal(AppLocalization.instance.Get("ACH_RANK_03_name"), row.items[0].nameLabel.text);
		Assert.Equal(AppLocalization.instance.Get("ACH_RANK_02_name"), row.items[1].nameLabel.text);

		trophies.OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 300));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheEnemyCollectionListsTheSeenEnemiesOfEachSideAndShowsOne()
	{
		StartGame();
		// A battle's answer brings the enemies met.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { enemiesCollection = new[] { "E_TROOPER", "E_REBEL" } });

		Find<MainMenuController>().OnEnemiesButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EnemyCollectionScene), 300));
		EnemyCollectionController enemies = Find<EnemyCollectionController>();
		Assert.True(RunUntil(() => enemies.table.GetListItemInstances().Count == 1, 10));
		Assert.Equal("1/1", enemies.lightSideCounter.text);
		Assert.Equal("1/1", enemies.darkSideCounter.text);
		Assert.False(enemies.emptyLabel.activeSelf);

		// The light side first: one enemy, the rest of the row empty.
		EnemyCollectionItemSetController row = enemies.table.GetListItemInstances()[0].GetComponent<EnemyCollectionItemSetController>();
		Assert.Equal(ClientDataModel.current.enemiesDM["E_REBEL"].name, row.items[0].uiItem.nameLabel.text);
		Assert.False(row.items[1].uiItem.root.activeSelf);

		enemies.OnDarkSideClicked();
		Assert.True(RunUntil(() => enemies.table.GetListItemInstances().Count == 1, 10));
		row = enemies.table.GetListItemInstances()[0].GetComponent<EnemyCollectionItemSetController>();
		Assert.Equal(ClientDataModel.current.enemiesDM["E_TROOPER"].name, row.items[0].uiItem.nameLabel.text);

		row.items[0].OnEnemyClicked();
		EnemyCollectionPopUpController popup = Find<EnemyCollectionPopUpController>();
		Assert.Same(ClientDataModel.current.enemiesDM["E_TROOPER"], Assert.IsType<EnemyCollectionPopUpController.Model>(PopupManager.CurrentPopupDM).enemyDM);
		Assert.True(RunUntil(() => popup.enemyNameLabel.text == ClientDataModel.current.enemiesDM["E_TROOPER"].name, 10));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheSettingsOpenTheLegalPagesAndInformationAndLeadToTheDebugScene()
	{
		bool showDebugButton = AppConfig.showDebugButton;
		AppConfig.showDebugButton = true;
		try
		{
			StartGame();
			GeneralConfigDM config = ClientDataModel.current.generalConfigDM;
			Find<MainMenuController>().OnSettingsButton();
			SettingsPopUpController settings = Find<SettingsPopUpController>();
			Assert.True(settings.debugButton.activeSelf);
			Assert.True(RunUntil(() => settings.gameCreditsButton.activeSelf, 10));

			settings.OnTermsOfUseButton();
			Assert.Equal(config.termsOfUseURL, Application.lastOpenedURL);
			settings.OnPrivacyPolicyButton();
			Assert.Equal(config.privacyPolicyURL, Application.lastOpenedURL);
			settings.OnSupportButton();
			Assert.Equal(config.supportURL, Application.lastOpenedURL);
			// The legal information slides in over the settings.
			settings.OnShowLegalInfo();
			Assert.True(settings.modals.modalsManager.isAnyModalActive);
			Assert.True(RunUntil(() => settings.modals.legalModal.currentState == AnimatedSlideWithOffset.CurrentState.End, 120));

			Press(settings, p => p.OnDebugButton());
			Assert.True(RunUntil(() => Shown(SceneRegistry.DebugScene), 300));
			Assert.Equal(0, PopupManager.PopupCount);
			Find<DebugController>().OnBackButton();
			Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 300));
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			AppConfig.showDebugButton = showDebugButton;
		}
	}

	[Fact]
	public void TheSettingsSoundAndVibrationChoicesAreKeptAfterARestart()
	{
		StartGame();
		Find<MainMenuController>().OnSettingsButton();
		AudioVibrationController choices = Find<AudioVibrationController>();
		// A new player's settings: everything on.
		Assert.True(RunUntil(() => choices.musicToggle.value && choices.vibrationToggle.value, 60));

		choices.OnMusicOnOff();
		choices.OnVibrationOnOff();
		Assert.Equal(0f, AudioManager.instance.MusicVolume);

		RestartGame();
		Find<MainMenuController>().OnSettingsButton();
		choices = Find<AudioVibrationController>();
		// Read back once online: the sounds still on, the music and the vibration off.
		Assert.True(RunUntil(() => choices.audioToggle.value, 60));
		Assert.False(choices.musicToggle.value);
		Assert.False(choices.vibrationToggle.value);
		Assert.False(VibrationManager.instance.IsEnabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCreditsShowTheDataModelsPagesThenGoBack()
	{
		StartGame();
		Find<MainMenuController>().OnSettingsButton();
		Press(Find<SettingsPopUpController>(), p => p.OnCreditsButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.AlvaLorScene), 300));
		AlvaLor.EndingCreditsRenderer credits = Find<AlvaLor.EndingCreditsRenderer>();

		// The page that fades in: its title and text.
		AlvaLor.SimpleEntry page = null;
		Assert.True(RunUntil(() => (page = credits.GetComponentsInChildren<AlvaLor.SimpleEntry>().SingleOrDefault()) != null, 60));
		Assert.Equal(AppLocalization.instance.Get("Credits_Title"), page.titleLabel.text);
		Assert.Equal("The game's team", page.contentLabel.text);
		// Then the section that scrolls, with its line.
		AlvaLor.ScrollDownEntry section = null;
		Assert.True(RunUntil(() => (section = credits.GetComponentsInChildren<AlvaLor.ScrollDownEntry>().SingleOrDefault()) != null, 300));
		Assert.Equal(AppLocalization.instance.Get("Credits_Thanks"), section.titleLabel.text);
		AlvaLor.ScrollDownItem line = Assert.Single(section.GetComponentsInChildren<AlvaLor.ScrollDownItem>(true));
		Assert.Equal("Everyone who plays", line.rightText.text);

		// At their end, back where they were opened from.
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ATaskIsBegunWithAChampionChosenFromItsSlotAndThenShowsItsAccelerators()
	{
		StartGame();
		TasksPlayer(new ChampionInstance { id = "CI_1", championId = "HL0001", rarityId = "HL0001_R1", xp = 0 });
		TaskDetailPopupController detail = OpenTask();
		TaskDM task = ClientDataModel.current.tasksDM["TASK_01"];
		Assert.False(detail.beginButton.isEnabled);

		FillTheTasksSlot(detail);

		// Begun on the server, which takes its price: the task runs.
		int softCurrency = GameServer.profile.currencies[task.currencyId];
		detail.OnBeginTask();
		Assert.True(RunUntil(() => task.progress.status == TaskProgress.TaskStatus.IN_PROGRESS && detail.inProgressContainer.activeSelf, 600));
		Assert.Equal("CI_1", GameServer.profile.tasks["TASK_01"].champions[0].championId);
		Assert.Equal(softCurrency - task.amount, GameServer.profile.currencies[task.currencyId]);

		// Its accelerators: none held, so each is offered at its price.
		detail.OpenAcceleratorPopup();
		TaskAcceleratorPopupController accelerators = Find<TaskAcceleratorPopupController>();
		Assert.True(RunUntil(() => accelerators.table.GetListItemInstances().Count == 1, 120));
		TaskAcceleratorListItemController row = accelerators.table.GetListItemInstances()[0].GetComponent<TaskAcceleratorListItemController>();
		Assert.True(row.purchaseContainer.activeSelf);
		AcceleratorDM accelerator = ClientDataModel.current.acceleratorsDM["TASK_ACC_1H"];
		Assert.Equal(accelerator.price.ToString(), row.purchaseLabel.text);

		// Tapped: bought once confirmed, and used on the task.
		Press(accelerators, p => row.SendMessage("OnClick"));
		TaskAcceleratorPurchaseConfirmationPopupController confirmation = Find<TaskAcceleratorPurchaseConfirmationPopupController>();
		Assert.True(RunUntil(() => confirmation.amountLabel.text == accelerator.price.ToString(), 60));
		Press(confirmation, p => p.OnRightButton());
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM is TaskAcceleratorPopupController.Model, 300));
		Assert.Equal(accelerator.shortDescription, accelerators.timeReducedLabel.text);
		Engine.RunFrames(120);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ATasksSlotNoChampionCanFillShowsWhatItAsksFor()
	{
		StartGame();
		// Only a champion of the other side.
		TasksPlayer(new ChampionInstance { id = "CI_1", championId = "HD0001", rarityId = "HD0001_R1", xp = 0 });
		TaskDetailPopupController detail = OpenTask();

		Press(detail, p => p.championController.championSlots[0].OnClickHero());
		TaskChampionRequirementsPopupController requirements = Find<TaskChampionRequirementsPopupController>();
		TaskChampionRequirementsPopupController.Model model = Assert.IsType<TaskChampionRequirementsPopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(new[] { -1 }, model.reqFlags);
		// The slot's item: its level and rarity, neither met.
		TaskChampionRequirementsListItemController item = null;
		Assert.True(RunUntil(() => (item = requirements.prefabContainer.GetComponentInChildren<TaskChampionRequirementsListItemController>()) != null, 60));
		PreBattleLockItem[] lines = item.reqItems.Where(l => l.gameObject.activeSelf).ToArray();
		Assert.Equal(2, lines.Length);
		Assert.False(lines[0].completedContainer.activeSelf);
		Assert.False(lines[1].completedContainer.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The server's player made one of the rank the tasks open at, past the tasks' tutorial, holding
	/// the champion; the game started again, through the promotion for players with champions to the home.
	/// </summary>
	void TasksPlayer(ChampionInstance champion)
	{
		GameServer.profile.basicUserData.playerRankPoints = 100000;
		GameServer.profile.tutorialsViewed = new[] { "DT_Task" };
		GameServer.profile.champions = new Dictionary<string, ChampionInstance> { { champion.id, champion } };
		RestartPastThePromotion();
	}

	/// <summary>
	/// The task's empty slot opens the champions of the task's side; the one tapped fills it.
	/// </summary>
	internal static void FillTheTasksSlot(TaskDetailPopupController detail)
	{
		Press(detail, p => p.championController.championSlots[0].OnClickHero());
		ChampionSelectorPopupController selector = Find<ChampionSelectorPopupController>();
		ChampionListItemController cell = null;
		Assert.True(RunUntil(() => (cell = selector.GetComponentsInChildren<ChampionListItemController>().FirstOrDefault(c => c.container.activeSelf)) != null, 120));
		Press(selector, p => cell.OnChampClicked());
		Assert.True(RunUntil(() => detail.beginButton.isEnabled && UnityEngine.Object.FindObjectOfType<ChampionSelectorPopupController>() == null, 300));
	}

	/// <summary>
	/// The task's detail, from the home's tasks button and the task's tap.
	/// </summary>
	static TaskDetailPopupController OpenTask()
	{
		Find<MainMenuController>().OnTasksButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.TasksScene), 600));
		TaskListItemController task = null;
		Assert.True(RunUntil(() => (task = UnityEngine.Object.FindObjectsOfType<TaskListItemController>().FirstOrDefault(t => t.readyContainer.activeSelf)) != null, 120));
		task.SendMessage("OnClick");
		TaskDetailPopupController detail = Find<TaskDetailPopupController>();
		Assert.True(RunUntil(() => detail.championController.selectedChampions != null, 120));
		return detail;
	}
}
