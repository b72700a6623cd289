using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A battle as MissionUtils.StartMission opens it: the mini-game scene built from its root and the
/// battle's managers, its map packed with the game, on a small data model (one world, one escape
/// mission with one wave of one subwave, one enemy, one tower) and a player profile.
/// </summary>
public class BattleTests
{
	internal const string MissionId = "M_1";
	internal const string EnemyId = "E_1";
	internal const string TowerId = "T_1";
	internal const string PathId = "path0";
	internal const int StartingCoins = 100;
	internal const int BuildCost = 60;
	internal const int CoinDrop = 7;

	public BattleTests()
	{
		SetUp();
	}

	/// <summary>
	/// A fresh engine, the small data model, the profile online and the battle's scene and art packed.
	/// </summary>
	internal static void SetUp()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid().ToString("N"));

		ClientDataModel dataModel = SmallDataModel();
		ClientDataModel.SetCurrent(dataModel);
		dataModel.PostProcess();

		SetOnline();
		UserProfileManager.instance.UpdateUserProfile(Profile());
		// As the boot does once online: the profile says the tutorial is over.
		TutorialState.Init();

		Engine.LeaveEmpty(typeof(PrefabProxy), "debugPrefab");
		Engine.RegisterScene(SceneRegistry.MiniGameScene.ToString(), BuildMiniGameScene);
		Engine.RegisterAsset("Map_1", Map());
		GameObject enemy = GameHost.Prefab("Enemy_1");
		enemy.AddComponent<Character3DAssetController>();
		new GameObject("Model", typeof(Animator)).transform.SetParent(enemy.transform);
		Engine.RegisterAsset("Enemy_1", enemy);
		GameObject tower = GameHost.Prefab("Tower_1");
		tower.AddComponent<Turret3DAssetController>();
		Engine.RegisterAsset("Tower_1", tower);
	}

	[Fact]
	public void TowerBuiltWithTheWalletsScrapsKillsTheWaveAndTheMissionIsWon()
	{
		StartBattleAndCallTheWave(defensePoints: 5);

		EnemyEntity enemy = Assert.Single(EntityFactory.instance.entities.OfType<EnemyEntity>());
		Vector2 start = enemy.position2D;
		// It walks the path at its speed: 60 units a second, 30 in half a second.
		Engine.RunFrames(30);
		Assert.Equal(start.x + 30, enemy.position2D.x, 0);
		Assert.Equal(300, enemy.position2D.y, 1);

		// The player taps the spot, the tower's build button and the confirmation.
		BuildableSpot spot = MissionController.instance.map.buildableSpots.Single();
		spot.OnTap();
		Engine.RunFrames(1);
		BuildableSpotButtonTowerBuild build = spot.display.GetComponentInChildren<BuildableSpotButtonTowerBuild>();
		Assert.Equal(TowerId, build.towerDM.id);
		build.OnTap();
		spot.display.GetComponentInChildren<BuildableSpotButtonConfirm>().OnTap();
		Assert.Equal(StartingCoins - BuildCost, Wallet.instance.coins);

		Assert.True(Engine.RunUntil(() => spot.isOccupied, 60));
		// In range the tower hits it for its damage, three times for its 30 hp.
		Assert.True(Engine.RunUntil(() => enemy.currentHp < 30, 600));
		Assert.Equal(20, enemy.currentHp);
		Assert.True(Engine.RunUntil(() => enemy.deadFlag, 120));
		Assert.Equal(StartingCoins - BuildCost + CoinDrop, Wallet.instance.coins);

		MiniGameEndingPopUpController.Model ending = null;
		Assert.True(Engine.RunUntil(() => (ending = PopupManager.CurrentPopupDM as MiniGameEndingPopUpController.Model) != null, 600));
		Assert.Equal(MissionResult.WIN, ending.missionResult);
		Assert.Equal("RS_1", ending.rewardSetId);
		Assert.Equal("RS_1", ending.firstClearRewardSetId);
		// The second enemy fell to the tower too: none escaped.
		Assert.Equal(StartingCoins - BuildCost + 2 * CoinDrop, Wallet.instance.coins);
		Assert.Equal(0, ((EscapeRuleBook)MiniGameManager.instance.ruleBook).livesTaken);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EnemiesEscapingAtThePathsEndTakeTheLivesAndTheMissionIsLost()
	{
		StartBattleAndCallTheWave(defensePoints: 2);
		EnemyEntity first = EntityFactory.instance.entities.OfType<EnemyEntity>().First();
		EscapeRuleBook ruleBook = (EscapeRuleBook)MiniGameManager.instance.ruleBook;

		// The first escapes at the path's end, taking one of the two lives.
		Assert.True(Engine.RunUntil(() => ruleBook.escapedEnemies == 1, 1200));
		Assert.InRange(first.position2D.x, 990f, 1000f);
		Assert.Equal(1, ruleBook.currentLives);
		Assert.Null(PopupManager.CurrentPopupDM);

		MiniGameEndingPopUpController.Model ending = null;
		Assert.True(Engine.RunUntil(() => (ending = PopupManager.CurrentPopupDM as MiniGameEndingPopUpController.Model) != null, 120));
		Assert.Equal(MissionResult.LOSE, ending.missionResult);
		// A retry costs the mission's energy at this difficulty.
		Assert.Equal(6, ending.energyCost);
		Assert.Equal(2, ruleBook.escapedEnemies);
		Assert.Equal(0, ruleBook.currentLives);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Goes to the battle as the stage screen does, waits for the first wave's marker and calls the
	/// wave as the player's tap on it does, then waits for the first enemy.
	/// </summary>
	internal static void StartBattleAndCallTheWave(int defensePoints)
	{
		ClientDataModel.current.missionsDM[MissionId].defensePoints = defensePoints;
		MissionUtils.StartMission(ClientDataModel.current.missionsDM[MissionId], 1);

		// The scene's marker UI, once the scene has loaded and the first wave's marker is up.
		Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<WaveMarkerUI>() is WaveMarkerUI ui && ui.waveMarkers != null && ui.waveMarkers.Count > 0, 600));
		Assert.Equal(StartingCoins, Wallet.instance.coins);
		// The first tap on the marker opens the wave's preview, the second calls the wave.
		WaveMarkerDisplay marker = WaveMarkerUI.instance.waveMarkers.Single();
		marker.SendMessage("OnClick");
		Assert.True(marker.isShowingPreview);
		marker.SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => EntityFactory.instance.enemiesCounter > 0, 120));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The mini-game scene: its root controller, the battle's managers and the prefabs the build
	/// spots' menu is made of (kept under an inactive object, as assets outside the scene); the
	/// stand-in fills the other references with blank objects.
	/// </summary>
	internal static void BuildMiniGameScene(GameObject root)
	{
		GameObject controller = new GameObject("MiniGameSceneController");
		controller.transform.SetParent(root.transform);
		controller.AddComponent<MiniGameSceneController>();
		foreach (Type manager in GameHost.SceneManagers[SceneRegistry.MiniGameScene])
		{
			new GameObject(manager.Name, manager).transform.SetParent(root.transform);
		}
		Transform prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		prefabs.SetParent(root.transform);

		UIManager ui = root.GetComponentInChildren<UIManager>(true);
		ui.fastForwardStuff.fastForwardUpgrades = new[] { 1f, 2f };
		ui.normalUISpecificStuff.selectAllHeroesButton = GameHost.Button<SelectAllHeroesButtonBehaviour>(ui.transform);
		ui.normalUISpecificStuff.heroIconSelectorUIManager = GameHost.Part<HeroIconSelectorUIManager>(ui.transform);
		ui.normalUISpecificStuff.heroIconSelectorUIManager.heroIconSelectorPrefab = GameHost.Button<HeroIconSelector>(prefabs).gameObject;
		ui.newEnemyUIManager = GameHost.Part<NewEnemyUIManager>(ui.transform);
		NewEnemyUIItem newEnemy = GameHost.Button<NewEnemyUIItem>(prefabs);
		newEnemy.gameObject.AddComponent<UIPanel>();
		newEnemy.button = newEnemy.GetComponent<UIButton>();
		ui.newEnemyUIManager.newEnemyUIItemPrefab = newEnemy.gameObject;
		root.GetComponentInChildren<WaveMarkerUI>(true).waveMarkerDisplayPrefab = GameHost.Button<WaveMarkerDisplay>(prefabs).transform;
		CharacterDisplayFactory displays = root.GetComponentInChildren<CharacterDisplayFactory>(true);
		HpCharacterDisplayItem hpBar = GameHost.Part<HpCharacterDisplayItem>(prefabs);
		hpBar.foreground = GameHost.Part<MeshRenderer>(hpBar.transform).transform;
		displays.HpCharacterDisplayPrefab = hpBar.gameObject;
		displays.TimerDisplayItemPrefab = GameHost.Part<RetreatTimerController>(prefabs).gameObject;
		BuildableSpotDisplayFactory factory = root.GetComponentInChildren<BuildableSpotDisplayFactory>(true);
		foreach (FieldInfo field in typeof(BuildableSpotDisplayFactory).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			GameObject prefab = GameHost.Part<UIButton>(prefabs).gameObject;
			field.SetValue(factory, field.FieldType == typeof(GameObject) ? (object)prefab : prefab.AddComponent(field.FieldType));
		}
		factory.rangeIndicatorPrefab.AddComponent<RangeDetectorPrefabComponent>();
		factory.BuildableMark.AddComponent<PrefabProxy>();
	}

	/// <summary>
	/// The scenes' managers wait for the game to be online: the boot and the server are not part of
	/// these tests, so the manager is made without its Awake (which starts the boot) and its state
	/// set as the end of GoOnline sets it (nothing public does it).
	/// </summary>
	internal static void SetOnline()
	{
		GameObject go = new GameObject("InitializationManager");
		go.SetActive(false);
		InitializationManager manager = go.AddComponent<InitializationManager>();
		typeof(InitializationManager).GetField("currentState", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(manager, InitializationManager.State.OnlineReady);
		typeof(SingletonMonoBehaviour<InitializationManager>).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic)
			.SetValue(null, manager);
		UnityEngine.Object.DontDestroyOnLoad(go);
	}

	/// <summary>
	/// The map prefab: 1000 x 600, all of it walkable, one path straight across it at y = 300, one
	/// tower spot beside the path's middle and one champion's spot.
	/// </summary>
	internal static GameObject Map()
	{
		GameObject map = GameHost.Prefab("Map_1");
		MapObject mapObject = map.AddComponent<MapObject>();
		mapObject.SetSize(1000, 600);

		GameObject path = new GameObject(PathId);
		path.transform.SetParent(map.transform);
		UniSplineComponent spline = path.AddComponent<UniSplineComponent>();
		spline.uniSplineId = PathId;
		spline.controlPoints = new List<Vector3> { new Vector3(0, 300, 0), new Vector3(500, 300, 0), new Vector3(1000, 300, 0) };

		GameObject spot = new GameObject("towerPoint0");
		spot.transform.SetParent(map.transform);
		spot.transform.position = new Vector3(500, 360, 0);
		spot.AddComponent<BuildableSpot>();

		GameObject heroSpot = new GameObject("heroPoint0");
		heroSpot.transform.SetParent(map.transform);
		heroSpot.transform.position = new Vector3(200, 450, 0);
		heroSpot.AddComponent<HeroInitialSpot>();

		// The walkable area: the whole map.
		GameObject navMesh = new GameObject("NavMesh");
		navMesh.transform.SetParent(map.transform);
		navMesh.AddComponent<PigeonCoopToolkit.Navmesh2D.NavMesh2DBehaviour>().GenerationInformation.CalculationGridSize = 50;
		GameObject walkable = new GameObject("Walkable");
		walkable.transform.SetParent(navMesh.transform);
		walkable.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(1000, 0), new Vector2(1000, 600), new Vector2(0, 600) };
		return map;
	}

	internal static UserProfile Profile()
	{
		Dictionary<ForceSide, ForceSideTowers> towers = new Dictionary<ForceSide, ForceSideTowers>();
		towers[ForceSide.LIGHT_SIDE] = new ForceSideTowers { towers = new TowerClassInfo[0] };
		towers[ForceSide.DARK_SIDE] = new ForceSideTowers { towers = new TowerClassInfo[0] };
		return new UserProfile
		{
			basicUserData = new BasicUserData { tutorialEnded = true },
			currencies = new Dictionary<string, int>(),
			decks = new HeroDecks { lightSide = new string[0], darkSide = new string[0] },
			missions = new Dictionary<string, MissionProgress>(),
			relics = new Dictionary<string, RelicInstance>(),
			towers = towers,
			achievements = new Dictionary<string, Achievement>(),
			champions = new Dictionary<string, ChampionInstance>(),
			tasks = new Dictionary<string, Task>()
		};
	}

	/// <summary>
	/// Every table empty, as a data model file with nothing in them reads, then: one world with one
	/// escape mission (its difficulty's enemy level, energy cost and rewards) of one wave, whose
	/// subwave sends two enemies along the path, and one tower the mission unlocks.
	/// </summary>
	internal static ClientDataModel SmallDataModel()
	{
		ClientDataModel dataModel = new ClientDataModel();
		foreach (FieldInfo field in typeof(ClientDataModel).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (field.GetValue(dataModel) == null && typeof(IEnumerable).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(string))
			{
				field.SetValue(dataModel, Activator.CreateInstance(field.FieldType));
			}
		}
		dataModel.generalConfigDM = new GeneralConfigDM();
		dataModel.missionsControlVarsDM = new MissionsControlVarsDM { maxDifficultyLevel = 3 };
		dataModel.entitiesControlVarsDM = new EntitiesControlVarsDM { enemiesMaxLevel = 10, minHitChance = 0.5f, maxHitChance = 1 };
		dataModel.arenaControlVarsDM = new ArenaControlVarsDM();
		dataModel.playerRankRequirementsDM["1"] = new PlayerRankRequirementDM { cumulativePlayerRankXP = 0, maxEnergyCap = 20 };

		dataModel.worldsDM["W_1"] = new WorldDM { id = "W_1", planetIndex = "1", lightSide_Faction = Faction.REPUBLIC, darkSide_Faction = Faction.SEPARATISTS, missionDefs = new[] { new MissionDef { lightSide_missionId = MissionId } } };
		dataModel.missionsDM[MissionId] = new MissionDM
		{
			id = MissionId,
			forceSide = ForceSide.LIGHT_SIDE,
			missionIndex = 1,
			missionType = MissionType.ESCAPE,
			startingCoins = StartingCoins,
			mapAssetName = "Map_1",
			waveIds = new[] { "WV_1" }
		};
		dataModel.missionsInfoDM[MissionId] = new MissionInfoDM
		{
			missionId = MissionId,
			info = new[] { new MissionInfoObjectDM { difficulty = 1, energyCost = 6, rewardSetId = "RS_1", firstTimeClear_RewardSetId = "RS_1" } }
		};
		dataModel.missionRewardSetsDM["RS_1"] = new RewardSetDM { id = "RS_1", rewardItems = new[] { new RewardItem { rewardId = "PARTS", rewardType = RewardType.CURRENCY, rewardAmount = 5 } } };
		dataModel.missionDifficultiesDM[MissionId] = new MissionDifficultyDM { missionId = MissionId, enemyLevels = new[] { 1 } };
		dataModel.wavesDM["WV_1"] = new WaveDM { id = "WV_1", subwaveIds = new[] { "SW_1" } };
		dataModel.subWavesDM["SW_1"] = new SubwaveDM { id = "SW_1", pathName = PathId, enemyGroupId = "EG_1", spawnDelay = 1f };
		dataModel.enemyGroupsDM["EG_1"] = new EnemyGroupDM { id = "EG_1", enemyChunks = new[] { new EnemyChunkDM { enemyId = EnemyId, enemyAmount = 2 } } };
		dataModel.enemiesDM[EnemyId] = new EnemyDM
		{
			id = EnemyId,
			assetName = "Enemy_1",
			forceSide = ForceSide.DARK_SIDE,
			minBaseHP = 30,
			maxBaseHP = 30,
			movementSpeed = 60,
			defensePointsTaken = 1,
			coinDrop = CoinDrop,
			skillIds = new string[0],
			entityRadius = 10
		};
		dataModel.towersDM[TowerId] = new TowerDM
		{
			id = TowerId,
			towerType = TowerType.RANGED,
			towerClass = TowerClass.RANGE,
			attackType = AttackType.RANGE,
			useAutoAttack = true,
			damage = 10,
			detectionRange = 200,
			attackSpeed = 2,
			buildCost = BuildCost,
			sellPrice = 30,
			targetsAmount = 1,
			bulletSpeed = 1000,
			accuracy = 1,
			republicAssetName = "Tower_1"
		};
		dataModel.towersUnlockedByMissionDM[MissionId] = new TowersUnlockedByMissionDM { missionId = MissionId, towerIds = new[] { TowerId } };
		return dataModel;
	}
}
