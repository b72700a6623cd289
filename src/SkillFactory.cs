/*
 * Creates, upgrades and removes Skill components on entities, and shows countdown counters for
 * effects. ConfigureSkill gives each skill its own GameObject, named after the skill id and
 * parented under the entity's skills container. RemoveSkill searches that same container by data
 * model id, which lets UpgradeSkill swap one skill for another. Trigger components read
 * skillActivationPrefab from here when a hero fires a skill.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class SkillFactory : DisposableSingleton<SkillFactory>
{
    private const string DEFAULT_NO_NAME_SKILL = "default_skill";

    public GameObject skillActivationPrefab;

    public GameObject effectCounterPrefab; //Counter showed on entity while being affected by an effect

    public void CreateCounterGameObject(InteracterEntity entity, float counterTimeOut, SkillEffectTimerController.ConfigureType configureType)
    {
        // The coroutine runs on the entity itself, so it stops if the entity's object is destroyed
        // or disabled.
        entity.StartCoroutine(CreaterCounterGameObject(entity, counterTimeOut, configureType));
    }

    private IEnumerator CreaterCounterGameObject(InteracterEntity entity, float counterTimeOut, SkillEffectTimerController.ConfigureType configureType)
    {
        if(entity == null || entity.entityPrefabBehaviour == null)
        {
            Log.Error("SkillFactory.CreaterCounterGameObject null reference (1)");
            yield break;
        }

        // Entities without a particles container get no counter, and nothing is logged.
        if(entity.entityPrefabBehaviour.particlesContainer == null)
            yield break;

        float startTime = Singleton<MiniGameRealTime>.instance.time;

        // An existing counter is reconfigured instead of a second one being created.
        SkillEffectTimerController timerController = entity.entityPrefabBehaviour.particlesContainer.GetComponentInChildren<SkillEffectTimerController>();
    
        if(timerController != null)
        {
            var elapsedTime = Singleton<MiniGameRealTime>.instance.time - startTime;

            if(configureType == SkillEffectTimerController.ConfigureType.UpdateLatest)
            {
                timerController.Configure(counterTimeOut - elapsedTime, SkillEffectTimerController.ConfigureType.UpdateLatest);
            }
            timerController.Configure(counterTimeOut - elapsedTime, SkillEffectTimerController.ConfigureType.Stack);

            yield break;
        }

        // Otherwise a new counter is loaded asynchronously under the particles container.
        var asyncResult = Singleton<AssetFactory>.instance.LoadAsset(
            new AssetFactory.AssetFactoryParams 
            { 
                prefabGameObject = effectCounterPrefab, 
                timeForSelfDestruct = -1,
                parent = entity.entityPrefabBehaviour.particlesContainer.transform
            }
        );

        yield return entity.StartCoroutine(asyncResult.WaitForCompletition());

        // If the load did not finish, the entity is left without a counter.
        if( !asyncResult.isDone ) 
            yield break;

        timerController = asyncResult.value.Prefab.GetComponent<SkillEffectTimerController>();

        if(timerController != null)
        {
            var playerForceSide = DisposableSingleton<CharacterDisplayFactory>.instance != null ? DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide : ForceSide.NONE;
            // The counter's colour follows the entity's team relative to the player's side; NONE
            // is used when no CharacterDisplayFactory exists.
            timerController.gameObject.SetForceSide(ForceUtility.GetForceSideByEntityTeam(entity.team, playerForceSide));

            // Load time is subtracted from the timeout: a 5-second effect whose counter took 0.4
            // seconds to load counts down from 4.6.
            var elapsedTime = Singleton<MiniGameRealTime>.instance.time - startTime;
            timerController.Configure(counterTimeOut - elapsedTime, SkillEffectTimerController.ConfigureType.Stack);
        }
    }

    public Skill AttachSkill(GameObject go, SkillDM dm)
    {
        // Unlike CreateSkill, this adds the skill to the given object itself, with no owner entity
        // set.
        Skill skill = go.AddComponent<Skill>();
        skill.Init(dm);
        return skill;
    }

    public Skill CreateSkill(InteracterEntity c)
    {
        // The default skill is named by DEFAULT_NO_NAME_SKILL and initialised with no data model.
        // It is null, and so not initialised, when the entity lacks a skills container.
        Skill skill = ConfigureSkill(c, DEFAULT_NO_NAME_SKILL);
        if(skill != null)
        {
            skill.Init();
        }
        return skill;
    }

    public Skill CreateSkill(InteracterEntity c, SkillDM datamodel)
    {
        Skill skill = ConfigureSkill(c, datamodel.id);
        skill.Init(datamodel); 
        return skill;
    }

    private Skill ConfigureSkill(InteracterEntity c, string skillId)
    {
        Skill skill = null;

        // Requires the entity, its prefab behaviour and its skills container; otherwise it logs a
        // warning and returns null.
        if (c != null && c.entityPrefabBehaviour != null && c.entityPrefabBehaviour.skills != null)
        {
            GameObject newSkillGameObject = new GameObject(skillId);
            skill = newSkillGameObject.AddComponent<Skill>();

            // Parenting the skill under the skills container is what lets RemoveSkill find it
            // later.
            newSkillGameObject.transform.parent = c.entityPrefabBehaviour.skills.transform;
            skill.interacterEntity = c;
            skill.interacterDM = c.interacterDM;

            if(c != null)
                skill.casterTeam = c.team;
        }
        else
        {
            Log.Warning(this,"Entity {0} doesn't have any skills or aren't asigned to. [entityPrefabBehavior.skills is null]", c != null ? c.name : "null");
        }

        return skill;
    }

    public Skill UpgradeSkill(InteracterEntity c,SkillDM oldSkill, SkillDM newSkill)
    {
        // Object.Destroy is deferred to the end of the frame, so the old skill's object still
        // exists alongside the new one until then.
        RemoveSkill(c,oldSkill);

        Skill skill = ConfigureSkill(c, newSkill.id);
        // Init is given newSkill, so this path passes the new data model to the
        // skill.
        skill.Init(newSkill);
        
        return skill;
    }

    public void RemoveSkill(InteracterEntity c,SkillDM skillDefToRemove)
    {
        if(c == null || c.entityPrefabBehaviour == null || c.entityPrefabBehaviour.skills == null)
        {
            Log.Warning("SkillFactory.RemoveSkill not possible to remove skills from null references.");
            return;
        }

        // GetComponentsInChildren without arguments skips inactive objects, so only active skills
        // are found.
        var skillsCollection = c.entityPrefabBehaviour.skills.GetComponentsInChildren<Skill>();
        
        if(skillsCollection == null || skillsCollection.Length == 0)
        {
            Log.Debug("This gameobject [{0}] doesn't have skills to remove", c.gameObject.name);
            return;
        }
        
        foreach(var skill in skillsCollection)
        {
            if(skill == null)
                continue;
            
            // Every skill with a matching id is removed, not only the first, and matching uses the
            // id alone.
            if(skill.datamodel.id == skillDefToRemove.id)
            {
                Log.Debug("GameObject {0} is going to be destroyed by SkillFactory",skill.gameObject.name);
                Object.Destroy(skill.gameObject);
            }
        }
    }
}
