/*
 * Plays an attack animation and triggers the interaction at its "execute" event. The coroutine
 * then holds until the animation ends and, when the execution asks for it, until the execution
 * reports completion. Subclasses override OnFireHandler, and CanInteract limits targets to visible
 * adversaries.
 */
using BridaFen.Common.Singleton;
using Log = BridaFen.Common.Log;
using UnityEngine;
using System.Collections;

public class AttackAction : InteractAction {
    [HideInInspector]
    public bool skipAnimation = false;

    public virtual bool forceHorizontalAnimation
    {
        get
        {
            return true;
        }
    }

    public override IEnumerator ExecuteCoroutine(InteractTarget target, InteractExecution interactExecution ) {
        bool waiting = true;
        // Caps the animation at one attack period: attackSpeed 2 allows 0.5 seconds.
        float maxDuration = 1f / executioner.attackSpeed;

        interactExecution.PlayOnStartSound(executioner);
        var eventInfo = new SWAnimationEvent() { eventName = "execute", cb = () => OnFireHandler(target, interactExecution) };
        if (skipAnimation)
        {
            waiting = false;
            // With skipAnimation, the fire callback runs at once and there is no animation to wait
            // for.
            eventInfo.cb();
        }
        else
        {
            executioner.PlayAnimation(BaseAssetController.AnimationId.attack, animationDidFinished =>
            {
                waiting = false;
            }, eventInfo, maxDuration, false);
        }

        if (interactExecution.ShouldWaitForExecution()) {
            bool waitingToExecute = true;
            // The handler clears itself, so a later completion from the same execution does not
            // touch this coroutine's flag.
            interactExecution.onComplete = () => {
                interactExecution.onComplete = null;
                waitingToExecute = false;
            };
            while (waitingToExecute) {
                yield return null;
            }
        }
        while (waiting) {
            yield return null;
            
        }
    }

    protected virtual void OnFireHandler(InteractTarget target, InteractExecution interactExecution) {
        interactExecution.PlayOnFireSound(executioner);
        var attackExecution = interactExecution as AttackInteractExecution;
        if (attackExecution != null) {
            // Attack params are computed at the moment of firing, not when the attack started.
            attackExecution.attackParams = executioner.CalculateAttackParams();
        }
        
        interactExecution.Execute(target, executioner);
    }

    
    protected override bool CanInteract(CharacterEntity target ) {
        if (!base.CanInteract(target)) {
            return false;
        }
        if (!executioner.IsAdversary(target)) {
            return false;
        }
        if (!executioner.IsInVisibilityRange(target)) {
            return false;
        }
        return true;
    }

}
