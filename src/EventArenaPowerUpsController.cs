/*
 * Drops arena power-ups into booster spawn points on a random timer. Initialize reads the drop
 * timing and builds a remaining-drops table from each power-up's dropCap. It then configures every
 * BoosterSpawnPoint under the map, inactive ones included, and subscribes to mission start, arena
 * timer completion and special-wave spawn. Mission start launches the drop coroutine and timer
 * completion stops all coroutines. A special wave removes arena-timer power-ups from the table and
 * launches the coroutine again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventArenaPowerUpsController : DisposableSingleton<EventArenaPowerUpsController>, IEventArenaBaseController
{
	/// <summary>
	/// Powerups available for drop in current mission
	/// </summary>
	private Dictionary<string, ArenaPowerUpDM> arenaPowerUps;

    public BoosterSpawnPoint[] activeBoosters;

    private static int MAX_ACTIVE_BOOSTERS = 3;

	private float minTimeToSpawn;
	private float maxTimeToSpawn;

	/// <summary>
	/// Holds each powerup and the times it can be dropped
	/// </summary>
	private Dictionary<ArenaPowerUpDM, int> powerUpDrops;

	//---------------------------------------------------------------------------------------------

	public void Initialize()
	{
		minTimeToSpawn = ClientDataModel.current.arenaControlVarsDM.minPowerUpDropTime;
		maxTimeToSpawn = ClientDataModel.current.arenaControlVarsDM.maxPowerUpDropTime;

		arenaPowerUps = ClientDataModel.current.arenaPowerUpsDM;
		powerUpDrops = new Dictionary<ArenaPowerUpDM, int>();
		foreach (var powerUpDef in arenaPowerUps.Values)
		{
			// A count of -1 means unlimited drops. Positive counts go down by one on each drop.
			powerUpDrops[powerUpDef] = powerUpDef.dropCap;
		}

        // get all boosters in the game map and configure them with booster specific info
		activeBoosters = DisposableSingleton<MissionController>.instance.map.GetComponentsInChildren<BoosterSpawnPoint>(true);
        if (activeBoosters != null && activeBoosters.Length > 0)
        {
            for (int i = 0; i < activeBoosters.Length; i++)
            {
                activeBoosters[i].Configure();
            }
        }

		DisposableSingleton<EventArenaMissionController>.instance.onMissionStarted += HandleonMissionStarted;

		DisposableSingleton<EventArenaTimerController>.instance.onArenaTimerCompleted += HandleonArenaTimerCompleted;
		DisposableSingleton<MiniGameManager>.instance.specialWaveManager.onSpecialWaveSpawned += HandleonSpecialWaveSpawned;
	}

	private void HandleonArenaTimerCompleted(EventArenaTimerController.TimerType timerType)
	{
		End();
	}

	private void HandleonSpecialWaveSpawned(string waveId)
	{
		// Keys are copied to a list so values can be overwritten inside the loop without
		// enumerating the live dictionary.
		var powerUpsTriggeredBySpecialWave = new List<ArenaPowerUpDM>(powerUpDrops.Keys);
		foreach (var powerUpDef in powerUpsTriggeredBySpecialWave)
		{
			SkillDM skillDm = ClientDataModel.current.skillsDM.TryGetValue(powerUpDef.skillId);
			if (skillDm != null && skillDm.scope.skillScopeType == SkillScopeType.MINIGAME_VALUE_ARENA_TIMER)
			{
				powerUpDrops[powerUpDef] = 0;
			}
		}

		// Re-Start
		StartCoroutine(PowerUpsDropCoroutine());
	}

	public void End()
	{
		// Stop powerup dropping
		StopAllCoroutines();
	}

	private void HandleonMissionStarted()
	{
		StartCoroutine(PowerUpsDropCoroutine());
	}

	private IEnumerator PowerUpsDropCoroutine()
	{
		// The shared booster counter is reset each time the loop starts. The loop then waits while
		// that counter is at MAX_ACTIVE_BOOSTERS (3) or more.
		BoosterSpawnPoint.activeBoostersQuantity = 0;

		while (true)
		{
			while (BoosterSpawnPoint.activeBoostersQuantity >= MAX_ACTIVE_BOOSTERS)
			{
				yield return null;
			}

			float nextTimeToSpawn = UnityEngine.Random.Range(minTimeToSpawn, maxTimeToSpawn);
			yield return StartCoroutine(MiniGameRealTime.instance.Wait(nextTimeToSpawn));

			// Inactive boosters get weight 1 and active ones 0. The result is still checked for
			// null and isActive before use, and a miss just leads to another wait.
			var availableBooster = activeBoosters.Random(booster => !booster.isActive ? 1 : 0);
			if(availableBooster != null && !availableBooster.isActive)
			{
				KeyValuePair<ArenaPowerUpDM, int> nextPowerUp = powerUpDrops.Random(
					(powerUpDef) =>
					{
						bool canDrop = powerUpDef.Value == -1 || powerUpDef.Value > 0;
						return canDrop ? powerUpDef.Key.weight : 0;
					});

				// Picking an entry with no drops left ends the loop for good, until a special wave
				// restarts it.
				if(nextPowerUp.Value != -1 && nextPowerUp.Value <= 0)
				{
					break;
				}

				availableBooster.SetPowerUp(nextPowerUp.Key);

				if (nextPowerUp.Value > 0)
				{
					powerUpDrops[nextPowerUp.Key] --;
				}
			}
		}
    }
}
