/*
 * Runs a mortar that periodically targets a random hero: a mark prefab appears under the hero, and
 * after timeToShoot seconds a neutral skill is cast at the mark's position. On mission start it
 * hooks every wave's spawn, takes the bracket from the first wave's arena config, and applies the
 * first wave's settings at once. Each wave's scenario config for that bracket sets the cooldown
 * and may swap the skill. SetNewSkill rebuilds the skill object while pausing the mortar, and
 * StartMortar is the firing loop, guarded by a loop id so that a newly started loop ends the older
 * one.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class EventArenaMortarController : DisposableSingleton<EventArenaMortarController>, IEventArenaBaseController
{
    public GameObject           mortarMarkPrefab;

    EventArenaMortarMarkController  currentMarkInstance;

    SkillDM  currentSkillDM;
    Skill    currentSkillInstance;

    /// <summary>
    /// Seconds between shots, replaced by each wave's mortarCooldown.
    /// </summary>
    public float    currentMortarCoolDown   = 5f;
    /// <summary>
    /// Seconds between showing the mark and firing, also passed to the mark's animation.
    /// </summary>
    public float    timeToShoot             = 3;

    Bracket currentBracket;

    /// <summary>
    /// Cleared by End, by a wave with no mortar, or when SetNewSkill finds no skill; SetNewSkill
    /// sets it again and restarts the loop.
    /// </summary>
    bool mortarEnabled = true;
    /// <summary>
    /// Set while SetNewSkill replaces the skill, so the loop waits before casting.
    /// </summary>
    bool mortarPaused;
    /// <summary>
    /// Incremented by each StartMortar; a running loop that sees a newer id exits.
    /// </summary>
    int  mortarLoopId;

    public void Initialize()
    {
        DisposableSingleton<EventArenaMissionController>.instance.onMissionStarted += HandleonMissionStarted;
    }

    public void End()
    {
        mortarEnabled = false;
    }

    void HandleonMissionStarted()
    {
        SubscribeToAllWaveSpawnEvents();
        
        StartCoroutine(SetNewSkill());
        
        StartCoroutine(StartMortar());
    }

    void SubscribeToAllWaveSpawnEvents()
    {
        List<Wave> waves = MissionController.instance.waves;

        if (waves != null)
        {
            for (int i = 0, size = waves.Count; i < size; i++)
            {
                waves[i].onWaveSpawned += HandleonWaveSpawned;
            }
        }

        ArenaWaveDM arenaWaveDM = ClientDataModel.current.arenaWaveConfigsDM.TryGetValue(waves[0].waveDM.id);
        if (arenaWaveDM == null)
        {
            Log.Error(this, "Unable to set default arena bracket, waveId not found in datamodel: {0}.\n Setting BRONZE bracket as default", waves[0].waveDM.id);
        }

        // Falls back to BRONZE when the first wave has no arena config, so later lookups still
        // have a bracket.
        currentBracket = arenaWaveDM != null ? arenaWaveDM.bracket : Bracket.BRONZE;
        // Applies the first wave's settings immediately; the handler also unhooks itself from that
        // wave.
        HandleonWaveSpawned(waves[0]);
    }

    void HandleonWaveSpawned(Wave obj)
    {
        obj.onWaveSpawned -= HandleonWaveSpawned;

        var wavesCount = MissionController.instance.wavesSpawned;
        // The current wavesSpawned value itself is matched against waveCount.
        var currentScenario = ClientDataModel.current.scenarioFeaturesConfigsDM.Values.Where(w=> w.waveCount == MissionController.instance.wavesSpawned).FirstOrDefault ();
        if (currentScenario == null){
            return;
        }

        var currentBracketDM = currentScenario.bracketsConfig.Where(w => w.bracket == currentBracket).FirstOrDefault();
        if (currentBracketDM == null)
        {
            return;
        }

        // A zero cooldown or empty skill id turns the mortar off; a later wave turns it back on
        // only if its skill id differs from the current one, since only a change reaches
        // SetNewSkill.
        if (currentBracketDM.mortarCooldown == 0 || string.IsNullOrEmpty(currentBracketDM.mortarSkillId))
        {
            mortarEnabled = false;
            return;
        }

        currentMortarCoolDown = currentBracketDM.mortarCooldown;

        SkillDM skillDM = ClientDataModel.current.skillsDM.TryGetValue(currentBracketDM.mortarSkillId);

        if (skillDM == null)
        {
            Log.Warning("Unable to set new skill for mortar -> waveCount: {0}, skillId missing: {1}.\n current skillId: {2} ", wavesCount, currentBracketDM.mortarSkillId, currentSkillDM != null ? currentSkillDM.id : null);
            return;
        }
        // Same skill as before: only the cooldown changes.
        if (currentSkillDM != null && skillDM.id.Equals(currentSkillDM.id))
        {
            return;
        }

        currentSkillDM  = skillDM;

        StartCoroutine(SetNewSkill());
    }

    IEnumerator SetNewSkill()
    {
        mortarPaused = true;
        if (currentSkillDM == null)
        {
            mortarEnabled = false;
            yield break;
        }

        if (currentSkillInstance != null)
        {
            // The old skill's coroutines are stopped, and a frame passes both before and after its
            // object is destroyed.
            currentSkillInstance.StopAllCoroutines();
            yield return null;
            Destroy(currentSkillInstance.gameObject);
            yield return null;
        }

        GameObject newSkillGo = new GameObject("mortarSkill:_" + currentSkillDM.id);
        gameObject.transform.MakeChild(newSkillGo.transform);
        currentSkillInstance = SkillFactory.instance.AttachSkill(newSkillGo, currentSkillDM);
        currentSkillInstance.casterTeam = Entity.TEAM.NEUTRAL;
        // The initial target is the origin; each shot replaces it with the mark's position.
        currentSkillInstance.skillParams = new SkillParams(Vector2.zero);

        yield return null;

        // Restarts the loop if the mortar had been turned off, for example by a wave without a
        // mortar.
        if (!mortarEnabled)
        {
            mortarEnabled = true;
            StartCoroutine(StartMortar());
        }

        mortarPaused = false;
    }
    IEnumerator StartMortar()
    {
        bool markAssetLoaded;
        int loopId = ++mortarLoopId;

        while (mortarEnabled && loopId == mortarLoopId)
        {
            yield return StartCoroutine(MiniGameRealTime.instance.Wait(currentMortarCoolDown));

            // A newer loop started during the wait takes over.
            if (loopId != mortarLoopId)
            {
                yield break;
            }

            // A null result skips this shot and waits another cooldown.
            HeroEntity markedEntity = EntityFactory.instance.heroes.GetRandomElement();

            if (markedEntity == null)
            {
                Log.Debug(this, "No alive heroes found... aborting attack ...");
                continue;
            }

            if (currentMarkInstance == null)
            {
                markAssetLoaded = false;
                // The mark prefab is loaded once and reused, and the loop waits until the load
                // callback has stored it.
                AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams
                {
                    parent = gameObject.transform,
                    prefabGameObject = mortarMarkPrefab,
                    timeForSelfDestruct = -1,
                }, delegate(PrefabProxy result) { currentMarkInstance = result.Prefab.GetComponent<EventArenaMortarMarkController>(); markAssetLoaded = true; });

                while (!markAssetLoaded)
                {
                    yield return null;
                }
            }

            Singleton<DynamicTutorialsState>.instance.CheckStepById(ClientDataModel.current.arenaControlVarsDM.dynamicTutorialMortar);
            currentMarkInstance.transform.position = markedEntity.position2D.GetEntityPosition3D();
            // Scaled to the skill scope's diameter: radius 1.5 gives a 3 by 3 mark.
            currentMarkInstance.transform.localScale = new Vector3(currentSkillDM.scope.radius * 2, currentSkillDM.scope.radius * 2, 1);
            currentMarkInstance.StartMark(timeToShoot);
            yield return StartCoroutine(MiniGameRealTime.instance.Wait(timeToShoot));

            // Holds the shot while SetNewSkill swaps the skill, then fires with the new instance.
            while (mortarPaused)
            {
                yield return null;
            }

            currentSkillInstance.skillParams = new SkillParams(currentMarkInstance.transform.position);
            currentSkillInstance.Execute();
            currentMarkInstance.StopMark();
        }
    }
}
