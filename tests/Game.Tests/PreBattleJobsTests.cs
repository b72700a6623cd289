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
	/// On the server, the player has won the tutorial's world and the first world's first mission.
	/// </summary>
	static void WinTheFirstMission()
	{
		foreach (string id in new[] { "TUTORIA01", "C01W01M01" })
		{
			MissionProgress won = new MissionProgress();
			won.id = id;
			won.difficulty = 1;
			won.forceSide = ForceSide.LIGHT_SIDE;
			GameServer.profile.missions[won.id] = won;
		}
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
		PopupController notEnough = HomeJobsTests.GenericPopup();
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
}
