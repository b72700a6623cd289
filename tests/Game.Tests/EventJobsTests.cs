using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The live event (the shipped data model's challenge, in its second day, or on an iPhone its arena) as
/// a player meets it: the game started as the program starts it, the event's gate mission won, then
/// from the home's event row the screens' own buttons, on the host's scenes.
/// </summary>
public class EventJobsTests : StartedGame
{
	const string EventId = "EV01";
	const long Hour = 3600000L;
	const string PreviousDayId = "EV01_D1";
	const string CurrentDayId = "EV01_D2";
	const string ChallengeId = "EV01_C1";
	const int DayReward = 100;

	[Fact]
	public void TheHomesEventRowShowsTheEventComingSoonActiveOrEndedByItsTimeWindow()
	{
		// The event in its second day: the home's row shows it running.
		StartGame();
		PlanetSelectionListItemController row = null;
		EventSelectionListItemController item = null;
		Assert.True(RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>().FirstOrDefault(r => r.eventProxy.gameObject.activeSelf)) != null
			&& row.eventProxy.Prefab != null && (item = row.eventProxy.Prefab.GetComponent<EventSelectionListItemController>()) != null && item.activeContainer.activeSelf, 600));
		Assert.False(item.comingSoonContainer.activeSelf);
		Assert.False(item.endedContainer.activeSelf);

		// Its window moved ahead, then past: coming soon, then ended.
		SWTDEventDM ev = SWTDEventManager.instance.currentEvent;
		long now = TimeUtility.ServerTs;
		ev.startTimeTs = now + Hour;
		ev.endTimeTs = now + 2 * Hour;
		item.Configure(ev);
		Assert.Equal(new[] { true, false, false }, new[] { item.comingSoonContainer.activeSelf, item.activeContainer.activeSelf, item.endedContainer.activeSelf });
		ev.startTimeTs = now - 2 * Hour;
		ev.endTimeTs = now - Hour;
		item.Configure(ev);
		Assert.Equal(new[] { false, false, true }, new[] { item.comingSoonContainer.activeSelf, item.activeContainer.activeSelf, item.endedContainer.activeSelf });
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EnteringTheEventFromHomeLandsThePlayerCollectsThePreviousDaysRewardsAndGoesOnToTheCentre()
	{
		StartGame();
		SWTDEventManager manager = SWTDEventManager.instance;
		Assert.Equal(EventId, manager.currentEvent.id);
		Assert.Equal(SWTDEventState.ACTIVE, manager.currentEvent.state);
		Assert.Equal(CurrentDayId, manager.currentEventDay.id);
		Assert.Equal(PreviousDayId, manager.previousEventDay.id);
		int softCurrency = UserProfileManager.instance.userProfile.softCurrencyAmount;
		EnterTheEvent();

		// Landed in the day, with its challenge and bracket.
		Assert.Equal(CurrentDayId, manager.currentDayId);
		Assert.Equal((int)Bracket.BRONZE, manager.currentBracket);
		Assert.Equal(ChallengeId, UserProfileManager.instance.userProfile.challengeEventUserData.currentChallenges[ChallengeDifficulty.EASY]);
		EventPreviousResultController result = Find<EventPreviousResultController>();
		EventRewardItemController reward = Assert.Single(UnityEngine.Object.FindObjectsOfType<EventRewardItemController>());
		Assert.Equal("X" + DayReward, reward.rewardQuantityLabel.text);
		Assert.Equal(AppLocalization.instance.Get("UI_Event_Roulette_RewardCurrency_SoftCurrency"), reward.rewardItemLabel.text);
		Assert.False(result.emptyContainer.activeSelf);
		Assert.Equal(softCurrency + DayReward, UserProfileManager.instance.userProfile.softCurrencyAmount);
		// The day is kept as asked for, so its rewards are not asked for again.
		Assert.Equal(new[] { PreviousDayId }, KeyValueStorage.Instance(KeyValueStorage.Storage.EVENT_LAST_DAY_REWARDS).GetKeys());

		result.GotToNextScene();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventCenterScene), 600));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCentreShowsTheDayAndGoesToTheBoardWithTheDaysChallenge()
	{
		StartGame();
		EventCenterController centre = GoToTheCentre();
		Assert.True(centre.eventOnContainer.activeSelf);
		Assert.False(centre.eventOffContainer.activeSelf);
		Assert.True(centre.continueButton.activeSelf);

		centre.GotToEvent();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PreBattleEventBoardScene), 600));
		PreBattleEventBoardController board = Find<PreBattleEventBoardController>();
		Assert.True(RunUntil(() => board.boardContainer.activeSelf, 600));
		ChallengeSlotController[] slots = board.boardContainer.GetComponentsInChildren<ChallengeSlotController>(true);
		// The easy slot holds the day's challenge and is selected; the others, with none, are hidden.
		Assert.Equal(3, slots.Length);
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
	public void TheCentresHelpShowsTheEventsPagesAndItsChampionEntryOpensTheOffer()
	{
		StartGame();
		EventCenterController centre = GoToTheCentre();
		centre.GotToEventHelp();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventHowToPlayScene), 600));
		EventHowToPlayController help = Find<EventHowToPlayController>();
		// The help opens on the main reward's page; a topic's tap shows its own.
		HowToPlayItem[] topics = null;
		Assert.True(RunUntil(() => (topics = UnityEngine.Object.FindObjectsOfType<HowToPlayItem>()).Length == 2, 60));
		Assert.Equal(AppLocalization.instance.Get("EventHelp_Reward_Content"), help.howToPlayContentDetailsFull.text);
		HowToPlayItem play = topics.Single(t => t.titleLabel.text == AppLocalization.instance.Get("EventHelp_Play_Title"));
		play.OnPageClick();
		Assert.Equal(AppLocalization.instance.Get("EventHelp_Play_Title"), help.howToPlayContentTitle.text);
		Assert.Equal(AppLocalization.instance.Get("EventHelp_Play_Content"), help.howToPlayContentDetailsFull.text);

		help.OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventCenterScene), 600));
		Find<EventCenterChampionController>().GotToStore();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventChampionPromotion), 600));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheRewardsCatalogueShowsTheDaysBracketTiersAndPointsLevelsAndARewardsPopup()
	{
		StartGame();
		GoToTheCentre();
		Find<EventCenterRewardButtonController>().GotToRewardScene();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventRewardScene), 600));
		EventRewardSceneController rewards = Find<EventRewardSceneController>();
		Assert.Equal(ClientDataModel.current.championsDM["HL0001"].name, rewards.mainNameLabel.text);

		// The daily tab: one page, its index lit, the bronze bracket's tier of ranks 1 to 10.
		rewards.ChangeToDailyTab();
		DailyRewardItemController tier = null;
		Assert.True(RunUntil(() => (tier = UnityEngine.Object.FindObjectsOfType<DailyRewardItemController>().SingleOrDefault()) != null, 60));
		Assert.Equal("1-10", tier.positionLabel.text);
		Assert.Equal(DayReward.ToString(), tier.items[0].amountLabel.text);
		Assert.True(rewards.tierNameContainer.activeSelf);
		Assert.True(Assert.Single(rewards.dailySlider.GetComponentsInChildren<PageIndexController>()).activeIcon.activeSelf);
		Assert.False(rewards.dailyLeftArrow.activeSelf);
		Assert.False(rewards.dailyRightArrow.activeSelf);

		// The points tab: the day's level, not reached with no points yet.
		rewards.ChangeToPointsTab();
		PointsRewardItemController level = null;
		Assert.True(RunUntil(() => (level = UnityEngine.Object.FindObjectsOfType<PointsRewardItemController>().SingleOrDefault()) != null, 60));
		Assert.Equal("100", level.pointsLabel.text);
		Assert.True(level.activeContainer.activeSelf);
		Assert.False(level.earnedContainer.activeSelf);

		// A reward's tap shows what it is.
		level.items[0].OnButtonClick();
		EventRewardPopupController popup = Find<EventRewardPopupController>();
		Assert.True(RunUntil(() => popup.rewardNameLabel.text == ((EventRewardPopupController.Model)PopupManager.CurrentPopupDM).rewardItem.name, 60));
		Assert.Equal(AppLocalization.instance.Get("RewardType_CURRENCY"), popup.rewardTypeLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCentreShowsTheDaysRankAndTheLeaderboardThePastDaysResultsAndTheirRewards()
	{
		// The day's challenge won, as its battle's end reports it: its points are the day's.
		StartGame();
		Error error = new Error();
		SessionManager.instance.EventChallengeComplete(EventId, ChallengeId, MissionResult.WIN, null, null, null, null, null, null, false, 0, (e, response) => error = e);
		Assert.True(RunUntil(() => error == null, 600));
		GoToTheCentre();
		EventCenterCurrentResults current = Find<EventCenterCurrentResults>();
		Assert.True(RunUntil(() => current.position.text == "1", 600));
		Assert.Equal(ClientDataModel.current.challengesDM[ChallengeId].points.ToString(), current.points.text);
		Assert.Equal(AppLocalization.instance.Get("Bracket_0"), current.tier.text);

		current.GotToResult();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventDailyLeaderboardScene), 600));
		EventDailyLeaderboardController leaderboard = Find<EventDailyLeaderboardController>();
		Assert.True(RunUntil(() => leaderboard.pastDaysContainer.activeSelf, 600));
		Assert.Equal("1", leaderboard.pastPositionLabel.text);
		Assert.Equal("0", leaderboard.pastPointsLabel.text);
		Assert.Equal(AppLocalization.instance.Get("Bracket_0"), leaderboard.pastTierLabel.text);
		// One past day: its bullet lit, no day before or after it.
		EventLeaderboardSwitch bullet = Assert.Single(leaderboard.bulletsContainer.GetComponentsInChildren<EventLeaderboardSwitch>());
		Assert.True(bullet.onSprite.activeSelf);
		Assert.False(leaderboard.leftArrowButton.onSprite.activeSelf);
		Assert.False(leaderboard.rightArrowButton.onSprite.activeSelf);
		leaderboard.OnPreviousResultClick();
		Assert.True(bullet.onSprite.activeSelf);

		leaderboard.OnRewardsClick();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventPreviousResult), 600));
		EventRewardItemController reward = Assert.Single(UnityEngine.Object.FindObjectsOfType<EventRewardItemController>());
		Assert.Equal("X" + DayReward, reward.rewardQuantityLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AfterTheEventsEndTheCentresResultsListEachDayAndADaysRewards()
	{
		// The server's clock past the event's end, which is the end of its second day.
		Player.clockAhead = GameServer.Player.dataModel.model.eventsDM[EventId].endTimeTs - Player.Now + 60000;
		StartGame();
		Assert.Equal(SWTDEventState.ENDED, SWTDEventManager.instance.currentEvent.state);
		int softCurrency = UserProfileManager.instance.userProfile.softCurrencyAmount;
		WinTheGateAndTapTheEventsRow();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventCenterScene), 600));
		CloseTheFirstTimeHelp();
		EventCenterCurrentResults current = Find<EventCenterCurrentResults>();
		Assert.True(RunUntil(() => current.endedContainer.activeSelf, 600));
		Assert.False(Find<EventCenterController>().continueButton.activeSelf);

		current.GotToResult();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventResultsScene), 600));
		DayResultItemController[] days = null;
		Assert.True(RunUntil(() => (days = UnityEngine.Object.FindObjectsOfType<DayResultItemController>()).Length == 2, 600));
		foreach (DayResultItemController day in days)
		{
			Assert.Equal("1", day.positionLabel.text);
			Assert.Equal(AppLocalization.instance.Get("Bracket_0"), day.tierLabel.text);
			Assert.True(day.rewardsButton.activeSelf);
		}

		// A day's rewards, given the first time they are asked for.
		days[0].OnSeeRewardsClick();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventPreviousResult), 600));
		EventRewardItemController reward = Assert.Single(UnityEngine.Object.FindObjectsOfType<EventRewardItemController>());
		Assert.Equal("X" + DayReward, reward.rewardQuantityLabel.text);
		Assert.True(RunUntil(() => UserProfileManager.instance.userProfile.softCurrencyAmount == softCurrency + DayReward, 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheBoardsNextStartsTheChallengesBattleWithItsRulesAndItsWinAddsItsPointsOnTheServer()
	{
		StartGame();
		GoToTheCentre().GotToEvent();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PreBattleEventBoardScene), 600));
		PreBattleEventBoardController board = Find<PreBattleEventBoardController>();
		Assert.True(RunUntil(() => board.boardContainer.activeSelf, 600));
		board.boardContainer.GetComponentInChildren<ChallengeSlotController>().SendMessage("OnClick");
		board.OnNextButton();

		// The challenge's battle, on its mission, starting with the scraps its rule gives.
		Assert.True(RunUntil(() => Shown(SceneRegistry.MiniGameScene), 600));
		Assert.True(MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.CHALLENGE));
		Assert.Equal("C01W01M01", MissionController.instance.missionDM.id);
		Assert.Equal(ClientDataModel.current.initialScrapsChallengeTypesDM["EV01_C1_SCRAPS"].initialScraps, Wallet.instance.coins);

		// Won: the server adds the challenge's points to the day's, and continue goes back to the board.
		MiniGameManager.instance.GameFinished(MissionResult.WIN);
		Assert.True(RunUntil(() => MiniGameManager.instance.isMissionEndRequestCompleted, 600));
		Assert.Equal(ClientDataModel.current.challengesDM[ChallengeId].points, GameServer.Player.eventPoints[CurrentDayId]);
		MiniGameEndingPopUpController results = Find<MiniGameEndingPopUpController>();
		results.OnLeftButton();
		results.OnRightButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PreBattleEventBoardScene), 600));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// On an iPhone: the gate won, the home's event row, the centre, the arena's board, whose next starts
	/// the arena's battle: its rules, its wave, its tower built on its spot, and its timer from its data.
	/// </summary>
	static void StartTheArenasBattle()
	{
		Assert.Equal("AR01", SWTDEventManager.instance.currentEvent.id);
		WinTheGateAndTapTheEventsRow();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventCenterScene), 600));
		CloseTheFirstTimeHelp();
		Find<EventCenterController>().GotToEvent();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PreBattleArenaBoardScene), 600));
		PrebattleArenaBoardController board = Find<PrebattleArenaBoardController>();
		Assert.True(RunUntil(() => board.detailContainer.activeSelf, 600));
		board.NextScene();

		Assert.True(RunUntil(() => Shown(SceneRegistry.MiniGameScene), 600));
		Assert.True(MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA));
		Assert.IsType<ArenaRuleBook>(MiniGameManager.instance.ruleBook);
		Assert.Equal("AR01_W1", Assert.Single(MissionController.instance.waves).waveDM.id);
		Assert.True(RunUntil(() => MissionController.instance.map.GetBuildableSpot("towerPoint0").isOccupied, 60));
		Assert.Equal(ClientDataModel.current.arenaControlVarsDM.arenaInitialTimeLimit, EventArenaTimerController.instance.timeLeft);
	}

	/// <summary>
	/// Waits for the arena's results, once its end is reported, and taps their left button when it shows.
	/// </summary>
	static MissionResult LeaveTheArenasResults(int seconds)
	{
		Assert.True(RunUntil(() => MiniGameManager.instance.isMissionEndRequestCompleted, seconds * 60));
		MissionResult result = MiniGameManager.instance.reportGatherer.mResult;
		MiniGameEndingPopUpController results = Find<MiniGameEndingPopUpController>();
		Assert.True(RunUntil(() => results.leftButtonSlider.currentState == AnimatedSlideWithOffset.CurrentState.End, 600));
		results.OnLeftButton();
		return result;
	}

	[Fact]
	public void OnAnIPhoneTheArenasBoardStartsItsBattleWhichEndsByItsTimerAndItsResultsGoBackToTheBoard()
	{
		// The shipped data's arena is on where the challenge is off: on the App Store's devices.
		AppConfig.clientOS = ClientOS.apple.ToString();
		StartGame();
		// No champion to send: its time runs out, with no special wave in the data.
		StartTheArenasBattle();
		Assert.Equal(MissionResult.TIMES_UP, LeaveTheArenasResults(200));
		Assert.True(RunUntil(() => Shown(SceneRegistry.PreBattleArenaBoardScene), 600));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnArenaLostWithItsChampionDownGoesToTheArenasHelpWhoseBackGoesToTheBoard()
	{
		// On an iPhone, the player's champion on the deck, which the server gives the arena.
		AppConfig.clientOS = ClientOS.apple.ToString();
		StartGame();
		ChampionJobsTests.HoldTheChampion();
		GameServer.profile.decks.lightSide = new[] { "CI_" + ChampionJobsTests.ChampionId };
		RestartPastThePromotion();
		StartTheArenasBattle();
		Assert.Equal("CI_" + ChampionJobsTests.ChampionId, EntityFactory.instance.entities.OfType<HeroEntity>().Single().championInstance.id);

		// The arena's enemies take it down: lost, and the results lead to the arena's help.
		Assert.Equal(MissionResult.LOSE, LeaveTheArenasResults(180));
		Assert.True(RunUntil(() => Shown(SceneRegistry.ArenaPostBattleHelpScene), 600));
		Find<ArenaPostBattleHelpController>().OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PreBattleArenaBoardScene), 600));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Wins the event's gate mission, as a battle's end reports it, and taps the home's event row.
	/// </summary>
	static void WinTheGateAndTapTheEventsRow()
	{
		bool won = false;
		SessionManager.instance.EndMission(ClientDataModel.current.eventControlVarsDM.missionGateLS, MissionResult.WIN, null, null, null, 3,
			null, null, null, null, null, 0, null, 0f, response => won = true);
		Assert.True(RunUntil(() => won, 600));

		PlanetSelectionListItemController eventRow = UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>()
			.Single(row => row.eventProxy.gameObject.activeSelf);
		eventRow.OnClickAction();
	}

	/// <summary>
	/// Starts the game and enters the event: the first visit shows the previous day's rewards.
	/// </summary>
	void EnterTheEvent()
	{
		WinTheGateAndTapTheEventsRow();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventPreviousResult), 600));
	}

	/// <summary>
	/// Enters the event from the started game and goes on from the previous day's rewards to the
	/// centre, closing the help it shows on a first visit.
	/// </summary>
	EventCenterController GoToTheCentre()
	{
		EnterTheEvent();
		Find<EventPreviousResultController>().GotToNextScene();
		Assert.True(RunUntil(() => Shown(SceneRegistry.EventCenterScene), 600));
		CloseTheFirstTimeHelp();
		return Find<EventCenterController>();
	}

	static void CloseTheFirstTimeHelp()
	{
		HowToPlayFirstTimeHelpPopUpController help = null;
		Assert.True(RunUntil(() => (help = UnityEngine.Object.FindObjectOfType<HowToPlayFirstTimeHelpPopUpController>()) != null, 600));
		Press(help, h => h.OnRightButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 600));
	}
}
