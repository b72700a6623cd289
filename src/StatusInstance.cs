/*
 * Applies one status to entities inside a radius for a limited time. Init adds a RangeDetector and
 * subscribes to its enter and exit events, and Start handles entities already in range. Entities
 * off the map are parked in entitiesOutsideMap, and Update gives them the status once IsOnMap
 * turns true. entitiesAffectedDictionary maps each entity to the Status it received, so an exit
 * removes exactly that one. After statusDef.duration of MiniGameRealTime, the whole GameObject is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class StatusInstance : MonoBehaviour
{
    public RangeDetector detector;
    private StatusDM statusDef;
    private InteracterEntity casterEntity;
    private Entity.TEAM casterTeam;
    private Dictionary<InteracterEntity, Status> entitiesAffectedDictionary = new Dictionary<InteracterEntity, Status>();
    private SkillDM skillDef;
    private List<CharacterEntity> entitiesOutsideMap;

    public void Init(SkillDM skillDef, StatusDM statusDef, float radius, InteracterEntity casterEntity, Entity.TEAM casterTeam = Entity.TEAM.NONE)
    {
        bool debugging = DebugController.areMiniGameAreaAttackHelpersActive;
        this.casterTeam = casterTeam;
        this.skillDef = skillDef;
        this.statusDef = statusDef;
        this.casterEntity = casterEntity;
        detector = gameObject.AddComponent<RangeDetector>();
        // The third argument is true only when the caster team is ENEMY.
        detector.Configure(radius, debugging, casterTeam == Entity.TEAM.ENEMY);
        detector.onEntityEnter += HandleonEntityEnter;
        detector.onEntityExit += HandleonEntityExit;

        entitiesOutsideMap = new List<CharacterEntity>();

        Start();
    }

    private void HandleonEntityEnter(Entity e)
    {
        CharacterEntity interacter = e as CharacterEntity;
        if (interacter != null && !interacter.IsOnMap())
        {
            entitiesOutsideMap.Add(interacter);
            return;
        }

        // Flying entities get nothing while the caster's current attack is an
        // ArtilleryAttackAction.
        if (casterEntity != null
            && casterEntity.currentAttackAction is ArtilleryAttackAction
            && e.isFlier)
        {
            return;
        }

        ApplyStatus(e);
    }

    private void HandleonEntityExit(Entity e)
    {
        CharacterEntity character = e as CharacterEntity;
        // An entity still in the parking list never got the status, so it is only dropped from the
        // list.
        if (character != null && entitiesOutsideMap.Remove(character)) return;
        UnapplyStatus(e);
    }

    #region Managing status adding and removing
    private void ApplyStatus(Entity e)
    {
        InteracterEntity interacter = e as InteracterEntity;
        if (interacter == null) return;
        // Each entity gets one status: a repeated enter is ignored.
        if (entitiesAffectedDictionary.ContainsKey(interacter)) return;

        if (!ApplyStatusEffectSkillComponent.CanApplyStatusEffectToTarget(casterTeam,
                                                                          interacter,
                                                                          skillDef.scope.skillScopeTeam,
                                                                          statusDef.effect))
            return;

        // AddStatus returns null after a dodge or an unknown id, and that null is still stored, so
        // the entity is not retried while it stays in range.
        entitiesAffectedDictionary.Add(interacter, StatusFactory.instance.AddStatus(interacter, statusDef.id, casterEntity));
    }

    private void UnapplyStatus(Entity e)
    {
        EnemyEntity enemy = e as EnemyEntity;
        if (enemy == null) return;

        if (!entitiesAffectedDictionary.ContainsKey(enemy))
        {
            Log.Warning("Trying to remove an status from an entity that doesn't have it: Status: {0}, Entity: {1}", gameObject.name, e.name);
            return;
        }
        StatusFactory.instance.RemoveStatus(enemy, entitiesAffectedDictionary[enemy]);
        entitiesAffectedDictionary.Remove(enemy);
    }
    #endregion

    public void Start()
    {
        foreach (Entity e in detector.entitiesInRange)
        {
            if (e.IsOnMap())
            {
                ApplyStatus(e);
            }
            else
            {
                // A non-character entity becomes null here and is removed by the next RemoveAll in
                // CheckEntitiesOutsideMap.
                entitiesOutsideMap.Add(e as CharacterEntity);
            }
        }
        StartCoroutine(Destroy());
    }

    void Update()
    {
        CheckEntitiesOutsideMap();
    }

    void CheckEntitiesOutsideMap()
    {
        if (entitiesOutsideMap == null || entitiesOutsideMap.Count == 0) return;

        // Dead or destroyed entries are dropped before IsOnMap is called on them.
        entitiesOutsideMap.RemoveAll(w => w == null || (w != null && w.deadFlag));

        // Entities that reached the map are collected first and removed after the loop, because
        // removing inside the indexed loop would shift the remaining entries.
        List<CharacterEntity> entitiesOnMap = new List<CharacterEntity>();
        for (int i = 0, count = entitiesOutsideMap.Count; i < count; i++)
        {
            if (entitiesOutsideMap[i].IsOnMap())
            {
                ApplyStatus(entitiesOutsideMap[i]);
                entitiesOnMap.Add(entitiesOutsideMap[i]);
            }
        }

        if (entitiesOnMap != null && entitiesOnMap.Count > 0)
        {
            for (int i = 0, count = entitiesOnMap.Count; i < count; i++)
            {
                entitiesOutsideMap.Remove(entitiesOnMap[i]);
            }
        }
    }

    #region COROUINES
    IEnumerator Destroy()
    {
        // Waits on MiniGameRealTime, not Unity time, before destroying the object.
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(statusDef.duration));
        Destroy(gameObject);
    }
    #endregion
}
