/*
 * Periodically puts a death mark on a random living hero by casting a neutral skill on it.
 * Initialize hooks every wave's spawn event. Each spawn looks up the scenario config for the
 * upcoming wave number and the current bracket, and from it sets the cooldown and the skill to
 * cast, creating the skill object or replacing it when the id changes. A single coroutine, started
 * on the first successful config, waits out the cooldown, picks a target, casts the skill and
 * records the status ids it applies, then waits until that target dies before marking again.
 * RemoveDeathMark strips those recorded statuses from the marked hero.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using System.Linq;

public class EventArenaDeathMarkController : DisposableSingleton<EventArenaDeathMarkController>, IEventArenaBaseController
{
    HeroEntity deathMarkTarget;
    /// <summary>
    /// Status ids gathered from the skill's effects at cast time, which RemoveDeathMark uses to
    /// find what to strip.
    /// </summary>
    List<string> deathMarkTargetStatus;
    Skill deathMarkSkill;
    /// <summary>
    /// Zero or less holds the coroutine idle; every failed config lookup sets it to zero.
    /// </summary>
    float deathMarkCooldown;
    /// <summary>
    /// Stops later waves from starting a second coroutine when they update the config.
    /// </summary>
    bool isRunning;

    public void Initialize()
    {
        deathMarkTargetStatus = new List<string>();
        deathMarkCooldown = 0;
        isRunning = false;

        foreach (Wave wave in MissionController.instance.waves)
        {
            wave.onWaveSpawned += BeginDeathMarking;
        }
    }

    public void End()
    {
        foreach (Wave wave in MissionController.instance.waves)
        {
            wave.onWaveSpawned -= BeginDeathMarking;
        }
    }

    void BeginDeathMarking(Wave wave)
    {
        wave.onWaveSpawned -= BeginDeathMarking;

        // wavesSpawned + 1 is used as the wave number: with 2 waves already counted, the config
        // with waveCount 3 is picked, and only the first match is used if several share a count.
        var scenarioDM = ClientDataModel.current.scenarioFeaturesConfigsDM.Values.Where(c => c.waveCount == MissionController.instance.wavesSpawned + 1).FirstOrDefault();
        if (scenarioDM == null)
        {
            Log.Warning("EventArenaDeathMarkController: Couldn't find config for wave number = {0}", MissionController.instance.wavesSpawned + 1);
            deathMarkCooldown = 0;
            return;
        }

        var currentBracket = (Bracket) SWTDEventManager.instance.currentBracket;
        var bracketDM = scenarioDM.bracketsConfig.Where(bc => bc.bracket == currentBracket).FirstOrDefault();
        if (bracketDM == null)
        {
            Log.Warning("EventArenaDeathMarkController: Couldn't find config for bracket = {0}", currentBracket);
            deathMarkCooldown = 0;
            return;
        }
        
        // A non-positive cooldown in config turns marking off for this wave without ending the
        // coroutine, which idles until a later wave sets a positive value.
        if (bracketDM.deathMarkCooldown <= 0)
        {
            deathMarkCooldown = 0;
            return;
        }

        var skillDM = ClientDataModel.current.skillsDM.TryGetValue(bracketDM.deathMarkSkillId);
        if (skillDM == null)
        {
            Log.Warning("EventArenaDeathMarkController: Couldn't find skill = {0}", bracketDM.deathMarkSkillId);
            deathMarkCooldown = 0;
            return;
        }
        
        if (deathMarkSkill == null)
        {
            CreateDeathMarkSkill(skillDM);
        }
        else if (deathMarkSkill.datamodel.id != skillDM.id)
        {
            // Swapping skills destroys the old skill object before a new one is attached under
            // this transform.
            Destroy(deathMarkSkill.gameObject);
            CreateDeathMarkSkill(skillDM);
        }

        deathMarkCooldown = bracketDM.deathMarkCooldown;
        
        if (!isRunning)
        {
            isRunning = true;
            StartCoroutine(BeginDeathMarkingCoroutine());
        }
    }

    void CreateDeathMarkSkill(SkillDM skillDM)
    {
        GameObject skillGO = new GameObject();
        skillGO.transform.parent = transform;

        deathMarkSkill = SkillFactory.instance.AttachSkill(skillGO, skillDM);
        // Cast as neutral and, when the scope is a LastScopeSkillComponent, set to ignore the
        // interacter entity.
        deathMarkSkill.casterTeam = Entity.TEAM.NEUTRAL;
        var skillScope = deathMarkSkill.scope as LastScopeSkillComponent;
        if (skillScope != null)
        {
            skillScope.ignoreInteracterEntity = true;
        }
    }

    IEnumerator BeginDeathMarkingCoroutine()
    {
        // The loop ends when the mission finishes or no heroes are counted; isRunning stays true
        // afterwards, so no new coroutine is started.
        while (!MissionController.instance.missionFinished && EntityFactory.instance.heroesCounter > 0)
        {
            while (deathMarkCooldown <= 0)
            {
                yield return null;
            }
            yield return StartCoroutine(MiniGameRealTime.instance.Wait(deathMarkCooldown));

            // A wave spawn during the wait may zero the cooldown, in which case this cast is
            // skipped.
            if (deathMarkCooldown <= 0 || MissionController.instance.missionFinished)
            {
                continue;
            }

            // Dead heroes get weight 0, so only living heroes can be picked; a null result goes
            // back to waiting on the cooldown.
            deathMarkTarget = EntityFactory.instance.heroes.Random(h => h.deadFlag ? 0 : 1);
            if (deathMarkTarget == null)
            {
                Log.Warning("Failed to add death mark. Resetting cooldown");
                continue;
            }

            Singleton<DynamicTutorialsState>.instance.CheckStepById(ClientDataModel.current.arenaControlVarsDM.dynamicTutorialDeathMark);

            deathMarkSkill.skillParams = new SkillParams(deathMarkTarget);
            deathMarkSkill.interacterEntity = deathMarkTarget;
            deathMarkSkill.Execute();

            foreach (var effectDM in deathMarkSkill.datamodel.effectList)
            {
                // Ids are appended on every cast and cleared only by RemoveDeathMark.
                deathMarkTargetStatus.AddRange(effectDM.statusIds);
            }

            // No new mark is placed while the current target lives; RemoveDeathMark setting the
            // target to null also ends this wait.
            while (deathMarkTarget != null && !deathMarkTarget.deadFlag)
            {
                yield return null;
            }
        }
    }

    public void RemoveDeathMark(HeroEntity entity)
    {
        // Compares the marked hero's interacter id with the given hero's champion id; any other
        // hero is ignored.
        if (deathMarkTarget == null || deathMarkTarget.interacterDM.interacterId != entity.championDM.id)
        {
            return;
        }

        foreach (var statusId in deathMarkTargetStatus)
        {
            var status = deathMarkTarget.statusList.Find(s => s.datamodel.id == statusId);
            if (status != null)
            {
                StatusFactory.instance.RemoveStatus(deathMarkTarget, status);
            }
        }

        deathMarkTargetStatus.Clear();
        deathMarkTarget = null;
    }
}
