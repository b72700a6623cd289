/*
 * Defines what every mission rule book supplies: setup, per-enemy and per-spawn configuration, the
 * three end-of-run server reports and revive handling. It also owns the normal-wave and
 * mission-intro delegates, which other code subscribes to and subclasses raise through the two
 * Trigger methods. SetLives and OnMissionStart do nothing unless overridden, and the default intro
 * raises the intro event and then waits half a second.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using BridaFen.Common.Singleton;

public abstract class BaseRuleBook {
	public Action<Wave> onNormalWaveSpawn;
	public Action onPlayMissionIntro;

	public abstract void Initialize();


	public virtual void SetLives(int lives) {
		
	}

	public abstract void ConfigureEnemy(EnemyEntity enemy);

	public abstract void ConfigureSpawn(SpawnEntity spawn);

	public abstract AsyncResult<MissionCompletePayload> EndMission(string missionId,
																	MissionResult mResult,
																	Dictionary<string, HeroKills> hKills,
																	Dictionary<TowerClass, TowerKills> tKills,
																	List<string> seenEnemies,
																	List<TowerPlacement> towerPlacements,
																	List<TowerPlacement> towerSales,
																	Dictionary<string, int> spawnedEnemies,
																	List<string> soldTowerSpots,
																	Dictionary<string, UpgradedTowerSpots> upgradedTowerSpots,
																	int coinsForEarlyWaves);

	public abstract AsyncResult<EventChallengeCompleteResponseObject> EndEventChallenge(string eventId,
																		  string challengeId,
																		  MissionResult mResult,
																		  Dictionary<string, HeroKills> hKills,
																		  Dictionary<TowerClass, TowerKills> tKills,
																		  List<string> seenEnemies,
																		  List<TowerPlacement> towerPlacements,
																		  List<TowerPlacement> towerSales,
																		  Dictionary<string, int> spawnedEnemies,
																		  bool didStoppedSpecialWave);
	public abstract AsyncResult<ArenaCompleteResponseObject> EndEventArena(ArenaCompleteRequest request);

	public abstract void OnRevive();

	/// <summary>
	/// An override that skips TriggerOnPlayMissionIntroEvent leaves intro subscribers uninformed;
	/// the arena override calls it first.
	/// </summary>
	public virtual IEnumerator PlayMissionIntro() {
		TriggerOnPlayMissionIntroEvent();
		yield return new WaitForSeconds(0.5f);
	}

	public virtual void OnMissionStart() {
		
	}

	public void TriggerNormalWaveSpawnEvent(Wave wave) {
		// A delegate with no subscribers is null, so the check avoids a NullReferenceException
		// when nobody listens.
		if(onNormalWaveSpawn != null) {
			onNormalWaveSpawn(wave);
		}
	}

	public void TriggerOnPlayMissionIntroEvent() {
		if (onPlayMissionIntro != null) {
			onPlayMissionIntro();
		}
	}
}
