/*
 * Default per-frame AI for enemies. Configure chooses a walk behaviour and a target behaviour from
 * the enemy's behaviourType, and UpdateBehaviour runs them each frame, targeting first so the walk
 * sees the current target. Configure must run before UpdateBehaviour or shouldChangeDirection,
 * because both read the fields it sets.
 */
using UnityEngine;
using Behaviours.TargetBehaviour;
using BridaFen.Common.Singleton;

public class BaseEnemyBehaviour
{
    /// <summary>
    /// Set by Configure. Subclasses read it, and EnemyEntity.SetBehaviour passes itself in.
    /// </summary>
    protected EnemyEntity self;

    protected BaseWalkBehaviour walkBehaviour;
    protected BaseTargetBehaviourComponent targetBehaviour;

    public bool shouldChangeDirection
    {
        get
        {
            // Reads walkBehaviour directly, so it needs Configure to have run.
            return walkBehaviour.shouldChangeDirection;
        }
    }

    public virtual void Configure(EnemyEntity _self)
    {
        self = _self;

        switch (self.enemyDM.behaviourType)
        {
            case BehaviourType.SNIPER:
                walkBehaviour = new BaseWalkBehaviour(self);
                targetBehaviour = new SniperTargetBahaviourComponent(self);
                break;
            case BehaviourType.SNIPER_ACTIVE:
                walkBehaviour = new BaseWalkBehaviour(self);
                targetBehaviour = new SniperActiveTargetBehaviourComponent(self);
                break;
            // ESCAPE leaves targetBehaviour null, so these enemies skip target search in
            // UpdateBehaviour.
            case BehaviourType.ESCAPE:
                walkBehaviour = new EscapeWalkBehaviour(self);
                break;
            case BehaviourType.ESCAPE_ATTACKER:
                walkBehaviour = new EscapeAttackerWalkBehaviour(self);
                targetBehaviour = new SniperTargetBahaviourComponent(self);
                break;
            case BehaviourType.ESCAPE_ATTACKER_WITH_ROTATION:
                walkBehaviour = new EscapeAttackerWithRotationWalkBehaviour(self);
                targetBehaviour = new SniperTargetBahaviourComponent(self);
                break;
            default:
                walkBehaviour = new BaseWalkBehaviour(self);
                targetBehaviour = new NormalTargetBehaviourComponent(self);
                break;
        }
    }

    public virtual void UpdateBehaviour()
    {
        if (self.deadFlag)
        {
            return;
        }
        if (self.isBusy)
        {
            return;
        }

        // Escape-type enemies have no target behaviour and go straight to walking.
        if (targetBehaviour != null)
        {
            targetBehaviour.UpdateCurrentTarget();
            targetBehaviour.SearchForTarget();
        }

        if (walkBehaviour != null && self.isFrozen == false)
        {
            walkBehaviour.UpdateBehaviour();
        }
        else if (self.isFrozen == true)
        {
            self.PlayAnimation(BaseAssetController.AnimationId.idle, null, null, float.MaxValue, false);
        }
    }
}
