using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The home's jobs as the player does them, in the started game: the worlds' list, a world's
/// missions, the pre-battle popup and the start of the mission.
/// </summary>
public class HomeJobsTests : StartedGame
{
	/// <summary>
	/// The game started for a player who, on the server, has won the tutorial's world: the first
	/// world is open.
	/// </summary>
	void StartGameWithTheTutorialsWorldWon()
	{
		StartGame();
		MissionProgress won = new MissionProgress();
		won.id = "TUTORIA01";
		won.difficulty = 1;
		won.forceSide = ForceSide.LIGHT_SIDE;
		GameServer.profile.missions[won.id] = won;
		RestartGame();
	}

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

	internal static PopupController GenericPopup()
	{
		PopupController popup = null;
		Assert.True(RunUntil(() => (popup = UnityEngine.Object.FindObjectsOfType<PopupController>().FirstOrDefault(p => p.GetType() == typeof(PopupController))) != null, 120));
		return popup;
	}

	[Fact]
	public void TheHomeListsTheWorldsAndAnOpenWorldsRowLandsOnItsMissions()
	{
		StartGameWithTheTutorialsWorldWon();

		// The tutorial's world is not listed: the live event's row, then the first world's, open, with
		// its stars.
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>().Length);
		PlanetSelectionListItemController planet = FirstWorldsRow();
		WorldDM world = ClientDataModel.current.worldsDM["C01W01"];
		Assert.True(planet.unlockedContainer.activeSelf);
		Assert.Equal(string.Format("[ffd800]0[-] / {0}", MissionUtils.TotalStarsInWorld(world)), planet.progressLabel.text);

		StageSelectionController.Model model = LandOnTheFirstWorld();
		Assert.Same(world, model.worldDM);
		Assert.Null(model.preBattleModel);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnOpenMissionOpensItsPreBattleAndALockedOneWhatItWaitsFor()
	{
		StartGameWithTheTutorialsWorldWon();
		LandOnTheFirstWorld();
		StageSelectionListItemController row = Find<StageSelectionListItemController>();

		// The dark side's mission waits for the light side's.
		row.darkSlot.OnClickAction();
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null, 60));
		Assert.Equal(SceneRegistry.PreBattleLockMissionPopUp, PopupManager.CurrentPopupDM.scene);
		PopupManager.ClearAllPopUps();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 120));

		row.lightSlot.OnClickAction();
		PreBattlePopupController preBattle = Find<PreBattlePopupController>();
		PreBattlePopupController.Model model = Assert.IsType<PreBattlePopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal("C01W01M01", model.missionDM.id);
		Assert.Equal("C01W01", model.worldDM.id);
		Assert.NotNull(model.startMissionCb);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheStartButtonGoesToTheBattleWithTheMissionWhenTheEnergyIsThereElseToTheInventory()
	{
		StartGameWithTheTutorialsWorldWon();
		// The inventory's screen is job 52's (its lists' rows beyond this job): its scene stays empty
		// here, the push is what this job hands on.
		Engine.RegisterScene(SceneRegistry.InventoryScene.ToString(), root => { });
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
