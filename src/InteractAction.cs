/*
 * InteractAction is the base component for actions that an InteracterEntity runs against a target.
 * Its default ExecuteCoroutine applies the execution at once and waits one frame, while subclasses
 * override it to add animation or projectile flight. The public CanInteract takes any
 * InteractTarget and passes it to a protected overload chosen by its concrete type. The
 * InteractTarget types give current and estimated positions in 3D and 2D for a character, a fixed
 * point or no target. InteractActionFactory adds a chosen action component to an entity's actions
 * container and records it in the entity's action list.
 */
using System;
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Collections;

public abstract class InteractAction : MonoBehaviour {
    protected InteracterEntity executioner;
    [NonSerialized]
    public float bulletSpeed;

    void Start() {
        // The action expects to be a child of its InteracterEntity; executioner stays null until
        // Start runs.
        executioner = transform.parent.GetComponent<InteracterEntity>();
    }

    /// <summary>
    /// Subclasses replace this whole body, so a subclass that does not call it must call Execute
    /// itself.
    /// </summary>
    public virtual IEnumerator ExecuteCoroutine(InteractTarget target, InteractExecution interactExecution) {
        
        interactExecution.Execute(target, executioner);
        yield return null;
    }

    /// <summary>
    /// Routes to the overload for the target's type; NoTarget is always allowed and unknown types
    /// are refused.
    /// </summary>
    public virtual bool CanInteract(InteractTarget target ) {
        // The casts are tried in order: character, then position, then no target. A null target
        // fails all three and reaches the error branch.
        var attackTarget = (target as CharacterTarget);
        if (attackTarget != null ) {
            return CanInteract(attackTarget.target);
        }
        var vector3Target = (target as PositionTarget);
        if (vector3Target != null ) {
            return CanInteract(vector3Target.target );
        }
        var noTarget = (target as NoTarget);
        // A NoTarget has no entity or point to check, so it passes without touching executioner.
        if (noTarget != null) {
            return true;
        }
        Log.Error("Need to impelement can interact for target type: " + target);
        return false;
    }

    protected virtual bool CanInteract(Vector3 targetCharacter ) {
        return true;
    }

    protected virtual bool CanInteract(CharacterEntity targetCharacter )
    {
        // Also false while executioner is still null, which is the case until Start has run.
        if(targetCharacter == null || executioner == null)
            return false;
        // A dead target or a busy executioner both refuse, even when the target is otherwise
        // valid.
        if (targetCharacter.deadFlag || !executioner.IsAvailableToInteract()) {
            return false;
        }
        return true;
    }



}

public abstract class InteractTarget {
    public abstract Vector3 GetPosition();
    public abstract Vector3 GetCenterPosition();

    public abstract Vector3 GetEstimatedPosition(float deltaTime);
    public abstract Vector3 GetEstimatedCenterPosition(float deltaTime);

    public Vector2 GetPosition2D() {
        return VectorUtils.GetPosition2D(GetPosition());
    }

    public Vector2 GetCenterPosition2D() {
        return VectorUtils.GetPosition2D(GetCenterPosition());
    }

    public Vector2 GetEstimatedPosition2D(float deltaTime) {
        return VectorUtils.GetPosition2D(GetEstimatedPosition(deltaTime));
    }
}

public class PositionTarget : InteractTarget {
    public Vector2 target;
    public override Vector3 GetPosition() {
        return target.GetEntityPosition3D();
    }

    public override Vector3 GetCenterPosition() {
        return target.GetEntityPosition3D();
    }


    /// <summary>
    /// The target is a fixed point, so deltaTime is ignored and all four getters return the same
    /// value.
    /// </summary>
    public override Vector3 GetEstimatedPosition(float deltaTime) {
        return target.GetEntityPosition3D();
    }
    public override Vector3 GetEstimatedCenterPosition(float deltaTime) {
        return target.GetEntityPosition3D();
    }
}

public class NoTarget : InteractTarget {
    public override Vector3 GetPosition() {
        // Returns Vector2.zero widened to a Vector3, which matches the other zero results.
        return Vector2.zero;
    }

    public override Vector3 GetCenterPosition() {
        return Vector3.zero;
    }

    public override Vector3 GetEstimatedPosition(float deltaTime) {
        return Vector3.zero;
    }
    public override Vector3 GetEstimatedCenterPosition(float deltaTime) {
        return Vector3.zero;
    }
}

public class CharacterTarget : InteractTarget {
    public CharacterEntity target;

    public override Vector3 GetPosition() {
        return target.position2D.GetEntityPosition3D();
    }

    public override Vector3 GetCenterPosition() {
        return target.GetCenterPosition3D();
    }

    public override Vector3 GetEstimatedPosition(float deltaTime) {
        return target.GetEstimatedPosition3D(deltaTime);
    }

    public override Vector3 GetEstimatedCenterPosition(float deltaTime) {
        return target.GetEstimatedCenterPosition3D(deltaTime);
    }

}

/// <summary>
/// The generic parameter picks the concrete action type, but the result is returned as the base
/// type.
/// </summary>
public class InteractActionFactory : DisposableSingleton<InteractActionFactory> {

    public InteractAction AttachAction<T>(InteracterEntity interacter ) where T : InteractAction {
        // Any missing link in the chain logs and returns null, so callers must check the result
        // for null.
        if(interacter == null || interacter.entityPrefabBehaviour == null || interacter.entityPrefabBehaviour.actionsContainer == null || interacter.entityPrefabBehaviour.actionsContainer.gameObject == null)
        {
            Log.Error("InteractActionFactory.AttachAction interacter null reference.");
            return null;
        }
        // Adds the action as a component on the actions container and registers it in actionList.
        var res = interacter.entityPrefabBehaviour.actionsContainer.gameObject.AddComponent<T>();
        interacter.actionList.Add(res);
        return res;
    }

}
