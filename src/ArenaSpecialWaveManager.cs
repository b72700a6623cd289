/*
 * Runs the arena's special challenge wave and decides when the mission is won.
 * CreateSpecialWaveCoroutine subscribes ConfigureSpecialWaveEnemy to enemy spawns, sends the
 * current enemies into retreat and waits for the field to empty. It then builds and spawns the
 * special wave. Each configured enemy reports its death to SpecialWaveEnemyDeathHandler, which
 * pays out coins and calls CheckSpecialWaveFinished. The counters and wasSpecialWaveCreated come
 * from SpecialWaveManager.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class ArenaSpecialWaveManager : SpecialWaveManager
{
    private void ConfigureSpecialWaveEnemy(EnemyEntity enemy)
    {
        // Hooking onDeath here is what later routes each kill into the win check.
        enemy.onDeath += SpecialWaveEnemyDeathHandler;
        DisposableSingleton<MiniGameManager>.instance.ruleBook.ConfigureEnemy(enemy);

        if(enemy.createdFromSkill)
            specialWaveEnemiesCreatedFromSkill++;
    }

    private void SpecialWaveEnemyDeathHandler(InteracterEntity interacter)
    {
        EnemyEntity enemy = interacter as EnemyEntity;
        specialWaveEnemiesKilled++;
        DisposableSingleton<Wallet>.instance.Deposit(enemy.coinDrop);

        // Enemies that spawn others on death skip the check, because their offspring are still on
        // the field; the check runs when those die.
        if(!enemy.SpawnsEnemyOnDeath())
            CheckSpecialWaveFinished();
    }

    public override void CheckSpecialWaveFinished()
    {
        Log.Debug("ArenaSpecialWaveManager.CheckSpecialWaveFinished()");

        // A win needs all three conditions: no pending waves, no enemy-team character left, and
        // the current wave marked done. If any one fails, the method returns without a result.
        if(DisposableSingleton<MissionController>.instance.HasPendingWaves())
            return;

        if(DisposableSingleton<EntityFactory>.instance.characters.Find((CharacterEntity c) => c.team == Entity.TEAM.ENEMY) != null)
            return;

        if(!DisposableSingleton<MissionController>.instance.currentWave.isDone)
        {
            return;
        }
        
        DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.WIN);
    }

    public override IEnumerator CreateSpecialWaveCoroutine()
    {
        Log.Debug("ArenaSpecialWaveManager.CreateSpecialWaveCoroutine()");
        DisposableSingleton<EntityFactory>.instance.OnEnemySpawned += ConfigureSpecialWaveEnemy;
        
        var model = DisposableSingleton<MiniGameManager>.instance.model;
        
            // If the id is missing or absent from wavesDM, the coroutine ends but still notifies
            // listeners, with null as the wave id.
            if(string.IsNullOrEmpty(model.specialWaveId) || !model.missionDefinition.wavesDM.ContainsKey(model.specialWaveId))
            {
                Log.Debug("ArenaSpecialWaveManager.CreateSpecialWaveCoroutine() calling TriggerOnSpecialWaveSpawned with null because there's no special wave");
                TriggerOnSpecialWaveSpawned(null);
                yield break;
            }

            foreach(var character in DisposableSingleton<EntityFactory>.instance.characters)
            {
                if(character is EnemyEntity)
                {
                    EnemyEntity enemy = character as EnemyEntity;
                    enemy.Retreat();
                }
            }

            // Polls once per frame until the factory's enemy count reaches zero.
            while(DisposableSingleton<EntityFactory>.instance.enemiesCounter > 0)
            {
                yield return null;
            }
            
            // There is a one-second pause after the field clears, then four more seconds while the
            // special-wave animation plays, before the wave spawns.
            yield return new WaitForSeconds(1);

            var specialWave = DisposableSingleton<MissionController>.instance.CreateSpecialChallengeWave(model.missionDefinition.wavesDM[model.specialWaveId], model.missionDefinition.subWavesDM);

            DisposableSingleton<UIManager>.instance.ShowSpecialWaveAnim();
            yield return new WaitForSeconds(4);

            specialWave.Spawn();

            // The flag is set before listeners hear the spawned wave's id.
            wasSpecialWaveCreated = true;
            TriggerOnSpecialWaveSpawned(specialWave.waveDM.id);
    }
}
