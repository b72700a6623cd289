using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs around the pre-battle popup and the stage selection, and the tasks, as the player does
/// them in the started game, against the server's stand-in.
/// </summary>
public class PreBattleJobsTests : StartedGame
{
	/// <summary>
	/// On the server, the player has won the first world's first mission.
	/// </summary>
	static void WinTheFirstMission()
	{
		WinOnTheServer("C01W01M01");
	}

	/// <summary>
	/// On the server, the player holds the first champion, on the light side's deck.
	/// </summary>
	static ChampionInstance HoldTheChampionOnTheDeck()
	{
		ChampionInstance champion = ChampionJobsTests.HoldTheChampion();
		GameServer.profile.decks.lightSide = new[] { champion.id };
		return champion;
	}

	[Fact]
	public void BackFromTheFirstMissionTheRatePromptAsksAndAskMeLaterMarksItsStepViewed()
	{
		StartGame();
		WinTheFirstMission();
		RestartGame();
		// The battle remembered the mission as the last played; the player goes back to its map.
		KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValue<string>("LAST_MISSION_PLAYED", "C01W01M01");
		StageSelectionController.Model map = new StageSelectionController.Model();
		map.worldDM = ClientDataModel.current.worldsDM["C01W01"];
		map.fromMinigame = true;
		SceneTransitionManager.PushToScene(SceneRegistry.StageSelectionScene, map);

		ThreeOptionsPopUpController rate = Find<ThreeOptionsPopUpController>();
		Assert.Equal(SceneRegistry.RateThisAppPopUpScene, PopupManager.CurrentPopupDM.scene);
		Press(rate, p => p.OnOtherButton());
		Assert.True(RunUntil(() => GameServer.profile.tutorialsViewed.Contains("RATE_APP_01"), 600));
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 120));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ARaidOfTheWonMissionSpendsATicketAndShowsItsResults()
	{
		StartGame();
		// A rank-5 player, who may raid, with three raid tickets.
		GameServer.profile.basicUserData.playerRankPoints = 1000;
		GameServer.profile.currencies["RAID_TICKET"] = 3;
		WinTheFirstMission();
		RestartGame();
		UserProfile profile = UserProfileManager.instance.userProfile;
		Assert.Equal(3, profile.raidTickets);

		PreBattlePopupController preBattle = HomeJobsTests.SelectTheFirstMission();
		Press(preBattle, p => p.OnRaidButton());
		RaidTicketsPanelController raid = preBattle.raidTicketsPanelController;
		Assert.True(RunUntil(() => raid.slider.currentState == AnimatedSlideWithOffset.CurrentState.End && !raid.slider.onTransition, 120));
		raid.OnButton1Ticket();

		Find<GachaResultsPopupController>();
		// The mission's reward set, counted as one raid of the day's; the ticket and the energy taken.
		Assert.Equal("XP_SMALL", Assert.Single(Assert.IsType<GachaResultsPopupController.Model>(PopupManager.CurrentPopupDM).rewards).rewardId);
		Assert.Equal(1, GameServer.profile.missions["C01W01M01"].raided["1"].times);
		Assert.Equal(2, GameServer.profile.currencies["RAID_TICKET"]);
		Assert.Equal(Player.StartingEnergy - ClientDataModel.current.missionsInfoDM["C01W01M01"].info[0].energyCost, GameServer.profile.currencies[KnownCurrency.playingEnergy.ToString()]);
		Assert.True(RunUntil(() => profile.raidTickets == 2, 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ALockedChampionSlotIsUnlockedForItsPriceInTheHardCurrencyAndWithTooLittleThePlayerIsTold()
	{
		StartGame();
		WinTheFirstMission();
		RestartGame();
		UserProfile profile = UserProfileManager.instance.userProfile;
		GeneralConfigDM config = ClientDataModel.current.generalConfigDM;
		profile.hardCurrentyAmount = config.heroSecondSlotPrice + 50;
		GameServer.profile.currencies[KnownCurrency.asc.ToString()] = profile.hardCurrentyAmount;
		PreBattlePopupController preBattle = HomeJobsTests.SelectTheFirstMission();
		Assert.Equal(1, profile.heroSlots);

		// The deck's slots, then the second, locked: its price confirmed, the server unlocks it and the
		// price is spent.
		Press(preBattle, p => p.OnContinueButton());
		Assert.True(RunUntil(() => preBattle.championsSelectedSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !preBattle.championsSelectedSlider.onTransition, 120));
		preBattle.championSlots[1].OnClickHero();
		PurchaseConfirmationPopupController confirm = Find<PurchaseConfirmationPopupController>();
		Assert.Equal(SceneRegistry.PurchaseConfirmationBigPopupScene, PopupManager.CurrentPopupDM.scene);
		Press(confirm, p => p.OnRightButton());
		Assert.True(RunUntil(() => profile.hardCurrentyAmount == 50, 600));
		Assert.Equal(2, GameServer.profile.basicUserData.championSlots);
		Assert.Equal(50, GameServer.profile.currencies[KnownCurrency.asc.ToString()]);
		Assert.True(RunUntil(() => UserProfileManager.instance.userProfile.heroSlots == 2, 60));

		// The third slot costs more than is left: the player is told, the server is not asked.
		Assert.True(RunUntil(() => PopupManager.PopupCount == 1, 120));
		preBattle.championSlots[2].OnClickHero();
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null && PopupManager.CurrentPopupDM.scene == SceneRegistry.PurchaseConfirmationBigPopupScene, 60));
		confirm = Find<PurchaseConfirmationPopupController>();
		Press(confirm, p => p.OnRightButton());
		PopupController notEnough = GenericPopup();
		Assert.Equal(string.Format(AppLocalization.instance.Get("Popup_NotEnoughHardCurrency_title"), AppLocalization.instance.localizedHardCurrency), PopupManager.CurrentPopupDM.title);
		Assert.Equal(2, GameServer.profile.basicUserData.championSlots);
		Assert.Equal(50, UserProfileManager.instance.userProfile.hardCurrentyAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EditingTheDeckGoesToTheChampionSelectorAndBackReopensTheMissionsPreBattle()
	{
		StartGame();
		WinTheFirstMission();
		RestartGame();
		PreBattlePopupController preBattle = HomeJobsTests.SelectTheFirstMission();

		Press(preBattle, p => p.OnEditDeckButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionSelectorScene), 600));
		StageSelectionController.Model model = Assert.IsType<StageSelectionController.Model>(SceneTransitionManager.CurrentSceneDM);
		Assert.Equal("C01W01M01", model.preBattleModel.missionDM.id);
		Assert.Equal(0, PopupManager.PopupCount);

		Find<ChampionSelectorController>().OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
		Find<PreBattlePopupController>();
		PreBattlePopupController.Model reopened = Assert.IsType<PreBattlePopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal("C01W01M01", reopened.missionDM.id);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADifficultyIsChosenOnItsSlotAndTheMissionKeepsItWhileALockedOneStaysShut()
	{
		StartGame();
		WinTheFirstMission();
		// Three stars at the first difficulty open the second; the third stays locked.
		GameServer.profile.missions["C01W01M01"].starsAmount = StarsAmount.THREE;
		RestartGame();
		PreBattlePopupController preBattle = HomeJobsTests.SelectTheFirstMission();

		// The highest open difficulty is the one chosen.
		PreBattleDifficultyController[] slots = preBattle.difficultySlots;
		Assert.True(RunUntil(() => slots[1].isSelected, 60));
		Assert.True(slots[0].button.isEnabled && slots[1].button.isEnabled);
		Assert.False(slots[2].button.isEnabled);
		Assert.True(slots[2].locked.activeSelf);

		// The player opens the difficulties, taps the first and changes to it.
		Press(preBattle, p => p.OnDifficultyButton());
		slots[0].SendMessage("OnClick");
		Assert.True(slots[0].isSelected && !slots[1].isSelected);
		preBattle.OnChangeDifficultyButton();

		// The deck's edit hands the mission on at that difficulty.
		preBattle.OnEditDeckButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionSelectorScene), 600));
		StageSelectionController.Model model = Assert.IsType<StageSelectionController.Model>(SceneTransitionManager.CurrentSceneDM);
		Assert.Equal(1, model.preBattleModel.difficulty);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheTopLeaderboardListsThePlayersScoreOnAWonMission()
	{
		StartGame();
		WinTheFirstMission();
		GameServer.profile.missions["C01W01M01"].score = 1500;
		RestartGame();
		PreBattlePopupController preBattle = HomeJobsTests.SelectTheFirstMission();

		// The world's boards came as the player landed on it: the top one holds the player, first.
		Press(preBattle, p => p.OnTopLeaderboardButton());
		PreBattleLeaderboardController leaderboard = preBattle.leaderboardController;
		Assert.Equal(PreBattleLeaderboardController.Tab.TOP, leaderboard.currentTab);
		PreBattleLeaderboardListItemController row = null;
		Assert.True(RunUntil(() => (row = leaderboard.topTable.GetComponentInChildren<PreBattleLeaderboardListItemController>()) != null, 60));
		Assert.Single(leaderboard.topTable.GetListItemInstances());
		Assert.True(row.firstPositionContainer.activeSelf);
		// No friend has played it.
		Assert.Empty(leaderboard.friendsTable.GetListItemInstances());
		Assert.True(leaderboard.noFriendsContainer.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDecksChampionShowsItsPortraitAndATapItsDetails()
	{
		StartGame();
		WinTheFirstMission();
		HoldTheChampionOnTheDeck();
		RestartPastThePromotion();
		ChampionInstance champion = UserProfileManager.instance.userProfile.champions["CI_" + ChampionJobsTests.ChampionId];
		PreBattlePopupController preBattle = HomeJobsTests.SelectTheFirstMission();

		// The deck's first slot holds the champion's portrait, with its attack and hit points.
		Press(preBattle, p => p.OnContinueButton());
		CharacterSelectionSlot slot = preBattle.championSlots[0];
		PortraitDetailsManager portrait = null;
		Assert.True(RunUntil(() => (portrait = slot.selectedChampionView.characterContainer.GetComponentInChildren<PortraitDetailsManager>()) != null, 120));
		Assert.True(slot.selectedChampionView.gameObject.activeSelf);
		Assert.Equal(champion.attack.ToString(), portrait.milleniumStats.attackLabel.text);
		Assert.Equal(champion.hp.ToString(), portrait.milleniumStats.hpLabel.text);

		// Its tap shows the champion's details.
		slot.OnClickHero();
		Assert.True(RunUntil(() => preBattle.championSlider.currentState == AnimatedSlideWithOffset.CurrentState.End, 120));
		Assert.Equal(champion.championDM.name, preBattle.championHelp.nameLabel.text);
		Assert.Equal(champion.skillDM.name, preBattle.championHelp.skillNameLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheSelectorsEmptySlotListsTheSidesChampionsAndTheOneChosenJoinsTheDeck()
	{
		StartGame();
		WinTheFirstMission();
		ChampionJobsTests.HoldTheChampion();
		RestartPastThePromotion();
		UserProfile profile = UserProfileManager.instance.userProfile;
		// With an empty deck, the mission can't start.
		PreBattlePopupController preBattle = HomeJobsTests.SelectTheFirstMission();
		Press(preBattle, p => Assert.False(p.startButton.isEnabled));
		preBattle.OnEditDeckButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionSelectorScene), 600));
		ChampionSelectorController selector = Find<ChampionSelectorController>();

		// One slot the player may fill, two locked; a slot for each tower class.
		CharacterSelectionSlot[] slots = selector.championSlots;
		Assert.True(RunUntil(() => slots[0].addChampionViewGameObject.activeSelf, 60));
		Assert.True(slots[1].lockedView.gameObject.activeSelf && slots[2].lockedView.gameObject.activeSelf);
		Assert.All(selector.towerSlots, t => Assert.Equal(ClientDataModel.current.baseTowers[t.towerClass].towerClassName, t.typeNameLabel.text));

		// The empty slot lists the light side's champions, a row of them; the player picks the
		// champion and confirms.
		slots[0].OnClickHero();
		ChampionSelectorPopupController popup = Find<ChampionSelectorPopupController>();
		ChampionListItemController cell = null;
		Assert.True(RunUntil(() => (cell = popup.GetComponentsInChildren<ChampionListItemController>().FirstOrDefault(c => c.container.activeSelf)) != null, 120));
		Assert.Single(popup.GetComponentsInChildren<ChampionListItemController>(), c => c.container.activeSelf);
		cell.OnChampClicked();
		Assert.True(cell.selectedContainer.activeSelf);
		Press(popup, p => p.OnConfirm());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 120));

		// The champion is on the deck and in its slot; back, the mission can start.
		Assert.Equal(new[] { "CI_" + ChampionJobsTests.ChampionId }, profile.currentDeck(ForceSide.LIGHT_SIDE).Keys);
		Assert.True(slots[0].selectedChampionView.gameObject.activeSelf);
		selector.OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
		Press(Find<PreBattlePopupController>(), p => Assert.True(p.startButton.isEnabled));
		Assert.Empty(Engine.Exceptions);
	}
}
