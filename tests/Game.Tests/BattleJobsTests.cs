using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's jobs, in the started game on the shipped data, in the first world's light-side
/// mission: pause and retreat, waves called early, towers upgraded and sold, new enemies, a burn,
/// the champion, the map's interactive element and a challenge's rules.
/// </summary>
public class BattleJobsTests : StartedGame
{
	/// <summary>
	/// Starts the mission as the pre-battle popup does, and calls its first wave.
	/// </summary>
	static void StartTheMission()
	{
		BattleTests.StartBattle("C01W01M01");
		BattleTests.CallTheFirstWave();
	}

	[Fact]
	public void PauseStopsTheClockRetreatEndsTheMissionAndFastForwardCyclesTheSpeed()
	{
		StartGame();
		StartTheMission();
		UIManager ui = UIManager.instance;

		// Fast forward: the speeds the scene lists, then back to the first.
		ui.FastForwardButton();
		Assert.Equal(2f, MiniGameRealTime.instance.timeScale);
		Assert.True(ui.ffwdClicked);
		EnemyEntity enemy = EntityFactory.instance.entities.OfType<EnemyEntity>().First();
		float x = enemy.position2D.x;
		Engine.RunFrames(30);
		// Twice its 60 units a second for half a second.
		Assert.Equal(x + 60, enemy.position2D.x, 0);
		ui.FastForwardButton();
		Assert.Equal(1f, MiniGameRealTime.instance.timeScale);

		// Pause: the clock stops and the pause popup opens; continue resumes.
		ui.OnPauseButton();
		Assert.True(MiniGameRealTime.instance.isInPause);
		Assert.Equal(SceneRegistry.PausePopUpScene, PopupManager.CurrentPopupDM.scene);
		x = enemy.position2D.x;
		Engine.RunFrames(30);
		Assert.Equal(x, enemy.position2D.x);
		// A second press while paused opens nothing more.
		ui.OnPauseButton();
		Assert.Equal(1, PopupManager.PopupCount);
		Press(Find<PopupController>(), p => p.OnLeftButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 60));
		Assert.False(MiniGameRealTime.instance.isInPause);
		x = enemy.position2D.x;
		Engine.RunFrames(30);
		Assert.Equal(x + 30, enemy.position2D.x, 0);

		// Retreat, confirmed: the mission ends.
		ui.OnPauseButton();
		Press(Find<PopupController>(), p => p.OnRightButton());
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null && PopupManager.CurrentPopupDM.scene == SceneRegistry.GenericPopUpScene, 60));
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<PopupController>().Length == 1, 60));
		Press(Find<PopupController>(), p => p.OnRightButton());
		Assert.True(RunUntil(() => !MiniGameRealTime.instance.isInPause, 60));
		// The mission is over, as a retreat: no result popup follows (the end goes to the server).
		Assert.True(MissionController.instance.missionFinished);
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CallingTheNextWaveEarlyPaysCoinsForTheTimeLeftOnItsMarker()
	{
		StartGame();
		StartTheMission();
		int coins = Wallet.instance.coins;
		float grace = ClientDataModel.current.generalConfigDM.additionalWaveSpeedUpTime;
		float preview = ClientDataModel.current.missionsControlVarsDM.wavePreviewDuration;
		int maxCoins = ClientDataModel.current.missionsControlVarsDM.maxCoinsPerEarlyWave;

		// The second wave's marker shows before the wave is due, its bar full for a grace time, then
		// emptying over the preview time.
		WaveMarkerDisplay marker = null;
		Assert.True(RunUntil(() => (marker = WaveMarkerUI.instance.waveMarkers.FirstOrDefault(m => m != null && !m.subwave.wave.hasSpawned)) != null, 60 * 12));
		// Half its preview gone: a tap opens the preview, the second calls it for half the coins.
		Engine.RunFrames((int)(60 * (grace + preview / 2)));
		marker.SendMessage("OnClick");
		Assert.True(marker.isShowingPreview);
		Assert.InRange(marker.barSprite.fillAmount, 0.45f, 0.55f);
		int expected = Mathf.RoundToInt(marker.barSprite.fillAmount * maxCoins);
		marker.SendMessage("OnClick");
		Assert.Equal(coins + expected, Wallet.instance.coins);
		Assert.Equal(expected, MiniGameManager.instance.coinsAddedCallEarlyWave);
		Assert.True(RunUntil(() => marker.subwave.wave.hasSpawned, 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ATowerIsUpgradedAndSoldThroughTheSpotsMenuAndTheWalletPaysAndGetsBack()
	{
		StartGame();
		StartTheMission();
		BuildableSpot spot = MissionController.instance.map.GetBuildableSpot("towerPoint0");
		TowerDM basic = ClientDataModel.current.towersDM["T_RANGE1"];
		TowerDM upgrade = ClientDataModel.current.towersDM["T_RANGE2"];
		int coins = Wallet.instance.coins;

		BattleTests.Choose<BuildableSpotButtonTowerBuild>(spot, basic.id);
		Assert.Equal(coins - basic.buildCost, Wallet.instance.coins);
		Assert.True(RunUntil(() => spot.isOccupied, 60));
		TowerEntity tower = Assert.IsAssignableFrom<TowerEntity>(spot.occupant);

		// The upgrade the mission unlocks, on the built tower: it costs its price.
		coins = Wallet.instance.coins;
		BattleTests.Choose<BuildableSpotButtonUpgrade>(spot, upgrade.id);
		Assert.Equal(coins - upgrade.buildCost, Wallet.instance.coins);
		Assert.True(RunUntil(() => !tower.isUpgrading, 300));
		Assert.Equal(upgrade.id, tower.towerDM.id);
		Assert.Equal(upgrade.damage, tower.GetAttackDamage(), 1);

		// Sold: the upgraded tower's price comes back and the spot is free again.
		coins = Wallet.instance.coins;
		BattleTests.Choose<BuildableSpotButtonSell>(spot, upgrade.id);
		Assert.Equal(coins + upgrade.sellPrice, Wallet.instance.coins);
		Assert.True(RunUntil(() => !spot.isOccupied, 120));
		Assert.Equal(upgrade.sellPrice, MiniGameManager.instance.coinsAddedTowerSell);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnEnemyFirstSeenAndNotInTheCollectionIsShownOnceAndItsTapOpensItsCard()
	{
		StartGame();
		StartTheMission();
		Assert.True(RunUntil(() => EntityFactory.instance.enemiesCounter == 3, 180));
		Engine.RunFrames(1);

		// Three of the same enemy: one new-enemy button.
		NewEnemyUIItem item = Assert.Single(UIManager.instance.newEnemyUIManager.GetComponentsInChildren<NewEnemyUIItem>());
		Assert.Equal("E_TROOPER", item.enemyDM.id);
		Assert.True(item.button.enabled);

		// Its tap pauses the battle and opens the enemy's card; closing it goes on.
		item.OnButtonClick();
		Assert.True(MiniGameRealTime.instance.isInPause);
		EnemyCollectionPopUpController.Model card = Assert.IsType<EnemyCollectionPopUpController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal("E_TROOPER", card.enemyDM.id);
		Press(Find<EnemyCollectionPopUpController>(), p => p.OnLeftButton());
		Assert.True(RunUntil(() => !MiniGameRealTime.instance.isInPause, 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ABurnHurtsAnEnemyUntilItExpires()
	{
		StartGame();
		StartTheMission();
		Assert.True(RunUntil(() => EntityFactory.instance.enemiesCounter == 2, 120));
		EnemyEntity[] enemies = EntityFactory.instance.entities.OfType<EnemyEntity>().ToArray();
		EnemyEntity enemy = enemies[0];
		float hp = enemy.currentHp;

		// Burnt by the other for 30 over three seconds: 10 in the first.
		Status burn = StatusFactory.instance.AddStatus(enemy, "STATUS_BURN", enemies[1]);
		Assert.IsType<DotEffectStatusComponent>(burn.GetComponent<EffectStatusComponent>());
		Engine.RunFrames(60);
		Assert.InRange(enemy.currentHp, hp - 10.5f, hp - 9.5f);

		// Burning until the burn's end, and no more after.
		Assert.True(RunUntil(() => enemy.statusList.Count == 0, 180));
		Assert.InRange(enemy.currentHp, hp - 30.5f, hp - 29.5f);
		Engine.RunFrames(60);
		Assert.InRange(enemy.currentHp, hp - 30.5f, hp - 29.5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDecksChampionStandsOnTheHeroSpotWalksWhereSentAndFiresItsSkill()
	{
		StartGame();
		// The server's answer brings a hired champion, in the light side's deck.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile
		{
			champions = new Dictionary<string, ChampionInstance>
			{
				{ "CI_1", new ChampionInstance { id = "CI_1", championId = "HL0001", rarityId = "HL0001_R1", currentMaxLevel = 5, unlockedPerks = new Dictionary<string, PerkList>() } }
			},
			decks = new HeroDecks { lightSide = new[] { "CI_1" }, darkSide = new string[0] }
		});
		StartTheMission();

		// Placed on the map's first hero spot.
		HeroEntity hero = null;
		Assert.True(RunUntil(() => (hero = EntityFactory.instance.entities.OfType<HeroEntity>().FirstOrDefault()) != null, 120));
		Assert.Equal("CI_1", hero.championInstance.id);
		Assert.Equal((Vector2)MissionController.instance.map.heroInitialSpots[0].transform.position, hero.position2D);

		// Selected by a tap, sent across the map: it walks there.
		Vector2 target = hero.position2D + new Vector2(500, 0);
		hero.OnTap();
		hero.GoToPosition(target);
		Assert.True(RunUntil(() => Vector2.Distance(hero.position2D, target) < 1, 60 * 15));

		// Its icon, its skill's bar filled: a tap fires it, and every enemy burns.
		HeroIconSelector icon = UIManager.instance.heroIconSelectorUIManager.GetComponentInChildren<HeroIconSelector>();
		Assert.Same(hero, icon.heroEntity);
		Assert.True(RunUntil(() => icon.isSkillBarFull, 60 * 10));
		Assert.NotEmpty(EntityFactory.instance.entities.OfType<EnemyEntity>());
		icon.SendMessage("OnClick");
		Assert.True(RunUntil(() => EntityFactory.instance.entities.OfType<EnemyEntity>().All(e => e.statusList.Any(s => s.datamodel.id == "STATUS_BURN")), 60));
		Assert.False(icon.isSkillBarFull);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnInteractiveElementTappedItsTimesFiresItsSkillOnTheEnemies()
	{
		StartGame();
		StartTheMission();
		Assert.True(RunUntil(() => EntityFactory.instance.enemiesCounter == 2, 120));
		// The mission's element, loaded with its map.
		IEActivator activator = null;
		Assert.True(RunUntil(() => (activator = UnityEngine.Object.FindObjectOfType<IEActivator>()) != null && activator.interactiveElementData != null, 60));
		Assert.Equal("C01W01M01_IE1", activator.interactiveElementData.id);

		// The first tap warms it up halfway; the second sets it off: every enemy is stunned.
		activator.OnTap();
		Assert.Equal(IEActivator.InteractiveElementState.WarmingUp, activator.state);
		Assert.Equal(50, activator.ActivationPercent);
		Assert.DoesNotContain(EntityFactory.instance.entities.OfType<EnemyEntity>(), e => e.isFrozen);
		activator.OnTap();
		Assert.Equal(IEActivator.InteractiveElementState.Active, activator.state);
		Assert.True(RunUntil(() => EntityFactory.instance.entities.OfType<EnemyEntity>().All(e => e.isFrozen), 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AChallengesRulesStartTheWalletWithItsScrapsAndLockItsTowerSpots()
	{
		StartGame();
		ChallengeDM challenge = new ChallengeDM
		{
			id = "CH_1",
			challengeTypesDM = new List<ChallengeTypeDM>
			{
				new InitialScrapsChallengeTypeDM { id = "CT_SCRAPS", initialScraps = 250 },
				new LockedTowerSpotsChallengeTypeDM { id = "CT_LOCKED", towerSpotIds = new[] { "towerPoint0" } }
			}
		};
		// As an event's board starts its battle: the mission with the challenge.
		SceneTransitionManager.PushToScene(SceneRegistry.MiniGameScene, new MiniGameSceneController.Model
		{
			missionId = "C01W01M01",
			difficulty = 1,
			towerLevel = 1,
			missionUid = "challenge",
			challengeDm = challenge
		});
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<WaveMarkerUI>() is WaveMarkerUI ui && ui.waveMarkers != null && ui.waveMarkers.Count > 0, 600));

		Assert.True(MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.CHALLENGE));
		// The challenge's scraps instead of the mission's.
		Assert.Equal(250, Wallet.instance.coins);
		// Its locked spot takes no tap; the others do.
		Assert.False(MissionController.instance.map.GetBuildableSpot("towerPoint0").GetComponent<SphereCollider>().enabled);
		Assert.True(MissionController.instance.map.GetBuildableSpot("towerPoint1").GetComponent<SphereCollider>().enabled);
		Assert.Empty(Engine.Exceptions);
	}
}
