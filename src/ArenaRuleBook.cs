/*
 * Runs the rules for arena-map missions. Initialize prepares the arena UI and the event arena
 * mission controller, then hooks each wave the mission controller holds so every spawn bumps the
 * wave counter and raises the shared normal-wave event. ConfigureEnemy wires each enemy's death to
 * the frenzy bar and arena UI handlers and gives it a pathfinding walk module and arena behaviour.
 * EndEventArena reports the result through the session manager and fills an AsyncResult from the
 * reply. PlayMissionIntro frames the camera on the map before play, and OnMissionStart marks the
 * arena controller as started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using BridaFen.Common.Singleton;

public class ArenaRuleBook : BaseRuleBook {
	public ArenaRuleBook() {
		
	}

	public override void Initialize() {
		// Only waves present in the mission controller at this moment get the spawn listener, so
		// the waves must already be loaded when Initialize runs.
		UIManager uiManager = DisposableSingleton<UIManager>.instance;
		MissionController missionController = DisposableSingleton<MissionController>.instance;
		EventArenaMissionController eventArenaMissionController = DisposableSingleton<EventArenaMissionController>.instance;
		uiManager.InitializeForArenaMap();
		eventArenaMissionController.Initialize();
		foreach(Wave wave in missionController.waves) {
			wave.onWaveSpawned += onWaveSpawnedListener;
		}
	}

	private void onWaveSpawnedListener(Wave wave) {
		UIManager uiManager = DisposableSingleton<UIManager>.instance;
		MissionController missionController = DisposableSingleton<MissionController>.instance;
		// The pre-increment stores the new count before it is shown, so in a mission of five waves
		// the first spawn displays 1 of 5.
		uiManager.ChangeWaveString(++missionController.wavesSpawned, DisposableSingleton<MissionController>.instance.waves.Count);
		TriggerNormalWaveSpawnEvent(wave);
	}

	public override void ConfigureEnemy(EnemyEntity enemy) {
		// The frenzy bar may be absent, so its handler is subscribed only when it exists, while
		// the arena UI handler is subscribed for every enemy.
		if(DisposableSingleton<MiniGameManager>.instance.frenzyBar != null) {
			enemy.onDeath += DisposableSingleton<MiniGameManager>.instance.frenzyBar.EnemyDeathHandler;
		}
		enemy.onDeath += DisposableSingleton<UIManager>.instance.arenaEventStuff.EnemyDeathHandler;

		// A pathfinding module is added to the enemy's object, pointed at the enemy and installed
		// as its walk module before the arena behaviour is set.
		PathfindingWalkingModule pathFindingWalkModule = enemy.gameObject.AddComponent<PathfindingWalkingModule>() as PathfindingWalkingModule;
		pathFindingWalkModule.target = enemy;
		pathFindingWalkModule.Init(false);
		enemy.walkModule = pathFindingWalkModule;
		enemy.SetBehaviour(new ArenaEnemyBehaviour());
	}

	public override void ConfigureSpawn(SpawnEntity spawn) {

	}

	public override AsyncResult<MissionCompletePayload> EndMission(string missionId,
																	MissionResult mResult,
																	Dictionary<string, HeroKills> hKills,
																	Dictionary<TowerClass, TowerKills> tKills,
																	List<string> seenEnemies,
																	List<TowerPlacement> towerPlacements,
																	List<TowerPlacement> towerSales,
																	Dictionary<string, int> spawnedEnemies,
																	List<string> soldTowerSpots,
																	Dictionary<string, UpgradedTowerSpots> upgradedTowerSpots,
																	int coinsForEarlyWaves) {
		return null;
	}

	public override AsyncResult<EventChallengeCompleteResponseObject> EndEventChallenge(string eventId,
																					string challengeId,
																					MissionResult mResult,
																					Dictionary<string, HeroKills> hKills,
																					Dictionary<TowerClass, TowerKills> tKills,
																					List<string> seenEnemies,
																					List<TowerPlacement> towerPlacements,
																					List<TowerPlacement> towerSales,
																					Dictionary<string, int> spawnedEnemies,
																					bool didStoppedSpecialWave) {
		return null;
	}

	public override AsyncResult<ArenaCompleteResponseObject> EndEventArena(ArenaCompleteRequest request) {
		AsyncResult<ArenaCompleteResponseObject> result = new AsyncResult<ArenaCompleteResponseObject>();

		// The reply arrives through the callback, so the caller gets the result object at once and
		// watches it for value and isDone.
		SessionManager.instance.EventArenaComplete(
			request,
			delegate(Error err, ArenaCompleteResponse resp) {
				if(err == null) {
					result.value = resp.payload;
				} else {
					// On failure the error code ends the game and the callback returns without
					// setting value or isDone.
					DisposableSingleton<MiniGameManager>.instance.GameFinished(err.code);
					return;
				}

				// A finished arena never unlocks a next difficulty, so the flag is cleared before
				// the result is marked done.
				UserProfileManager.instance.SetUnlockedNextDifficulty(false);

				result.isDone = true;
			});

		return result;
	}

	public override IEnumerator PlayMissionIntro() {
		TriggerOnPlayMissionIntroEvent();

		const float cameraAngle = 1.15f;
		DisposableSingleton<Director>.instance.ChangeZoom(cameraAngle, false);
		// The camera looks at the map's centre point raised 41 units along the up axis.
		DisposableSingleton<Director>.instance.LookAtPosition(VectorUtils.GetPosition3D(DisposableSingleton<MissionController>.instance.map.mapCenter) + Vector3.up * 41f, false, false);

		if(ClientDataModel.current.IsFeatureEnabled(FeatureType.ARENA_PANNING_ANIMATION)) {
			// When the panning feature is on, the intro waits for the panning coroutine, started
			// on the MiniGameManager, to finish; otherwise the intro ends right after framing.
			yield return DisposableSingleton<MiniGameManager>.instance.StartCoroutine(DisposableSingleton<Director>.instance.DoArenaPanningCoroutine());
		}
	}

	public override void OnMissionStart() {
		DisposableSingleton<EventArenaMissionController>.instance.missionStarted = true;
	}

	public override void OnRevive() {
		
	}
}
