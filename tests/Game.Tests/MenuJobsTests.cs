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
	public void SkippingTheOpeningCrawlKeepsItSeenAndGoesHome()
	{
		StartGame();
		// As the name's creation ends the tutorial.
		SceneTransitionManager.PushToScene(SceneRegistry.CrawlIntroScene);
		Assert.True(RunUntil(() => Shown(SceneRegistry.CrawlIntroScene), 300));
		KeyValueStorage tutorial = KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL);
		Assert.False(tutorial.Contains(CrawlIntroSceneController.MUST_SEE_CRAWL_INTRO));

		Find<CrawlIntroSceneController>().SkipAnim();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 300));

		RestartGame();
		tutorial = KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL);
		Assert.True(tutorial.Contains(CrawlIntroSceneController.MUST_SEE_CRAWL_INTRO));
		Assert.False(tutorial.GetValue<bool>(CrawlIntroSceneController.MUST_SEE_CRAWL_INTRO, true));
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
		Engine.RegisterScene(SceneRegistry.TrophyScene.ToString(), TrophyScene);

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
		Engine.RegisterScene(SceneRegistry.EnemyCollectionScene.ToString(), EnemyCollectionScene);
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
	public void TheCreditsShowTheDataModelsPagesThenGoBack()
	{
		StartGame();
		Engine.RegisterScene(SceneRegistry.AlvaLorScene.ToString(), CreditsScene);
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

	/// <summary>
	/// A screen's root as the host builds it, with what its prefabs hold beyond blank references: the
	/// lists' rows and the credits' entries, kept under an inactive object of the scene (assets outside
	/// it); labels with their localized formats.
	/// </summary>
	static T Root<T>(GameObject root, out Transform prefabs) where T : Component
	{
		prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		prefabs.SetParent(root.transform);
		return Part<T>(root.transform);
	}

	static T Part<T>(Transform parent) where T : Component
	{
		GameObject part = new GameObject(typeof(T).Name);
		part.transform.SetParent(parent);
		return part.AddComponent<T>();
	}

	static ScrollableList List(Transform parent, Component row)
	{
		ScrollableList list = Part<ScrollableList>(parent);
		list.listItemPrefab = row.transform;
		return list;
	}

	static UILabel Label(Transform parent, string format)
	{
		UILabel label = Part<UILabel>(parent);
		label.text = format;
		return label;
	}

	static void TrophyScene(GameObject root)
	{
		Transform prefabs;
		TrophyController trophies = Root<TrophyController>(root, out prefabs);
		trophies.amountLabel = Label(trophies.transform, "{0}/{1}");
		TrophyListItem row = Part<TrophyListItem>(prefabs);
		row.items = new[] { TrophySlot(), TrophySlot() };
		trophies.table = List(trophies.transform, row);
		trophies.buttonTable = List(trophies.transform, Part<TrophyFilterButton>(prefabs));
	}

	static TrophyListItem.ItemData TrophySlot()
	{
		return new TrophyListItem.ItemData { achievementRewardList = new AchievementRewardController[0], rewardIconContainer = new Transform[0] };
	}

	static void EnemyCollectionScene(GameObject root)
	{
		Transform prefabs;
		EnemyCollectionController enemies = Root<EnemyCollectionController>(root, out prefabs);
		enemies.lightSideCounter = Label(enemies.transform, "{0}/{1}");
		enemies.darkSideCounter = Label(enemies.transform, "{0}/{1}");
		EnemyCollectionItemSetController row = Part<EnemyCollectionItemSetController>(prefabs);
		for (int i = 0; i < 4; i++)
		{
			row.items.Add(Part<EnemyCollectionItemController>(row.transform));
		}
		enemies.table = List(enemies.transform, row);
	}

	static void CreditsScene(GameObject root)
	{
		Transform prefabs;
		AlvaLor.EndingCreditsRenderer credits = Root<AlvaLor.EndingCreditsRenderer>(root, out prefabs);
		credits.fadeEntryCurve = AnimationCurve.Linear(0, 0, 1, 1);
		AlvaLor.SimpleEntry page = Part<AlvaLor.SimpleEntry>(prefabs);
		page.entryContainer = page.gameObject.AddComponent<UIWidget>();
		credits.fadeInOutEntriesPrefab = page;
		AlvaLor.ScrollDownEntry section = Part<AlvaLor.ScrollDownEntry>(prefabs);
		section.entryContainer = section.gameObject.AddComponent<UIWidget>();
		credits.scrollObjectsContainerPrefab = section;
		credits.scrollObjectsItemPrefab = Part<AlvaLor.ScrollDownItem>(prefabs);
	}
}
