using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's jobs, played on BattleTests' small battle: towers upgraded and sold, the champion,
/// waves called early, statuses, pause and retreat, the mission's end and its rewards, new enemies,
/// challenge rules and the map's interactive elements.
/// </summary>
public class BattleJobsTests
{
	public BattleJobsTests()
	{
		BattleTests.SetUp();
		// The popups' scenes as the program builds them; the battle's as BattleTests does.
		GameHost.RegisterScenes();
		Engine.RegisterScene(SceneRegistry.MiniGameScene.ToString(), BattleTests.BuildMiniGameScene);
		// The result popup's animated parts are art the host doesn't build: its model only, as in BattleTests.
		Engine.RegisterScene(SceneRegistry.MiniGameEndingPopUpScene.ToString(), root => { });
	}

	[Fact]
	public void PauseStopsTheClockRetreatEndsTheMissionAndFastForwardCyclesTheSpeed()
	{
		BattleTests.StartBattleAndCallTheWave(defensePoints: 5);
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
		PopupDataModel pause = PopupManager.CurrentPopupDM;
		Assert.Equal(SceneRegistry.PausePopUpScene, pause.scene);
		x = enemy.position2D.x;
		Engine.RunFrames(30);
		Assert.Equal(x, enemy.position2D.x);
		// A second press while paused opens nothing more.
		ui.OnPauseButton();
		Assert.Equal(1, PopupManager.PopupCount);
		StartedGame.Press(StartedGame.Find<PopupController>(), p => p.OnLeftButton());
		Assert.True(Engine.RunUntil(() => PopupManager.PopupCount == 0, 60));
		Assert.False(MiniGameRealTime.instance.isInPause);
		Engine.RunFrames(30);
		Assert.Equal(x + 30, enemy.position2D.x, 0);

		// Retreat, confirmed: the mission ends.
		ui.OnPauseButton();
		StartedGame.Press(StartedGame.Find<PopupController>(), p => p.OnRightButton());
		Assert.True(Engine.RunUntil(() => PopupManager.CurrentPopupDM != null && PopupManager.CurrentPopupDM.scene == SceneRegistry.GenericPopUpScene, 60));
		Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<PopupController>().Length == 1, 60));
		StartedGame.Press(StartedGame.Find<PopupController>(), p => p.OnRightButton());
		Assert.True(Engine.RunUntil(() => !MiniGameRealTime.instance.isInPause, 60));
		// The mission is over, as a retreat: no result popup follows (the end goes to the server).
		Assert.True(MissionController.instance.missionFinished);
		Engine.RunFrames(60);
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CallingTheNextWaveEarlyPaysCoinsForTheTimeLeftOnItsMarker()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		dataModel.missionsControlVarsDM.maxCoinsPerEarlyWave = 50;
		dataModel.missionsControlVarsDM.wavePreviewDuration = 10;
		dataModel.missionsDM[BattleTests.MissionId].waveIds = new[] { "WV_1", "WV_2" };
		dataModel.wavesDM["WV_2"] = new WaveDM { id = "WV_2", delay = 20, subwaveIds = new[] { "SW_2" } };
		dataModel.subWavesDM["SW_2"] = new SubwaveDM { id = "SW_2", pathName = BattleTests.PathId, enemyGroupId = "EG_1", spawnDelay = 1f };
		BattleTests.StartBattleAndCallTheWave(defensePoints: 5);
		int coins = Wallet.instance.coins;

		// The second wave's marker shows its preview time before the wave is due, its bar full.
		WaveMarkerDisplay marker = null;
		Assert.True(Engine.RunUntil(() => (marker = WaveMarkerUI.instance.waveMarkers.FirstOrDefault(m => m != null && m.subwave.wave.waveDM.id == "WV_2")) != null, 60 * 12));
		Assert.False(marker.subwave.wave.hasSpawned);
		// Half its time gone: a tap opens the preview, the second calls it for half the coins.
		Engine.RunFrames(60 * 5);
		marker.SendMessage("OnClick");
		Assert.True(marker.isShowingPreview);
		Assert.InRange(marker.barSprite.fillAmount, 0.45f, 0.55f);
		int expected = Mathf.RoundToInt(marker.barSprite.fillAmount * 50);
		marker.SendMessage("OnClick");
		Assert.Equal(coins + expected, Wallet.instance.coins);
		Assert.Equal(expected, MiniGameManager.instance.coinsAddedCallEarlyWave);
		Assert.True(Engine.RunUntil(() => EntityFactory.instance.enemiesCounter > 2, 120));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ATowerIsUpgradedAndSoldThroughTheSpotsMenuAndTheWalletPaysAndGetsBack()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		TowerDM basic = dataModel.towersDM[BattleTests.TowerId];
		dataModel.towersDM["T_2"] = new TowerDM
		{
			id = "T_2",
			required_TowerId = BattleTests.TowerId,
			towerType = basic.towerType,
			towerClass = basic.towerClass,
			attackType = basic.attackType,
			useAutoAttack = true,
			damage = 25,
			detectionRange = 200,
			attackSpeed = 2,
			buildCost = 30,
			sellPrice = 45,
			targetsAmount = 1,
			bulletSpeed = 1000,
			accuracy = 1,
			republicAssetName = "Tower_1"
		};
		dataModel.towersUnlockedByMissionDM[BattleTests.MissionId].towerIds = new[] { BattleTests.TowerId, "T_2" };
		BattleTests.StartBattleAndCallTheWave(defensePoints: 5);
		BuildableSpot spot = MissionController.instance.map.buildableSpots.Single();

		// Built as the player builds it: the spot, the tower's button, the confirmation.
		Choose<BuildableSpotButtonTowerBuild>(spot, BattleTests.TowerId);
		Assert.Equal(BattleTests.StartingCoins - BattleTests.BuildCost, Wallet.instance.coins);
		Assert.True(Engine.RunUntil(() => spot.isOccupied, 60));
		TowerEntity tower = Assert.IsAssignableFrom<TowerEntity>(spot.occupant);

		// The upgrade the mission unlocks, on the built tower: it costs its price.
		int coins = Wallet.instance.coins;
		Choose<BuildableSpotButtonUpgrade>(spot, "T_2");
		Assert.Equal(coins - 30, Wallet.instance.coins);
		Assert.True(Engine.RunUntil(() => !tower.isUpgrading, 300));
		Assert.Equal("T_2", tower.towerDM.id);
		Assert.Equal(25, tower.GetAttackDamage(), 1);

		// Sold: the upgraded tower's price comes back and the spot is free again.
		coins = Wallet.instance.coins;
		Choose<BuildableSpotButtonSell>(spot, "T_2");
		Assert.Equal(coins + 45, Wallet.instance.coins);
		Assert.True(Engine.RunUntil(() => !spot.isOccupied, 120));
		Assert.Equal(45, MiniGameManager.instance.coinsAddedTowerSell);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Taps the spot, then the menu's button of this kind for this tower, then the confirmation.
	/// </summary>
	static void Choose<T>(BuildableSpot spot, string towerId) where T : BuildableSpotButton
	{
		spot.OnTap();
		Engine.RunFrames(1);
		T button = spot.display.GetComponentsInChildren<T>().Single(b => b.towerDM.id == towerId);
		button.OnTap();
		spot.display.GetComponentInChildren<BuildableSpotButtonConfirm>().OnTap();
	}

	[Fact]
	public void AnEnemyFirstSeenAndNotInTheCollectionIsShownOnceAndItsTapOpensItsCard()
	{
		UserProfileManager.instance.userProfile.enemiesCollection = new string[0];
		BattleTests.StartBattleAndCallTheWave(defensePoints: 5);
		Assert.True(Engine.RunUntil(() => EntityFactory.instance.enemiesCounter == 2, 120));
		Engine.RunFrames(1);

		// Two of the same enemy: one new-enemy button.
		NewEnemyUIItem item = Assert.Single(UIManager.instance.newEnemyUIManager.GetComponentsInChildren<NewEnemyUIItem>());
		Assert.Equal(BattleTests.EnemyId, item.enemyDM.id);
		Assert.True(item.button.enabled);

		// Its tap pauses the battle and opens the enemy's card; closing it goes on.
		item.OnButtonClick();
		Assert.True(MiniGameRealTime.instance.isInPause);
		EnemyCollectionPopUpController.Model card = Assert.IsType<EnemyCollectionPopUpController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(BattleTests.EnemyId, card.enemyDM.id);
		StartedGame.Press(StartedGame.Find<EnemyCollectionPopUpController>(), p => p.OnLeftButton());
		Assert.True(Engine.RunUntil(() => !MiniGameRealTime.instance.isInPause, 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AStunHoldsAnEnemyAndADamageOverTimeHurtsItUntilTheyExpire()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		dataModel.statusesDM["ST_STUN"] = new StatusDM { id = "ST_STUN", duration = 1, effect = new EffectDM { id = "EF_STUN", effectType = EffectType.STUN_STATUS } };
		dataModel.statusesDM["ST_DOT"] = new StatusDM
		{
			id = "ST_DOT",
			duration = 1,
			effect = new EffectDM { id = "EF_DOT", effectType = EffectType.DOT_STATUS, amountList = new List<AmountDM> { new AmountDM { value = 12, amountType = AmountType.QUANTITY } } }
		};
		BattleTests.StartBattleAndCallTheWave(defensePoints: 5);
		Assert.True(Engine.RunUntil(() => EntityFactory.instance.enemiesCounter == 2, 120));
		EnemyEntity[] enemies = EntityFactory.instance.entities.OfType<EnemyEntity>().ToArray();
		EnemyEntity enemy = enemies[0];

		// Stunned, and burnt by the other for 12 over the second both last.
		Status stun = StatusFactory.instance.AddStatus(enemy, "ST_STUN");
		Status dot = StatusFactory.instance.AddStatus(enemy, "ST_DOT", enemies[1]);
		Assert.IsType<StunEffectStatusComponent>(stun.GetComponent<EffectStatusComponent>());
		Assert.IsType<DotEffectStatusComponent>(dot.GetComponent<EffectStatusComponent>());
		Assert.True(enemy.isFrozen);
		Assert.False(enemy.isAbleToTarget);
		Vector2 held = enemy.position2D;
		Engine.RunFrames(30);
		Assert.Equal(held, enemy.position2D);
		Assert.InRange(enemy.currentHp, 23.5f, 24.5f);

		// Both over after their second: the enemy walks again, 12 hp down.
		Assert.True(Engine.RunUntil(() => enemy.statusList.Count == 0, 60));
		Engine.RunFrames(1);
		Assert.False(enemy.isFrozen);
		Assert.True(enemy.isAbleToTarget);
		Assert.InRange(enemy.currentHp, 17.5f, 18.5f);
		Engine.RunFrames(30);
		Assert.InRange(enemy.position2D.x, held.x + 29.5f, held.x + 31.5f);
		Assert.InRange(enemy.currentHp, 17.5f, 18.5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AWonMissionsEndIsAnsweredByTheServerAndTheProfileKeepsItsStars()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		string serverUrl = AppConfig.serverUrl;
		// The server with the battle's small data model (its file holds an info), of the version the game holds: it stays the game's.
		string serverData = Path.Combine(Path.GetTempPath(), "battle-server-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(serverData);
		dataModel.infoDM = new DataModelInfo();
		File.WriteAllBytes(Path.Combine(serverData, DataModelFile.DataModelFileName), ThriftUtility.SerializeBinary(dataModel));
		File.WriteAllBytes(Path.Combine(serverData, DataModelFile.ConfigFileName), ThriftUtility.SerializeBinary(new ConnectDataModel()));
		LoopbackServer.Start(serverData);
		try
		{
			// Signed in and connected, as the boot and GoOnline leave the game.
			LCD.LCDSDK.Init(null);
			SessionManager.instance.Connect();
			Assert.True(Engine.RunUntil(() =>
			{
				Thread.Sleep(2);
				return SessionManager.instance.connectedState == SessionManager.ConnectedState.Connected;
			}, 3000));
			Assert.Same(dataModel, ClientDataModel.current);
			BattleTests.StartBattleAndCallTheWave(defensePoints: 5);
			Choose<BuildableSpotButtonTowerBuild>(MissionController.instance.map.buildableSpots.Single(), BattleTests.TowerId);

			// Both enemies fall to the tower: won with every life left, the ending popup shows three stars.
			MiniGameEndingPopUpController.Model ending = null;
			Assert.True(Engine.RunUntil(() => (ending = PopupManager.CurrentPopupDM as MiniGameEndingPopUpController.Model) != null, 1200));
			Assert.Equal(MissionResult.WIN, ending.missionResult);
			Assert.Equal(3, ending.stars);

			// The end goes to the server, whose answer brings the profile with the mission's progress.
			Assert.True(Engine.RunUntil(() =>
			{
				Thread.Sleep(2);
				return MiniGameManager.instance.isMissionEndRequestCompleted;
			}, 3000));
			MissionProgress progress = UserProfileManager.instance.userProfile.missions[BattleTests.MissionId];
			Assert.Equal(StarsAmount.THREE, progress.starsAmount);
			Assert.Contains(BattleTests.EnemyId, UserProfileManager.instance.userProfile.enemiesCollection);
			// The server gave the difficulty's reward set and, on this first win, its first clear's (the same set), and took its energy.
			MissionInfoObjectDM info = dataModel.missionsInfoDM[BattleTests.MissionId].info[0];
			Assert.Equal(2 * dataModel.missionRewardSetsDM[info.rewardSetId].rewardItems[0].rewardAmount, UserProfileManager.instance.userProfile.currencies["PARTS"]);
			Assert.Equal(Player.StartingEnergy - info.energyCost, GameServer.profile.currencies[KnownCurrency.playingEnergy.ToString()]);
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			GameServer.Stop();
			AppConfig.serverUrl = serverUrl;
			Directory.Delete(serverData, true);
		}
	}

	[Fact]
	public void TheDecksChampionStandsOnTheHeroSpotWalksWhereSentAndFiresItsSkill()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		// Its skill, charged in a second: every enemy stunned for a second.
		dataModel.effectsDM["EF_STUN"] = new EffectDM { id = "EF_STUN", effectType = EffectType.STUN_STATUS, amountIds = new string[0] };
		dataModel.statusesDM["ST_STUN"] = new StatusDM { id = "ST_STUN", duration = 1, effectId = "EF_STUN" };
		dataModel.effectsDM["EF_SKILL"] = new EffectDM { id = "EF_SKILL", effectType = EffectType.APPLY_STATUS, accuracy = 1, amountIds = new string[0], statusIds = new[] { "ST_STUN" } };
		dataModel.skillTriggersDM["TR_MANUAL"] = new SkillTriggerDM { id = "TR_MANUAL", skillTriggerType = SkillTriggerType.MANUAL };
		dataModel.skillScopesDM["SC_ALL"] = new SkillScopeDM { id = "SC_ALL", skillScopeType = SkillScopeType.GLOBAL, skillScopeTeam = SkillScopeTeam.OPPOSITE_TEAM };
		dataModel.skillsDM["SK_1"] = new SkillDM { id = "SK_1", skillApplyMethod = SkillApplyMethod.AUTO, effectIds = new[] { "EF_SKILL" }, skillTriggerId = "TR_MANUAL", skillScopeId = "SC_ALL" };
		dataModel.championRaritiesDM["C_1_R1"] = new ChampionRarityDM { id = "C_1_R1", rarityLevel = 1, baseMaxLevel = 5, minDamage = 10, minHP = 100, perkIds = new string[0], skillId = "SK_1" };
		dataModel.championsDM["C_1"] = new ChampionDM
		{
			id = "C_1",
			forceSide = ForceSide.LIGHT_SIDE,
			faction = Faction.REPUBLIC,
			championClass = ChampionClass.WARRIOR,
			attackSpeed = 1,
			movementSpeed = 60,
			energyRegenerationRate = 1,
			respawnTime = 10,
			detectionRange = 50,
			entityRadius = 10,
			attackType = AttackType.MELEE,
			accuracy = 1,
			assetName = "Enemy_1",
			championRarityIds = new[] { "C_1_R1" },
			starting_championRarityId = "C_1_R1",
			badge_currencyId = "C_1_BADGE"
		};
		dataModel.PostProcess();
		UserProfile profile = UserProfileManager.instance.userProfile;
		profile.champions["CI_1"] = new ChampionInstance { id = "CI_1", championId = "C_1", rarityId = "C_1_R1", xp = 0 };
		profile.decks.lightSide = new[] { "CI_1" };
		UserProfileManager.instance.UpdateUserProfile(profile);
		BattleTests.StartBattleAndCallTheWave(defensePoints: 5);

		// Placed on the map's hero spot.
		HeroEntity hero = null;
		Assert.True(Engine.RunUntil(() => (hero = EntityFactory.instance.entities.OfType<HeroEntity>().FirstOrDefault()) != null, 120));
		Assert.Equal("CI_1", hero.championInstance.id);
		Assert.Equal(new Vector2(200, 450), hero.position2D);

		// Selected by a tap, sent across the map: it walks there.
		hero.OnTap();
		hero.GoToPosition(new Vector2(800, 450));
		Assert.True(Engine.RunUntil(() => Vector2.Distance(hero.position2D, new Vector2(800, 450)) < 1, 60 * 15));

		// Its icon, its skill charged: a tap fires it, and every enemy is stunned.
		HeroIconSelector icon = UIManager.instance.heroIconSelectorUIManager.GetComponentInChildren<HeroIconSelector>();
		Assert.Same(hero, icon.heroEntity);
		Assert.True(icon.isSkillBarFull);
		Assert.NotEmpty(EntityFactory.instance.entities.OfType<EnemyEntity>());
		icon.SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => EntityFactory.instance.entities.OfType<EnemyEntity>().All(e => e.isFrozen), 60));
		Assert.False(icon.isSkillBarFull);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnInteractiveElementTappedItsTimesFiresItsSkillOnTheEnemies()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		dataModel.effectsDM["EF_STUN"] = new EffectDM { id = "EF_STUN", effectType = EffectType.STUN_STATUS, amountIds = new string[0] };
		dataModel.statusesDM["ST_STUN"] = new StatusDM { id = "ST_STUN", duration = 1, effectId = "EF_STUN" };
		dataModel.effectsDM["EF_SKILL"] = new EffectDM { id = "EF_SKILL", effectType = EffectType.APPLY_STATUS, accuracy = 1, amountIds = new string[0], statusIds = new[] { "ST_STUN" } };
		dataModel.skillTriggersDM["TR_MANUAL"] = new SkillTriggerDM { id = "TR_MANUAL", skillTriggerType = SkillTriggerType.MANUAL };
		// A map element is on no team: its skill reaches every one on the map.
		dataModel.skillScopesDM["SC_ALL"] = new SkillScopeDM { id = "SC_ALL", skillScopeType = SkillScopeType.GLOBAL, skillScopeTeam = SkillScopeTeam.ALL };
		dataModel.skillsDM["SK_IE"] = new SkillDM { id = "SK_IE", skillApplyMethod = SkillApplyMethod.AUTO, effectIds = new[] { "EF_SKILL" }, skillTriggerId = "TR_MANUAL", skillScopeId = "SC_ALL" };
		// Two taps set it off.
		dataModel.interactiveElementsDM["IE_1"] = new InteractiveElementDM { id = "IE_1", assetName = "IE_1", interactiveElementTrigger = InteractiveElementTrigger.TAP, amount = 2, skillId = "SK_IE", timeToReload = 5 };
		dataModel.PostProcess();

		// The map holds the element's loader; the element's art is its activator and animator.
		GameObject map = BattleTests.Map();
		GameObject loader = new GameObject("IE_Loader");
		loader.transform.SetParent(map.transform);
		loader.AddComponent<InteractiveElementLoader>().interactiveElementId = "IE_1";
		loader.GetComponent<InteractiveElementLoader>().proxy = loader.AddComponent<PrefabProxy>();
		Engine.RegisterAsset("Map_1", map);
		GameObject element = new GameObject("IE_1");
		element.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(element);
		element.AddComponent<IEActivator>().animators = new[] { element.AddComponent<Animator>() };
		Engine.RegisterAsset("IE_1", element);

		BattleTests.StartBattleAndCallTheWave(defensePoints: 5);
		Assert.True(Engine.RunUntil(() => EntityFactory.instance.enemiesCounter == 2, 120));
		IEActivator activator = null;
		Assert.True(Engine.RunUntil(() => (activator = UnityEngine.Object.FindObjectOfType<IEActivator>()) != null && activator.interactiveElementData != null, 60));

		// The first tap warms it up halfway; the second sets it off: every enemy is stunned.
		activator.OnTap();
		Assert.Equal(IEActivator.InteractiveElementState.WarmingUp, activator.state);
		Assert.Equal(50, activator.ActivationPercent);
		Assert.DoesNotContain(EntityFactory.instance.entities.OfType<EnemyEntity>(), e => e.isFrozen);
		activator.OnTap();
		Assert.Equal(IEActivator.InteractiveElementState.Active, activator.state);
		Assert.True(Engine.RunUntil(() => EntityFactory.instance.entities.OfType<EnemyEntity>().All(e => e.isFrozen), 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AChallengesRulesStartTheWalletWithItsScrapsAndLockItsTowerSpots()
	{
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
			missionId = BattleTests.MissionId,
			difficulty = 1,
			towerLevel = 1,
			missionUid = "challenge",
			challengeDm = challenge
		});
		Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<WaveMarkerUI>() is WaveMarkerUI ui && ui.waveMarkers != null && ui.waveMarkers.Count > 0, 600));

		Assert.True(MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.CHALLENGE));
		// The challenge's scraps instead of the mission's.
		Assert.Equal(250, Wallet.instance.coins);
		// Its locked spot takes no tap.
		BuildableSpot spot = MissionController.instance.map.buildableSpots.Single();
		Assert.False(spot.GetComponent<SphereCollider>().enabled);
		Assert.Empty(Engine.Exceptions);
	}
}
