/*
 * Enforces escape-map rules: the player wins once every wave and enemy is gone and loses once
 * escaping enemies have taken escapeLimit lives. Configure sets the limit and hooks subwave
 * completion to CheckWin, and Initialize sets up the escape UI, shows lives and hooks each wave's
 * spawn to the wave counter. ConfigureEnemy and ConfigureSpawn route deaths to CheckWin and
 * escapes to CheckLose, which records the enemy that took the final lives. The End methods report
 * results through the session manager and complete an AsyncResult from its callback, EndMission
 * also flagging newly unlocked missions, worlds, planetary tasks and difficulty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using BridaFen.Common.Singleton;

public class EscapeRuleBook : BaseRuleBook {
	/// <summary>
	/// Handed to SessionManager.EndMission together with the mission results.
	/// </summary>
	private const float MINIGAME_END_LOADING_DELAY = 2.5F;
	public int escapedEnemies = 0;
	public int escapeLimit = 0;
	private int _livesTaken = 0;
	/// <summary>
	/// Enemies whose escape ended the mission, with the lives each took; created in Initialize and
	/// sent by EndMission.
	/// </summary>
	private List<KillerEnemies> killerEnemies;

	public int livesTaken {
		get {
			return _livesTaken;
		} protected set {
			// Values are clamped to 0..escapeLimit and the lives display refreshed; with
			// escapeLimit 20, setting 23 stores 20 and shows 0 of 20.
			_livesTaken = (int)Mathf.Clamp(value, 0, escapeLimit);

			DisposableSingleton<UIManager>.instance.ChangeLivesString(currentLives, escapeLimit);
		}
	}

	public int currentLives {
		get {
			return escapeLimit - livesTaken;
		}
	}

	public EscapeRuleBook() {
		
	}

	public override void Initialize() {
		UIManager uiManager = DisposableSingleton<UIManager>.instance;
		MissionController missionController = DisposableSingleton<MissionController>.instance;
		EntityFactory entityFactory = DisposableSingleton<EntityFactory>.instance;
		
		uiManager.InitializeForEscapeMap();
		
		// Shows whatever escapeLimit holds now, so the display reads 0 of 0 unless Configure ran
		// first.
		uiManager.ChangeLivesString(currentLives, escapeLimit);
		
		foreach(Wave wave in missionController.waves) {
			wave.onWaveSpawned += onWaveSpawnedListener;
		}

		killerEnemies = new List<KillerEnemies>();
	}
	
	public void Configure(int _escapeLimit) {
		escapeLimit = _escapeLimit;
		// Each call adds one more CheckWin subscription to subwave completion.
		DisposableSingleton<MissionController>.instance.onSubwaveFinished += CheckWin;
	}

	public void CheckWin(InteracterEntity entity) {
		// An entity that spawns enemies on death brings more enemies into play, so the win check
		// is skipped for it.
		if(entity.SpawnsEnemyOnDeath()) {
			return;
		}
		
		CheckWin();
	}

	private void onWaveSpawnedListener(Wave wave) {
		// Does nothing when either singleton is missing.
		if(DisposableSingleton<UIManager>.instance == null || DisposableSingleton<MissionController>.instance == null) {
			return;
		}

		UIManager uiManager = DisposableSingleton<UIManager>.instance;
		MissionController missionController = DisposableSingleton<MissionController>.instance;
		uiManager.ChangeWaveString(++missionController.wavesSpawned, DisposableSingleton<MissionController>.instance.waves.Count);
		TriggerNormalWaveSpawnEvent(wave);
	}
	
	private void CheckWin() {
		// A win needs no pending waves, no enemies waiting to spawn and no living enemy-team
		// character.
		if(DisposableSingleton<MissionController>.instance.HasPendingWaves() || DisposableSingleton<EntityFactory>.instance.hasPendingEnemies) {
			return;
		}

		if(DisposableSingleton<EntityFactory>.instance.characters.Find(c => c.team == Entity.TEAM.ENEMY) != null) {
			return;
		}

		// During the tutorial, a win reached while a step waits for enemies to die advances the
		// tutorial before the game finishes.
		if(!TutorialState.IsDone) {
			if(TutorialState.currentStep == TutorialState.Step.MissionA_WaitForEnemiesToDie ||
				TutorialState.currentStep == TutorialState.Step.MissionB_WaitForEnemiesToDie) {

				TutorialState.Advance();
			}
		}
		
		DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.WIN);
	}
	
	public void CheckLose(EnemyEntity entity) {
		if(entity.team != Entity.TEAM.ENEMY) {
			return;
		}

		// Only enemy-team escapes reach this count.
		escapedEnemies++;

		// Direction points toward the map edge the enemy left by: at (-3, 5) on a 10 by 10 map it
		// is (-1, 0), and at (12, 11) it is (1, 1).
		Vector2 direction = Vector2.zero;
		if(entity.position2D.x < 0) {
			direction.x = -1;
		}

		if(entity.position2D.y < 0) {
			direction.y = -1;
		}

		if(entity.position2D.x > DisposableSingleton<MissionController>.instance.map.mapSize.x) {
			direction.x = 1;
		}

		if(entity.position2D.y > DisposableSingleton<MissionController>.instance.map.mapSize.y) {
			direction.y = 1;
		}

		DisposableSingleton<UIManager>.instance.ShowDamageIndicator(direction);
		
		int previousLivesTaken = livesTaken; //This is needed to calculate lives taken by this enemy.
		livesTaken += entity.enemyDM.defensePointsTaken;

		// With escapeLimit 20, 18 lives taken and an enemy worth 5, livesTaken clamps to 20 and
		// the killer record gets 20 - 18 = 2 lives.
		if(livesTaken >= escapeLimit) {
			killerEnemies.Add(new KillerEnemies {
				enemyId = entity.enemyDM.id,
				livesTaken = escapeLimit - previousLivesTaken
			});
			
			DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.LOSE);
		} else {
			// An escape removes an enemy from play, so it may have been the last one and can end
			// the mission as a win.
			CheckWin();
		}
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

		AsyncResult<MissionCompletePayload> result = new AsyncResult<MissionCompletePayload>();
		WorldDM nextWorld = null;
		WorldDM currentWorld = ClientDataModel.current.missionsDM[missionId].worldDM;

		nextWorld = MissionUtils.GetNextWorld(currentWorld);

		//We need to check if the world is unlocked because we have to decide if we should unlock next world or not.
		if(nextWorld != null && MissionUtils.IsWorldUnlocked(nextWorld)) {
			// Cleared so the callback announces only a world this result unlocks.
			nextWorld = null;
		}

		// must get this before the mission is complete, so that normal and hero unlock candidates aren't mixed together.
		string[] unlockCandidates = new string[] {};
		if(mResult == MissionResult.WIN) {
			unlockCandidates = MissionUtils.GetUnlockedMissionCandidates(currentWorld);
		}

		MissionProgress preProgress;
		// Progress from before the server call is kept so the difficulty check can compare the old
		// stars and difficulty with the new.
		UserProfileManager.instance.userProfile.missions.TryGetValue(missionId, out preProgress);

		// EndMission reports currentLives (lives left), whereas EndEventChallenge reports
		// livesTaken.
		SessionManager.instance.EndMission(
			missionId,
			mResult,
			hKills,
			tKills,
			seenEnemies,
			currentLives,
			towerPlacements,
			towerSales,
			spawnedEnemies,
			soldTowerSpots,
			upgradedTowerSpots,
			coinsForEarlyWaves,
			killerEnemies,
			MINIGAME_END_LOADING_DELAY,
			delegate(MissionCompleteResponse resp) {
				result.value = resp.payload;

				// A candidate counts as newly unlocked only if it reports unlocked once the server
				// has replied.
				foreach(string id in unlockCandidates) {
					if(MissionUtils.IsMissionUnlocked(id)) {
						UserProfileManager.instance.AddNewMissionUnlocked(id);
					}
				}
				
				if(nextWorld != null && MissionUtils.IsWorldUnlocked(nextWorld)) {
					UserProfileManager.instance.SetNewPlanetUnlockedId(nextWorld.id);
					
					//Apperantly we are on a new world that has been unlocked, the client should fire a ReportReached task for all planetary task with the next worlds id available and not locked.
					TaskDM[] ongoingTasks = ClientDataModel.current.tasksDM.Values.Where(t => t.taskType == TaskType.PLANETARY && t.reqWorldId == nextWorld.id && !t.isLocked && t.isPrerequisiteComplete).ToArray();
					Reporting.TaskUnlock(ongoingTasks);
				}

				// May be null, which rules out the difficulty unlock.
				MissionProgress missProg = UserProfileManager.instance.userProfile.missions.TryGetValue(missionId);

				// Check if we won, we've got three stars and there is still some newer difficulty we haven't tried.
				var unlockedNextDifficulty = mResult == MissionResult.WIN
					&& missProg != null
					&& (int)missProg.starsAmount + 1 == ClientDataModel.maxStars
					&& missProg.difficulty < ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel
					&& (preProgress == null
						|| (int)preProgress.starsAmount + 1 < ClientDataModel.maxStars && preProgress.difficulty == missProg.difficulty
						|| preProgress.difficulty < missProg.difficulty);

				UserProfileManager.instance.SetUnlockedNextDifficulty(unlockedNextDifficulty);

				result.isDone = true;
			});
		
		return result;
	}

	public override AsyncResult<EventChallengeCompleteResponseObject> EndEventChallenge(string eventId, string challengeId, MissionResult mResult, Dictionary<string, HeroKills> hKills, Dictionary<TowerClass, TowerKills> tKills, List<string> seenEnemies, List<TowerPlacement> towerPlacements, List<TowerPlacement> towerSales, Dictionary<string, int> spawnedEnemies, bool didStoppedSpecialWave) {

		AsyncResult<EventChallengeCompleteResponseObject> result = new AsyncResult<EventChallengeCompleteResponseObject>();

		// The lists go across as arrays, and livesTaken is reported as lives lost.
		SessionManager.instance.EventChallengeComplete(
			eventId,
			challengeId,
			mResult,
			hKills,
			tKills,
			seenEnemies.ToArray(),
			towerPlacements.ToArray(),
			towerSales.ToArray(),
			spawnedEnemies,
			didStoppedSpecialWave,
			livesTaken,
			(err, resp) => {
				//if there was an error, report it and handle it.
				if(err == null) {
					result.value = resp.payload;
				} else {
					// On error the game ends with the error code and the result gets neither value
					// nor isDone.
					DisposableSingleton<MiniGameManager>.instance.GameFinished(err.code);
					return;
				}

				// Event challenges never unlock a next difficulty, so the flag is reset before
				// completion.
				UserProfileManager.instance.SetUnlockedNextDifficulty(false);

				result.isDone = true;
			});

		return result;
	}

	public override AsyncResult<ArenaCompleteResponseObject> EndEventArena(ArenaCompleteRequest request) {
		AsyncResult<ArenaCompleteResponseObject> result = new AsyncResult<ArenaCompleteResponseObject>();

		// Success fills value, clears the difficulty flag and marks done; failure ends the game
		// with the error code.
		SessionManager.instance.EventArenaComplete(
			request,
			delegate(Error err, ArenaCompleteResponse resp) {
				if(err == null) {
					result.value = resp.payload;
				} else {
					DisposableSingleton<MiniGameManager>.instance.GameFinished(err.code);
					return;
				}

				UserProfileManager.instance.SetUnlockedNextDifficulty(false);

				result.isDone = true;
			});

		return result;
	}

	public override void ConfigureEnemy(EnemyEntity enemy) {
		// Deaths go to the entity overload of CheckWin, which ignores entities that spawn enemies
		// on death.
		enemy.onDeath += CheckWin;
		enemy.onEscape += CheckLose;
		enemy.SetBehaviour(new BaseEnemyBehaviour());
	}

	public override void ConfigureSpawn(SpawnEntity spawn) {
		// Only enemy spawns can hold off a win, so only their deaths trigger the check.
		if(spawn.team != Entity.TEAM.ENEMY) {
			return;
		}
		
		spawn.onDeath += CheckWin;
	}
	
	public override void OnRevive() {
		// Re-evaluates the win conditions right after a revive.
		CheckWin();
	}

	public override void SetLives(int lives) {
		// Lives stay fixed once the mission is finished.
		if(DisposableSingleton<MissionController>.instance.missionFinished) {
			return;
		}

		// Lives are turned into lives taken: with escapeLimit 20, lives 15 gives 5 taken, and
		// lives 25 gives 0, meaning full lives.
		livesTaken = Mathf.Max(0, escapeLimit - lives);

		DisposableSingleton<UIManager>.instance.PlayLivesAnimation();
	}
}
