/*
 * Drives an arena enemy each frame. Configure picks a pathfinding walk behaviour and an arena
 * target behaviour. For the two sniper types it first measures a shooting range from the model's
 * range colliders. Until a retreat starts, UpdateBehaviour targets and walks the same way the base
 * class does. Retreat, called directly or by the timer coroutine, sends the enemy toward the
 * nearest spawn point, and from then on every update keeps it untargetable and escaping.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class ArenaEnemyBehaviour : BaseEnemyBehaviour
{
    /// <summary>
    /// Set once by Retreat and never cleared in this class. While it is set, UpdateBehaviour runs
    /// only the escape branch.
    /// </summary>
    private bool needsToRetreat;
    /// <summary>
    /// True only for the sniper types, after SetAltenateRange has run.
    /// EnemyEntity.IsInVisibilityRange then uses IsInAlternateRange in place of its own test.
    /// </summary>
    private bool _hasAlternateRange;
    /// <summary>
    /// The largest reach over all range colliders, in 2D units. It stays 0 until SetAltenateRange
    /// finds a collider.
    /// </summary>
    private float maxShootingRange;
    public bool hasAlternateRange
    {
        get
        {
            return _hasAlternateRange;
        }
    }

    public override void Configure(EnemyEntity _self)
    {
        self = _self;

        switch (self.enemyDM.behaviourType)
        {
            case BehaviourType.SNIPER:
                SetAltenateRange();
                walkBehaviour = new SniperPathfinderWalkBehaviour(self, maxShootingRange);
                targetBehaviour = new Behaviours.TargetBehaviour.ArenaTargetBehaviourComponent(self);
                break;
            case BehaviourType.SNIPER_ACTIVE:
                SetAltenateRange();
                walkBehaviour = new SniperPathfinderWalkBehaviour(self, maxShootingRange);
                targetBehaviour = new Behaviours.TargetBehaviour.ArenaTargetBehaviourComponent(self);
                break;
            default:
                walkBehaviour = new PathfinderWalkBehaviour(self);
                targetBehaviour = new Behaviours.TargetBehaviour.ArenaTargetBehaviourComponent(self);
                break;
        }
    }

    /// <summary>
    /// Each collider's reach is its center's 2D distance from the entity center plus its radius
    /// scaled by lossyScale.x, and the largest reach wins. Example: a collider 30 units off center
    /// with radius 50 and scale 2 gives 30 + 100 = 130.
    /// </summary>
    private void SetAltenateRange()
    {
        _hasAlternateRange = true;
        Character3DAssetController cac = self.assetController as Character3DAssetController;
        if (cac != null && cac.rangeDetectorColliders != null)
        {
            foreach (SphereCollider rdc in cac.rangeDetectorColliders)
            {
                float radius = (VectorUtils.GetPosition2D(rdc.transform.position) - self.centerPosition2D).magnitude + rdc.radius * rdc.transform.lossyScale.x;
                maxShootingRange = Mathf.Max(maxShootingRange, radius);
            }
        }
    }

    public bool IsInAlternateRange(CharacterEntity other)
    {
        // Compares squared lengths so no square root is needed. If no collider was found the range
        // is 0, so only a target at exactly the same center counts as in range.
        float sqrDist = (other.centerPosition2D - self.centerPosition2D).sqrMagnitude;
        return sqrDist <= maxShootingRange*maxShootingRange;
    }

    public void Retreat()
    {
        // Later calls do nothing, including the timer's call after a retreat that was already
        // started by hand.
        if (needsToRetreat)
        {
            return;
        }

        needsToRetreat = true;
        ColorTweenEffect kte = self.gameObject.AddComponent<ColorTweenEffect>();
        kte.characterEntity = self;

        SpawnEnemyObject exitSpawnPoint = null;
        float minDistance = float.MaxValue;
        // Picks the spawn point nearest by squared 2D distance. The first spawner seeds the
        // search, and on a tie the earlier point is kept.
        foreach (SpawnEnemyObject spawner in DisposableSingleton<MissionController>.instance.map.enemySpawnPoints)
        {
            float distance = Vector2.SqrMagnitude(self.position2D - VectorUtils.GetPosition2D(spawner.transform.position));
            if (exitSpawnPoint == null)
            {
                exitSpawnPoint = spawner;
                minDistance = distance;
            }
            else if (minDistance > distance)
            {
                exitSpawnPoint = spawner;
                minDistance = distance;
            }
        }
        // needsToRetreat is already set at this point, so the enemy stays in escape mode even when
        // no exit is found.
        if (exitSpawnPoint == null)
        {
            Log.Error("there are no exist points");
            return;
        }

        PathfinderWalkBehaviour pathBehaviour = walkBehaviour as PathfinderWalkBehaviour;
        pathBehaviour.SetPath(VectorUtils.GetPosition2D(exitSpawnPoint.transform.position));

        // A null path after SetPath means no route to the exit was found. This is only logged, and
        // the retreat stays in effect.
        if (pathBehaviour.currentPath == null)
        {
            Log.Error("exitSpawnPoint not on walkable area: " + exitSpawnPoint.gameObject.PathName());
        }
    }

    public void SetRetreatTimer(float timeToEscape)
    {
        // A zero or negative time starts no timer.
        if (timeToEscape <= 0)
        {
            return;
        }

        // BaseEnemyBehaviour is a plain class, not a MonoBehaviour, so the coroutine runs on the
        // entity.
        self.StartCoroutine(EscapeCoroutine(timeToEscape));
    }

    public IEnumerator EscapeCoroutine(float timeToEscape)
    {
        yield return self.StartCoroutine(Singleton<MiniGameRealTime>.instance.Wait(timeToEscape));
        Retreat();
    }

    public override void UpdateBehaviour()
    {
        // Dead or busy enemies are skipped for the frame; an enemy is busy, for example, while
        // EnemyEntity.InteractCoroutine runs an attack.
        if (self.deadFlag)
        {
            return;
        }
        if (self.isBusy)
        {
            return;
        }
        if (needsToRetreat)
        {
            // Both flags are written again every frame while retreating, so a retreating enemy
            // keeps them even if something else changes them.
            self.isAbleToTarget = false;
            self.isUntargetable = true;
            (walkBehaviour as PathfinderWalkBehaviour).UpdateEscape();
        }
        else
        {
            if (targetBehaviour != null)
            {
                targetBehaviour.UpdateCurrentTarget();
                targetBehaviour.SearchForTarget();
            }

            // A frozen enemy still updates its targeting, but it does not walk and plays idle each
            // frame.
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
}
