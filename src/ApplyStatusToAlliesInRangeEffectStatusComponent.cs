/*
 * Grants a list of statuses to characters inside a radius around this object and takes them away
 * again on exit or when this component is destroyed. Execute reads the status ids and the radius
 * from the effect data and adds a RangeDetector. It handles the entities already in range, then
 * subscribes to the detector's enter and exit events. A dictionary keyed by entity records the
 * Status objects added to each one, so exit and OnDestroy remove exactly those. Init must run
 * before Execute, because it creates that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApplyStatusToAlliesInRangeEffectStatusComponent : EffectStatusComponent
{
    /// <summary>
    /// Per-entity list of the Status instances this component added. HandleEntityExit and OnDestroy
    /// use it to undo exactly what was applied.
    /// </summary>
    private Dictionary<Entity, List<Status>> usersWithStatus;
    private string[] statusList;
    private RangeDetector detector;
    private Entity.TEAM currentTeam;

    public override void Init()
    {
        // Created before base.Init, so the dictionary exists before any enter or exit callback can
        // reach it.
        this.usersWithStatus = new Dictionary<Entity, List<Status>>();
        base.Init();
    }

    public override void Execute()
    {
        this.statusList = this.status.datamodel.effect.statusIds;

        if (this.statusList == null || this.statusList.Length == 0)
            return;

        // A missing target gives TEAM.NONE, so the detector's last flag is false in that case.
        this.currentTeam = this.status.targetEntity != null ? this.status.targetEntity.team : Entity.TEAM.NONE;

        // The first amount is read as the detection radius, not as a status strength.
        float radius = this.status.datamodel.effect.firstAmount.value;

        this.detector = this.gameObject.AddComponent<RangeDetector>();
        this.detector.Configure(radius, false, this.currentTeam == Entity.TEAM.ENEMY);

        // Entities already inside when the detector is created are handled here, before the
        // subscription below is made.
        for (int i = 0; i < this.detector.entitiesInRange.Count; i++)
            this.HandleEntityEnter(this.detector.entitiesInRange[i]);

        this.detector.onEntityEnter += this.HandleEntityEnter;
        this.detector.onEntityExit += this.HandleEntityExit;

        base.Execute();
    }

    private void HandleEntityEnter(Entity entity)
    {
        CharacterEntity characterEntity = entity as CharacterEntity;

        if (characterEntity == null || characterEntity.deadFlag == true)
            return;

        if (this.status == null)
            return;
            
        // The entity carrying this status never receives the granted statuses itself.
        if (this.status.targetEntity == entity)
        {
            return; //No se quiere aplicar el estado al mismo que lo aplica
        }

        // A missing applier is only logged. Granting continues, using the target's team.
        if (this.status.applier == null)
        {
            Log.Debug(this, "HandleEntityEnter: Null applier...status. Applyer is dead?: " + gameObject.name);
        }

        if( this.statusList == null)
        {
            Log.Warning(this, "HandleEntityEnter: Null statusList...: " +gameObject.name);
            return;
        }

        // Assigning rather than adding means a repeated enter for the same entity starts a fresh
        // list in place of the old one.
        this.usersWithStatus[entity] = new List<Status>();
        for (int i = 0; i < this.statusList.Length; i++)
        {
            StatusDM statusDM = ClientDataModel.current.statusesDM.TryGetValue<StatusDM>(this.statusList[i]);
            if (statusDM == null)
                continue;

            EffectDM effect = ClientDataModel.current.statusesDM[this.statusList[i]].effect;
            // Each status id is filtered on its own: the check uses the target's team, that
            // status's skillScopeTeam and its effect.
            if(ApplyStatusEffectSkillComponent.CanApplyStatusEffectToTarget(this.status.targetEntity.team,characterEntity, statusDM.skillScopeTeam, effect) == false)
                continue;

            // Without a factory the loop stops, and the entity keeps whatever partial list was
            // built so far.
            if (StatusFactory.instance == null)
                break;
            Status enemyStatus = StatusFactory.instance.AddStatus(characterEntity, this.statusList[i], this.status.targetEntity);
            this.usersWithStatus[entity].Add(enemyStatus);
        }
    }

    private void HandleEntityExit(Entity entity)
    {
        List<Status> list;
        // Entities that never got a list, such as dead ones or the target itself, fall out at the
        // null check.
        this.usersWithStatus.TryGetValue(entity, out list);

        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
            StatusFactory.instance.RemoveStatus(entity as InteracterEntity, list[i]);

        this.usersWithStatus.Remove(entity);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // When the factory is already gone, no statuses are removed, but the tracking dictionary
        // is still cleared.
        if (StatusFactory.instance != null)
        {
            foreach (KeyValuePair<Entity, List<Status>> pair in this.usersWithStatus)
            {
                for (int i = 0; i < pair.Value.Count; i++)
                    StatusFactory.instance.RemoveStatus(pair.Key as InteracterEntity, pair.Value[i]);
            }
        }

        this.usersWithStatus.Clear();

        if (this.detector != null)
        {
            this.detector.onEntityEnter -= this.HandleEntityEnter;
            this.detector.onEntityExit -= this.HandleEntityExit;
        }
    }
}
