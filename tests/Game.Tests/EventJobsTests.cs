using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The live event (the shipped data model's challenge, in its second day) as a player meets it: the
/// game booted against the server's stand-in to the home screen, the event's gate mission won, then
/// the screens' own buttons. The scenes are the host's, with the rows and slots their art holds.
/// </summary>
public class EventJobsTests : IDisposable
{
	const string EventId = "EV01";
	const string PreviousDayId = "EV01_D1";
	const string CurrentDayId = "EV01_D2";
	const string ChallengeId = "EV01_C1";
	const int DayReward = 100;

	readonly string serverUrl = AppConfig.serverUrl;
	readonly bool skipTutorial = AppConfig.skipTutorial;
	readonly string player = Path.Combine(Path.GetTempPath(), "game-event-test-" + Guid.NewGuid().ToString("N"));

	public EventJobsTests()
	{
		Engine.Reset();
		// A program that starts holds no data model yet: the boot reads the shipped one.
		ClientDataModel.current = null;

		LoopbackServer.Start();
		AppConfig.skipTutorial = true;

		GameHost.Start(player);
		Register(SceneRegistry.PlanetSelectionScene, root =>
		{
			PlanetSelectionController planets = root.GetComponentInChildren<PlanetSelectionController>(true);
			planets.table = Child(planets.gameObject, "Table").AddComponent<AnimatedScrollableList>();
			planets.table.listItemPrefab = Prefab(root, "PlanetRow", typeof(PlanetSelectionListItemController)).transform;
		});
		Register(SceneRegistry.EventPreviousResult, root =>
		{
			root.GetComponentInChildren<EventPreviousResultController>(true).eventRewardItem = Prefab(root, "RewardRow", typeof(EventRewardItemController));
		});
		Register(SceneRegistry.EventHowToPlayFirstTimeHelpPopUpScene, root =>
		{
			// The popup slides in by itself.
			PopupController help = root.GetComponentInChildren<PopupController>(true);
			help.mainPopUpSlider = Child(help.gameObject, "Slider").AddComponent<AnimatedSlideWithOffset>();
			help.mainPopUpSlider.autoStart = true;
		});
		Register(SceneRegistry.PreBattleEventBoardScene, root =>
		{
			PreBattleEventBoardController board = root.GetComponentInChildren<PreBattleEventBoardController>(true);
			board.boardContainer = Child(board.gameObject, "Board");
			for (int i = 0; i < 3; i++)
			{
				Child(board.boardContainer, "Slot" + i).AddComponent<ChallengeSlotController>().index = i;
			}
		});
		Register(SceneRegistry.EventRewardScene, root =>
		{
			EventRewardSceneController rewards = root.GetComponentInChildren<EventRewardSceneController>(true);
			rewards.dailyTable = Child(rewards.gameObject, "DailyTable").AddComponent<CenteredScrollableList>();
			// A page of one tier, showing one reward; its range label's text is the format the scene holds.
			GameObject page = Prefab(root, "DailyPage", typeof(DailyRewardSetItemController));
			DailyRewardItemController tier = Child(page, "Tier").AddComponent<DailyRewardItemController>();
			tier.positionLabel = Child(tier.gameObject, "Position").AddComponent<UILabel>();
			tier.positionLabel.text = "{0}-{1}";
			tier.items.Add(Child(tier.gameObject, "Reward").AddComponent<RewardDisplayController>());
			page.GetComponent<DailyRewardSetItemController>().items.Add(tier);
			rewards.dailyTable.listItemPrefab = page.transform;
			rewards.dailySlider = Child(rewards.gameObject, "DailySlider").AddComponent<SliderController>();
			rewards.dailySlider.prefab = Prefab(root, "PageIndex", typeof(PageIndexController)).GetComponent<PageIndexController>();
		});
		Register(SceneRegistry.EventDailyLeaderboardScene, root =>
		{
			root.GetComponentInChildren<EventDailyLeaderboardController>(true).bulletPrefab = Prefab(root, "Bullet", typeof(EventLeaderboardSwitch));
		});
		Assert.True(Run(() => Settled(SceneRegistry.PlanetSelectionScene), 6000));
	}

	public void Dispose()
	{
		GameServer.Stop();
		AppConfig.serverUrl = serverUrl;
		AppConfig.skipTutorial = skipTutorial;
		Engine.Reset();
		Directory.Delete(player, true);
	}

	[Fact]
	public void TheEventManagerTakesTheDataModelsChallengeInItsSecondDayAndLandsThePlayerInIt()
	{
		SWTDEventManager manager = SWTDEventManager.instance;
		Assert.Equal(EventId, manager.currentEvent.id);
		Assert.Equal(SWTDEventState.ACTIVE, manager.currentEvent.state);
		Assert.IsType<EventManagerChallengeController>(manager.managerController);
		Assert.Equal(CurrentDayId, manager.currentEventDay.id);
		Assert.Equal(2, manager.currentEventDay.dayIndex);
		Assert.Equal(PreviousDayId, manager.previousEventDay.id);
		Assert.Equal(-1, manager.currentBracket);

		AsyncResult<bool> land = manager.RefreshCurrentEventUserData();
		Assert.True(Run(() => land.isDone));

		Assert.False(land.error);
		Assert.Equal(CurrentDayId, manager.currentDayId);
		Assert.Equal((int)Bracket.BRONZE, manager.currentBracket);
		Assert.Equal(ChallengeId, UserProfileManager.instance.userProfile.challengeEventUserData.currentChallenges[ChallengeDifficulty.EASY]);
		// The day's leaderboard came with it: the player is first, with no points yet.
		Assert.Equal("1", manager.managerController.GetUserRankPosition());
		Assert.Equal("0", manager.managerController.GetUserAccumulatedEventPoints());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EnteringTheEventFromHomeCollectsThePreviousDaysRewardsShowsThemAndGoesOnToTheCentre()
	{
		int softCurrency = UserProfileManager.instance.userProfile.softCurrencyAmount;
		EnterTheEvent();

		EventPreviousResultController result = UnityEngine.Object.FindObjectOfType<EventPreviousResultController>();
		EventRewardItemController reward = Assert.Single(UnityEngine.Object.FindObjectsOfType<EventRewardItemController>());
		Assert.Equal("X" + DayReward, reward.rewardQuantityLabel.text);
		Assert.Equal(AppLocalization.instance.Get("UI_Event_Roulette_RewardCurrency_SoftCurrency"), reward.rewardItemLabel.text);
		Assert.False(result.emptyContainer.activeSelf);
		Assert.Equal(softCurrency + DayReward, UserProfileManager.instance.userProfile.softCurrencyAmount);
		// The day is kept as asked for, so its rewards are not asked for again.
		Assert.Equal(new[] { PreviousDayId }, KeyValueStorage.Instance(KeyValueStorage.Storage.EVENT_LAST_DAY_REWARDS).GetKeys());

		result.GotToNextScene();
		Assert.True(Run(() => Settled(SceneRegistry.EventCenterScene)));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCentreShowsTheDayAndGoesToTheBoardWithTheDaysChallenge()
	{
		EventCenterController centre = GoToTheCentre();
		Assert.True(centre.eventOnContainer.activeSelf);
		Assert.False(centre.eventOffContainer.activeSelf);
		Assert.True(centre.continueButton.activeSelf);

		centre.GotToEvent();
		Assert.True(Run(() => Settled(SceneRegistry.PreBattleEventBoardScene)));
		PreBattleEventBoardController board = UnityEngine.Object.FindObjectOfType<PreBattleEventBoardController>();
		Assert.True(Run(() => board.boardContainer.activeSelf));
		ChallengeSlotController[] slots = board.boardContainer.GetComponentsInChildren<ChallengeSlotController>(true);
		// The easy slot holds the day's challenge and is selected; the others, with none, are hidden.
		Assert.Equal(ChallengeId, slots[0].challenge.id);
		Assert.Equal("100", slots[0].rewardLabel.text);
		Assert.True(slots[0].selectedContainer.activeSelf);
		Assert.False(slots[1].gameObject.activeSelf);
		Assert.False(slots[2].gameObject.activeSelf);
		Assert.True(board.detailContainer.activeSelf);
		Assert.True(board.nextButton.isEnabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheRewardsCatalogueShowsTheDaysBracketTiersAndTheirRewards()
	{
		GoToTheCentre();
		UnityEngine.Object.FindObjectOfType<EventCenterRewardButtonController>().GotToRewardScene();
		Assert.True(Run(() => Settled(SceneRegistry.EventRewardScene)));
		EventRewardSceneController rewards = UnityEngine.Object.FindObjectOfType<EventRewardSceneController>();
		Assert.Equal(ClientDataModel.current.championsDM["HL0001"].name, rewards.mainNameLabel.text);

		rewards.ChangeToDailyTab();
		DailyRewardItemController tier = null;
		Assert.True(Run(() => (tier = UnityEngine.Object.FindObjectOfType<DailyRewardItemController>()) != null));
		Assert.Equal("1-10", tier.positionLabel.text);
		Assert.Equal(DayReward.ToString(), tier.items[0].amountLabel.text);
		Assert.True(rewards.tierNameContainer.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCentreShowsTheDaysRankAndTheLeaderboardThePastDaysResultsAndTheirRewards()
	{
		// The day's challenge won, as its battle's end reports it: its points are the day's.
		Error error = new Error();
		SessionManager.instance.EventChallengeComplete(EventId, ChallengeId, MissionResult.WIN, null, null, null, null, null, null, false, 0, (e, response) => error = e);
		Assert.True(Run(() => error == null));
		GoToTheCentre();
		EventCenterCurrentResults current = UnityEngine.Object.FindObjectOfType<EventCenterCurrentResults>();
		Assert.True(Run(() => current.position.text == "1"));
		Assert.Equal(ClientDataModel.current.challengesDM[ChallengeId].points.ToString(), current.points.text);
		Assert.Equal(AppLocalization.instance.Get("Bracket_0"), current.tier.text);

		current.GotToResult();
		Assert.True(Run(() => Settled(SceneRegistry.EventDailyLeaderboardScene)));
		EventDailyLeaderboardController leaderboard = UnityEngine.Object.FindObjectOfType<EventDailyLeaderboardController>();
		Assert.True(Run(() => leaderboard.pastDaysContainer.activeSelf));
		Assert.Equal("1", leaderboard.pastPositionLabel.text);
		Assert.Equal("0", leaderboard.pastPointsLabel.text);
		Assert.Equal(AppLocalization.instance.Get("Bracket_0"), leaderboard.pastTierLabel.text);

		leaderboard.OnRewardsClick();
		Assert.True(Run(() => Settled(SceneRegistry.EventPreviousResult)));
		EventRewardItemController reward = Assert.Single(UnityEngine.Object.FindObjectsOfType<EventRewardItemController>());
		Assert.Equal("X" + DayReward, reward.rewardQuantityLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Wins the event's gate mission, as a battle's end reports it, and taps the home's event row:
	/// the first visit shows the previous day's rewards.
	/// </summary>
	static void EnterTheEvent()
	{
		bool won = false;
		SessionManager.instance.EndMission(ClientDataModel.current.eventControlVarsDM.missionGateLS, MissionResult.WIN, null, null, null, 3,
			null, null, null, null, null, 0, null, 0f, response => won = true);
		Assert.True(Run(() => won));

		PlanetSelectionListItemController eventRow = UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>()
			.Single(row => row.eventProxy.gameObject.activeSelf);
		eventRow.OnClickAction();
		Assert.True(Run(() => Settled(SceneRegistry.EventPreviousResult)));
	}

	/// <summary>
	/// Enters the event and goes on from the previous day's rewards to the centre, closing the help
	/// it shows on a first visit.
	/// </summary>
	static EventCenterController GoToTheCentre()
	{
		EnterTheEvent();
		UnityEngine.Object.FindObjectOfType<EventPreviousResultController>().GotToNextScene();
		Assert.True(Run(() => Settled(SceneRegistry.EventCenterScene)));
		HowToPlayFirstTimeHelpPopUpController help = null;
		Assert.True(Run(() => (help = UnityEngine.Object.FindObjectOfType<HowToPlayFirstTimeHelpPopUpController>()) != null
			&& help.mainPopUpSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !help.mainPopUpSlider.onTransition));
		help.OnRightButton();
		Assert.True(Run(() => PopupManager.PopupCount == 0));
		return UnityEngine.Object.FindObjectOfType<EventCenterController>();
	}

	/// <summary>
	/// Frames at about Unity's pace, so the server and the worker threads keep up with them.
	/// </summary>
	internal static bool Run(Func<bool> condition, int frames = 3000)
	{
		return Engine.RunUntil(() =>
		{
			Thread.Sleep(2);
			return condition();
		}, frames);
	}

	internal static bool Settled(SceneRegistry scene)
	{
		return !SceneTransitionManager.isInTransition && SceneTransitionManager.CurrentSceneDM != null && SceneTransitionManager.CurrentSceneDM._scene == scene;
	}

	/// <summary>
	/// Builds the scene as the host does, then adds what its art holds beyond blank references.
	/// </summary>
	internal static void Register(SceneRegistry scene, Action<GameObject> art)
	{
		Engine.RegisterScene(scene.ToString(), root =>
		{
			GameHost.Build(scene, root);
			art(root);
		});
	}

	internal static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// A prefab the scene refers to, asleep under an inactive object, so its clones wake.
	/// </summary>
	internal static GameObject Prefab(GameObject root, string name, Type component)
	{
		Transform prefabs = root.transform.Find("Prefabs");
		if (prefabs == null)
		{
			prefabs = Child(root, "Prefabs").transform;
			prefabs.gameObject.SetActive(false);
		}
		GameObject prefab = Child(prefabs.gameObject, name);
		prefab.AddComponent(component);
		return prefab;
	}
}
