using System;
using System.Linq;
using LeaderBoards;
using UnityEngine;
using Xunit;

/// <summary>
/// The home's jobs as the player does them, in the started game: the worlds' list, a world's
/// missions and leaderboards, the pre-battle popup and the start of the mission.
/// </summary>
public class HomeJobsTests : StartedGame
{
	/// <summary>
	/// The first world's row in the home's list (below the live event's).
	/// </summary>
	static PlanetSelectionListItemController FirstWorldsRow()
	{
		PlanetSelectionListItemController row = null;
		string name = ClientDataModel.current.worldsDM["C01W01"].name;
		Assert.True(RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>().FirstOrDefault(r => r.nameLabel.text == name)) != null, 60));
		return row;
	}

	/// <summary>
	/// From home, lands on the first world as its row's tap does.
	/// </summary>
	internal static StageSelectionController.Model LandOnTheFirstWorld()
	{
		FirstWorldsRow().OnClickAction();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StageSelectionScene), 600));
		return Assert.IsType<StageSelectionController.Model>(SceneTransitionManager.CurrentSceneDM);
	}

	/// <summary>
	/// On the first world, taps its first light-side mission and waits for the pre-battle popup.
	/// </summary>
	internal static PreBattlePopupController SelectTheFirstMission()
	{
		LandOnTheFirstWorld();
		StageSelectionListItemController row = Find<StageSelectionListItemController>();
		row.lightSlot.OnClickAction();
		return Find<PreBattlePopupController>();
	}

	[Fact]
	public void TheHomeListsTheWorldsAndAnOpenWorldsRowLandsOnItsMissionsWhereAnOpenOneOpensItsPreBattleALockedOneWhatItWaitsForAndAWonOneItsLeaderboard()
	{
		StartGame();

		// The tutorial's world is not listed: the live event's row, then the first world's, open, with
		// its stars, then the second world's, locked until the first is won.
		PlanetSelectionListItemController[] rows = UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>();
		Assert.Equal(3, rows.Length);
		PlanetSelectionListItemController planet = FirstWorldsRow();
		WorldDM world = ClientDataModel.current.worldsDM["C01W01"];
		Assert.True(planet.unlockedContainer.activeSelf);
		Assert.Equal(string.Format("[ffd800]0[-] / {0}", MissionUtils.TotalStarsInWorld(world)), planet.progressLabel.text);
		PlanetSelectionListItemController second = rows.Single(r => r.nameLabel.text == ClientDataModel.current.worldsDM["C01W02"].name);
		Assert.True(second.lockedContainer.activeSelf);
		Assert.False(second.comingSoonContainer.activeSelf);

		StageSelectionController.Model model = LandOnTheFirstWorld();
		Assert.Same(world, model.worldDM);
		Assert.Null(model.preBattleModel);
		StageSelectionListItemController row = Find<StageSelectionListItemController>();

		// The dark side's mission waits for the light side's.
		row.darkSlot.OnClickAction();
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null, 60));
		Assert.Equal(SceneRegistry.PreBattleLockMissionPopUp, PopupManager.CurrentPopupDM.scene);
		PopupManager.ClearAllPopUps();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 120));

		row.lightSlot.OnClickAction();
		Find<PreBattlePopupController>();
		PreBattlePopupController.Model preBattle = Assert.IsType<PreBattlePopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal("C01W01M01", preBattle.missionDM.id);
		Assert.Equal("C01W01", preBattle.worldDM.id);
		Assert.NotNull(preBattle.startMissionCb);
		PopupManager.ClearAllPopUps();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 120));

		// The mission won with every life, as a battle's end reports it; back home, the landing fetches
		// the world's leaderboards, with the player's own score.
		bool won = false;
		SessionManager.instance.EndMission("C01W01M01", MissionResult.WIN, null, null, null, 3, null, null, null, null, null, 0, null, 0f, response => won = true);
		Assert.True(RunUntil(() => won, 600));
		SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
		LandOnTheFirstWorld();
		string userId = UserProfileManager.instance.userProfile.basicUserData._id.ToString();
		MissionLeaderboard top = null;
		Assert.True(RunUntil(() => (top = FriendsMissions.GetMissionLeaderBoard("C01W01", "C01W01M01", LeaderboardType.TopUsers)) != null
			&& top.scores[0].userId == userId, 600));
		UserScoreSmall score = Assert.Single(top.scores);
		Assert.Equal(3, score.score);
		Assert.NotNull(UserAvatarsManager.GetUserAvatar(userId));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheHudsCurrenciesAndEnergyOpenTheirPurchasePopupsAndTheBannersAreListed()
	{
		StartGame();
		UserProfile profile = UserProfileManager.instance.userProfile;

		// The banners' list holds the data model's banners; the energy shows the player's and its cap.
		PromoBannerListController banners = Find<PromoBannerListController>();
		Assert.True(RunUntil(() => banners.table.GetListItemInstances().Count == ClientDataModel.current.promoBannersDM.Count, 60));
		EnergyIndicatorController energy = Find<EnergyIndicatorController>();
		Assert.Equal(profile.currentMissionEnergy.ToString(), energy.energyLabel.text);
		Assert.Equal(profile.maxMissionEnergy.ToString(), energy.maxEnergyLabel.text);

		// Each widget's tap opens the purchase popup of its currency.
		Action[] taps = { Find<HardCurrencyAmountController>().OnItemClicked, Find<SoftCurrencyAmountController>().OnSoftCurrencyClicked, energy.OnButtonClick };
		OfferCategory[] categories = { OfferCategory.HARD_CURRENCY, OfferCategory.SOFT_CURRENCY, OfferCategory.ENERGY };
		for (int i = 0; i < taps.Length; i++)
		{
			taps[i]();
			CurrencyPurchasePopupController popup = Find<CurrencyPurchasePopupController>();
			Assert.Equal(categories[i], Assert.IsType<CurrencyPurchasePopupController.Model>(PopupManager.CurrentPopupDM).offerCategory);
			Press(popup, p => p.OnDismissButton());
			Assert.True(RunUntil(() => PopupManager.PopupCount == 0 && UnityEngine.Object.FindObjectOfType<CurrencyPurchasePopupController>() == null, 120));
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheStartButtonGoesToTheBattleWithTheMissionWhenTheEnergyIsThereElseToTheInventory()
	{
		StartGame();
		UserProfile profile = UserProfileManager.instance.userProfile;

		// Short of the mission's energy: the player is told, and the OK opens the inventory.
		// (held so on the server too, whose answers bring the energy).
		GameServer.profile.currentMissionEnergy = 0;
		profile.currentMissionEnergy = 0;
		PreBattlePopupController preBattle = SelectTheFirstMission();
		Press(preBattle, p => p.OnStartMissionButton());
		PopupController noEnergy = GenericPopup();
		Assert.Equal(AppLocalization.instance.Get("PreBattle_NoEnergy_Title"), PopupManager.CurrentPopupDM.title);
		Press(noEnergy, p => p.OnRightButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.InventoryScene), 600));

		// With the energy: the battle's scene, for the mission at its difficulty.
		GameServer.profile.currentMissionEnergy = profile.maxMissionEnergy;
		profile.currentMissionEnergy = profile.maxMissionEnergy;
		SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
		preBattle = SelectTheFirstMission();
		Press(preBattle, p => p.OnStartMissionButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.MiniGameScene), 600));
		MiniGameSceneController.Model battle = Assert.IsType<MiniGameSceneController.Model>(SceneTransitionManager.CurrentSceneDM);
		Assert.Equal("C01W01M01", battle.missionId);
		Assert.Equal(1, battle.difficulty);
		Assert.Empty(Engine.Exceptions);
	}
}
