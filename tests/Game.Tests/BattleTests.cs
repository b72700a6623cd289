using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A battle as the program plays it, in the started game on the shipped data: the host's battle
/// scene, the map it makes from the mission's data and its models.
/// </summary>
public class BattleTests : StartedGame
{
	[Fact]
	public void AMissionStartedFromTheHomeWithATowerBuiltBesideItsPathIsPlayedToItsResults()
	{
		StartGame();
		UserProfile profile = UserProfileManager.instance.userProfile;
		string energy = KnownCurrency.playingEnergy.ToString();
		int energyBefore = GameServer.profile.currencies[energy];
		int itemsBefore = profile.currencies.TryGetValue("XP_SMALL");
		Press(HomeJobsTests.SelectTheFirstMission(), p => p.OnStartMissionButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.MiniGameScene), 600));
		CallTheFirstWave();
		int coins = Wallet.instance.coins;

		// A tower on the spot beside the path, built as the player builds it: it stands there with
		// its model, and kills for its coins.
		BuildableSpot spot = MissionController.instance.map.GetBuildableSpot("towerPoint0");
		Choose<BuildableSpotButtonTowerBuild>(spot, "T_RANGE1");
		Assert.Equal(coins - 50, Wallet.instance.coins);
		Assert.True(RunUntil(() => spot.isOccupied, 60));
		TowerEntity tower = Assert.IsAssignableFrom<TowerEntity>(spot.occupant);
		Assert.True(RunUntil(() => tower.assetController != null, 60));
		EnemyEntity first = EntityFactory.instance.entities.OfType<EnemyEntity>().First();
		Assert.True(RunUntil(() => Wallet.instance.coins == coins - 50 + first.enemyDM.coinDrop, 60 * 30));
		Assert.True(first.deadFlag);
		Assert.Equal(0, ((EscapeRuleBook)MiniGameManager.instance.ruleBook).escapedEnemies);

		// Both waves gone, the mission is won: the results popup, its stars by the lives left, and
		// the server's answer keeps them.
		MiniGameEndingPopUpController.Model ending = null;
		Assert.True(RunUntil(() => (ending = PopupManager.CurrentPopupDM as MiniGameEndingPopUpController.Model) != null, 60 * 60));
		Assert.Equal(MissionResult.WIN, ending.missionResult);
		int lives = 10 - ((EscapeRuleBook)MiniGameManager.instance.ruleBook).livesTaken;
		Assert.Equal(1 + (lives > 5 ? 1 : 0) + (lives > 9 ? 1 : 0), ending.stars);
		MiniGameEndingPopUpController results = Find<MiniGameEndingPopUpController>();
		Assert.True(RunUntil(() => MiniGameManager.instance.isMissionEndRequestCompleted, 600));
		Assert.Equal((StarsAmount)(ending.stars - 1), UserProfileManager.instance.userProfile.missions["C01W01M01"].starsAmount);
		// The server gave the difficulty's reward set and took the mission's energy.
		MissionInfoObjectDM info = ClientDataModel.current.missionsInfoDM["C01W01M01"].info[0];
		Assert.Equal(itemsBefore + ClientDataModel.current.missionRewardSetsDM[info.rewardSetId].rewardItems[0].rewardAmount, UserProfileManager.instance.userProfile.currencies["XP_SMALL"]);
		Assert.Equal(energyBefore - info.energyCost, GameServer.profile.currencies[energy]);

		// The win opened the next world. Its skip, then its continue: back to the worlds' list.
		Assert.Equal("C01W02", UserProfileManager.instance.GetNewPlanetUnlockedId());
		results.OnLeftButton();
		results.OnRightButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EnemiesEscapingAtThePathsEndTakeTheLivesAndTheMissionIsLost()
	{
		StartGame();
		// The first world's dark-side mission: three lives against its waves' seven enemies.
		StartBattle("C01W01M02");
		CallTheFirstWave();
		EscapeRuleBook ruleBook = (EscapeRuleBook)MiniGameManager.instance.ruleBook;
		EnemyEntity first = EntityFactory.instance.entities.OfType<EnemyEntity>().First();

		// The first escapes at the path's end, taking one life.
		Assert.True(RunUntil(() => ruleBook.escapedEnemies == 1, 60 * 30));
		Assert.InRange(first.position2D.x, 1000f, 1024f);
		Assert.Equal(2, ruleBook.currentLives);

		// The last life gone: a revive is offered; declined, the mission is lost.
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM is RevivePopupController.Model, 60 * 60));
		Press(Find<RevivePopupController>(), p => p.OnLeftButton());
		MiniGameEndingPopUpController.Model ending = null;
		Assert.True(RunUntil(() => (ending = PopupManager.CurrentPopupDM as MiniGameEndingPopUpController.Model) != null, 120));
		Assert.Equal(MissionResult.LOSE, ending.missionResult);
		Assert.Equal(0, ending.stars);
		Assert.Equal(0, ruleBook.currentLives);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Starts a mission as the pre-battle popup does, and waits for its battle to show.
	/// </summary>
	internal static void StartBattle(string missionId)
	{
		MissionUtils.StartMission(ClientDataModel.current.missionsDM[missionId], 1);
		Assert.True(RunUntil(() => Shown(SceneRegistry.MiniGameScene), 600));
	}

	/// <summary>
	/// Waits for the first wave's marker and calls the wave as the player's taps on it do (the first
	/// opens its preview, the second calls it), then waits for the first enemy.
	/// </summary>
	internal static void CallTheFirstWave()
	{
		WaveMarkerDisplay marker = null;
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<WaveMarkerUI>() is WaveMarkerUI ui && ui.waveMarkers != null
			&& (marker = ui.waveMarkers.FirstOrDefault()) != null, 600));
		marker.SendMessage("OnClick");
		Assert.True(marker.isShowingPreview);
		marker.SendMessage("OnClick");
		Assert.True(RunUntil(() => EntityFactory.instance.enemiesCounter > 0, 120));
	}

	/// <summary>
	/// Taps the spot, then its menu's button of this kind for this tower, then the confirmation.
	/// </summary>
	internal static void Choose<T>(BuildableSpot spot, string towerId) where T : BuildableSpotButton
	{
		spot.OnTap();
		Engine.RunFrames(1);
		spot.display.GetComponentsInChildren<T>().Single(b => b.towerDM.id == towerId).OnTap();
		spot.display.GetComponentInChildren<BuildableSpotButtonConfirm>().OnTap();
	}
}
