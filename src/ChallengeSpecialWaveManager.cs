using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Any logic related with the challenge (arena) special wave must be added here
/// </summary>
public class ChallengeSpecialWaveManager : SpecialWaveManager
{
    /// <summary>
    /// If all the enemies and sub waves have been defeated, then, the arena mission is a won and we trigger the victory
    /// </summary>
    public override void CheckSpecialWaveFinished()
    {
        Log.Debug("ChallengeSpecialWaveManager.CheckSpecialWaveFinished()");
        // Sub-waves still queued mean the arena is not over yet, even if no enemy is alive right
        // now.
        if (DisposableSingleton<MissionController>.instance.HasPendingWaves())
        {
            return;
        }

        // Any living enemy-team character blocks victory, including enemies spawned by another
        // enemy's death.
        if (DisposableSingleton<EntityFactory>.instance.characters.Find(c => c.team == Entity.TEAM.ENEMY) != null)
        {
            return;
        }

        // Victory is only declared once the current wave reports done. If it is not done, nothing
        // happens here and a later death or escape must call this again.
        if (DisposableSingleton<MissionController>.instance.currentWave.isDone)
        {
            DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.WIN);
        }
    }
    
    private void SpecialWaveEnemyDeathHandler(InteracterEntity interacter)
    {
        EnemyEntity enemy = interacter as EnemyEntity;
        // The kill counter and coin drop are applied before the finish check, so a winning kill
        // still pays out.
        specialWaveEnemiesKilled += 1;
        // The cast assumes only enemies raise this event. Any other interacter would make enemy
        // null here.
        DisposableSingleton<Wallet>.instance.Deposit(enemy.coinDrop);

        // If this enemy does not spawn enemies (sub wave) then, check the end of the sub wave
        if (!enemy.SpawnsEnemyOnDeath())
        {
            // Enemies that spawn others on death skip the check, because their children are not
            // yet in the factory list and the wave would look empty.
            CheckSpecialWaveFinished();
        }
    }
    
    private void SpecialWaveEnemyEscapedHandler(InteracterEntity interacter)
    {
        // An escape counts against the special wave, but the mission can still end in a win once
        // everything is cleared.
        didSpecialWaveEscaped = true;
        CheckSpecialWaveFinished();
    }

    private void ConfigureSpecialWaveEnemy(EnemyEntity enemy)
    {
        // Subscribe to the enemy events
        enemy.onDeath += SpecialWaveEnemyDeathHandler;
        // Hooked on every enemy spawned while subscribed, so sub-wave enemies get the same death
        // and escape handling as the main wave.
        enemy.onEscape += SpecialWaveEnemyEscapedHandler;
        // Hook the new entity into the twist/golden enemy/critical system
        DisposableSingleton<MiniGameManager>.instance.ruleBook.ConfigureEnemy(enemy);
        
        if (enemy.createdFromSkill)
        {
            // Skill-created enemies are counted separately from kills for the win or loss
            // decision.
            specialWaveEnemiesCreatedFromSkill += 1;
        }
    }

    /// <summary>
    /// Creates the challenge arena special wave with its sub waves
    /// </summary>
    public override IEnumerator CreateSpecialWaveCoroutine()
    {
        Log.Debug("ChallengeSpecialWaveManager.CreateSpecialWaveCoroutine()");
        // Subscribed before any spawn so no enemy of the special wave misses its handlers. It is
        // never unsubscribed here.
        DisposableSingleton<EntityFactory>.instance.OnEnemySpawned += ConfigureSpecialWaveEnemy;
        
        MiniGameSceneController.Model model = DisposableSingleton<MiniGameManager>.instance.model;
        // If there is no special wave, we consider that has escaped
        if (string.IsNullOrEmpty(model.specialWaveId) || !model.missionDefinition.wavesDM.ContainsKey(model.specialWaveId))
        {
            // A missing or unknown special wave id ends the mission at once as a win, with the
            // escape flag set.
            didSpecialWaveEscaped = true;
            DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.WIN);
            yield break;
        }

        // One second of delay before the wave is built. The banner then gets four seconds before
        // the wave spawns.
        yield return new WaitForSeconds(1f);
        // Create the wave
        Wave specialWave = DisposableSingleton<MissionController>.instance.CreateSpecialChallengeWave(
            model.missionDefinition.wavesDM[model.specialWaveId]
            , model.missionDefinition.subWavesDM
        );
        // Show the special wave spawned banner
        DisposableSingleton<UIManager>.instance.ShowSpecialWaveAnim();
        // Wait for banner to be shown
        yield return new WaitForSeconds(4f);
        // Spawn the special wave
        specialWave.Spawn();
        // Set only after the spawn, so a mission ending during the delays sees the wave as not
        // created.
        wasSpecialWaveCreated = true;
        // Trigger the on special wave spawned handler
        TriggerOnSpecialWaveSpawned(specialWave.waveDM.id);
    }
}
