/*
 * Rules for a mission won by destroying the enemy HQ and lost when the player HQ dies or time runs
 * out. Initialize finds both HQ entities, wires their death and hp events to win, lose and UI bar
 * updates, and hooks every debris entity so bombing it weakens the enemy shield. The first wave to
 * spawn starts a countdown that reports a loss once the mission duration passes. Mission and
 * event-challenge endings send the player HQ's remaining hp to the server and complete the
 * returned AsyncResult from the server callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectiveRuleBook : BaseRuleBook
{
    public EnemyHQEntity enemyHQ;
    public PlayerHQEntity playerHQ;
    float timeSinceStart;

    public int remainingHp
    {
        get
        {
            var hp = 0;
			// A missing HQ or one flagged dead reads as 0 hp; otherwise hp is floored, e.g. 37.9
			// reads as 37.
			var playerHQFlagged = playerHQ == null || playerHQ.deadFlag;

			if (!playerHQFlagged)
			{
				hp = Mathf.FloorToInt(playerHQ.currentHp);
			}
            
            return hp;
        }
        private set
        {
            // Used by SetLives; requires playerHQ to have been found.
            playerHQ.currentHp = value;
        }
    }

    public float remainingHpPercent
    {
        get
        {
            var hp = (float) remainingHp;

            // Returning early on 0 means a missing HQ is never dereferenced here; e.g. 37 of 50
            // max hp gives 0.74.
            if (hp == 0f)
                return 0f;

            return hp/playerHQ.maxHp;
        }
    }

    public override void Initialize()
    {
        foreach (Wave wave in MissionController.instance.waves)
        {
            // Every wave gets the listener, but the first wave to spawn unsubscribes it from all
            // of them, so the timer starts only once.
            wave.onWaveSpawned += onWaveSpawnedListener;
        }

        foreach (CharacterEntity entity in EntityFactory.instance.characters)
        {
            // The first match of each HQ type is kept, and the scan stops as soon as both are
            // found.
            if (playerHQ == null)
                playerHQ = entity as PlayerHQEntity;
            if (enemyHQ == null)
                enemyHQ = entity as EnemyHQEntity;
            if (enemyHQ != null && playerHQ != null)
                break;
        }

        // Without either HQ, the method returns before hooking HQ events, debris or the UI.
        if (playerHQ == null)
        {
            Log.Error("ObjectiveRuleBook: couldn't find PlayerHQ");
            return;
        }

        if (enemyHQ == null)
        {
            Log.Error("ObjectiveRuleBook: couldn't find enemyHQ");
            return;
        }
        

        enemyHQ.onDeath += CheckWin;
        enemyHQ.onHpModified += UIManager.instance.UpdateEnemyHQBar;
        playerHQ.onDeath += CheckLose;
        playerHQ.onHpModified += UIManager.instance.UpdatePlayerHQBar;

        foreach (Entity entity in EntityFactory.instance.entities)
        {
            var debris = entity as DebrisEntity;

            if (debris == null)
                continue;

            // Only debris entities are hooked; each bombing advances the enemy shield bar.
            debris.onBombed += OnBombedListener;
        }

        UIManager.instance.InitializeForObjectiveMap();
    }

	public override AsyncResult<MissionCompletePayload> EndMission(string missionId, MissionResult mResult, Dictionary<string, HeroKills> hKills,
	                                                               Dictionary<TowerClass, TowerKills> tKills, Dictionary<string, ConsumableKills> cKills,
	                                                               List<string> seenEnemies, List<TowerPlacement> towerPlacements, List<TowerPlacement> towerSales, Dictionary<string, int> spawnedEnemies, List<string> soldTowerSpots,
	                                                               Dictionary<string, UpgradedTowerSpots> upgradedTowerSpots, int coinsForEarlyWaves)
    {
        var result = new AsyncResult<MissionCompletePayload>();

        //Check if next mission needs to be unlocked
        var missionIdToUnlock = missionId;
        // An unlock only counts for a win on a mission not already complete before this call;
        // clearing the id makes the Equals check in the callback fail.
        if (MissionUtils.IsMissionComplete(missionId) || mResult != MissionResult.WIN)
        {
            missionIdToUnlock = null;
        }

        //Check if new planet is unlocked
        WorldDM nextWorld = null;
        var currentWorld = ClientDataModel.current.missionsDM[missionId].worldDM;
        nextWorld = MissionUtils.GetNextWorld(currentWorld);

        // nextWorld is kept only if it is still locked now; the callback re-checks it after the
        // server reply, so only a world this result unlocked is announced.
        if (MissionUtils.IsWorldUnlocked(nextWorld))
        {
            nextWorld = null;
        }

        // The returned result is filled only in this callback, so callers must wait for isDone
        // before reading value.
        SessionManager.instance.EndMission(missionId, mResult, hKills, tKills, cKills, seenEnemies, remainingHp, towerPlacements, towerSales, spawnedEnemies, soldTowerSpots, upgradedTowerSpots, coinsForEarlyWaves, (MissionCompleteResponse resp) =>
        {
            result.value = resp.payload;

            if (missionId.Equals(missionIdToUnlock))
            {
                UserProfileManager.instance.SetNewLevelUnlocked(missionIdToUnlock);
            }

            if (nextWorld != null && MissionUtils.IsWorldUnlocked(nextWorld))
            {
                UserProfileManager.instance.SetNewPlanetUnlockedId(nextWorld.id);
            }

            result.isDone = true;
        });

        return result;
    }
    
    public override AsyncResult<EventChallengeCompleteResponseObject> EndEventChallenge(string eventId, string challengeId, MissionResult mResult, Dictionary<string, HeroKills> hKills, Dictionary<TowerClass, TowerKills> tKills, Dictionary<string, ConsumableKills> cKills, List<string> seenEnemies, List<TowerPlacement> towerPlacements, List<TowerPlacement> towerSales, Dictionary<string, int> spawnedEnemies, bool didStoppedSpecialWave)
    {
		AsyncResult<EventChallengeCompleteResponseObject> result = new AsyncResult<EventChallengeCompleteResponseObject>();

		SessionManager.instance.EventChallengeComplete( eventId, challengeId, mResult, hKills, tKills, cKills, seenEnemies.ToArray(), towerPlacements.ToArray(), towerSales.ToArray(), spawnedEnemies, didStoppedSpecialWave, this.remainingHp, (Error err, EventChallengeCompleteResponse resp) =>
		{
			if( err == null )
			{
				result.value = resp.payload;
			}
			else
			{
                // On error, isDone is never set; the game is ended with the error code instead.
                MiniGameManager.instance.GameFinished(err.code);
				return;
			}

            UserProfileManager.instance.SetUnlockedNextDifficulty(false);

			result.isDone = true;
		});

		return result;
    }

    void OnBombedListener(DebrisEntity debris)
    {
        // Unsubscribing first makes each debris count once, even if it is bombed again.
        debris.onBombed -= OnBombedListener;

        MissionController.instance.debrisDestroyedQuantity++;
        
        // The bar shows the share of debris still standing, e.g. 4 initial and 1 destroyed gives
        // 3/4 = 0.75.
        var percentageBarValue = (float)(MissionController.instance.initialDebrisQuantity-MissionController.instance.debrisDestroyedQuantity)/(float)MissionController.instance.initialDebrisQuantity;
        UIManager.instance.UpdateEnemyShieldHQBar(percentageBarValue);
        enemyHQ.OnShieldWeakened();
    }

    void onWaveSpawnedListener(Wave wave)
    {
        foreach (Wave aWave in MissionController.instance.waves)
        {
            aWave.onWaveSpawned -= onWaveSpawnedListener;
        }

        UIManager.instance.objectiveTimer.isPaused = false;
        MiniGameManager.instance.StartCoroutine(TimerCoroutine());
    }

    /// <summary>
    /// Accumulates MiniGameRealTime.deltaTime each frame until missionDurationSeconds is reached,
    /// then reports a loss.
    /// </summary>
    IEnumerator TimerCoroutine()
    {
        timeSinceStart = 0;
        while (timeSinceStart < MiniGameManager.instance.missionDM.missionDurationSeconds)
        {
            timeSinceStart += MiniGameRealTime.instance.deltaTime;
            yield return null;
        }
        MiniGameManager.instance.GameFinished(MissionResult.LOSE);
    }


    public void CheckWin(InteracterEntity entity)
    {
        MiniGameManager.instance.GameFinished(MissionResult.WIN);
    }
    
    public void CheckLose(InteracterEntity entity)
    {
        MiniGameManager.instance.GameFinished(MissionResult.LOSE);
    }
    
    #region EnemyConfiguration
    public override void ConfigureEnemy(EnemyEntity enemy)
    {
        enemy.SetBehaviour(new ObjectiveEnemyBehaviour());
    }
#endregion
    
   
    
    //Called when opening shop modal
    public override void StoreLivesBeforeConsumable()
    {
        
    }
    
    /// <summary>
    /// Objective maps keep no lives snapshot, so this always returns 0.
    /// </summary>
    public override int GetLivesBeforeConsumable()
    {
        return 0;
    }
    
    //Called when closing shop modal
    public override void SetLives(int lives)
    {
        // Once the mission has finished, the shop cannot change HQ hp; otherwise the given lives
        // become the player HQ's hp.
        if (MissionController.instance.missionFinished)
            return;

        remainingHp = lives;
    }
}
