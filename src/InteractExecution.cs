/*
 * Defines how an interaction lands once an action fires. A common base provides sound hooks, a
 * wait flag and an onComplete callback, and there are three variants. AttackInteractExecution
 * applies precomputed damage after a dodge roll, and CallbackInteractExecution just invokes a
 * delegate. ManualSkillInteractExecution runs a skill as a coroutine and signals completion after
 * every effect reports that it has executed. Actions call ShouldWaitForExecution to decide whether
 * to wait for onComplete.
 */
using System;
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Collections;

public abstract class InteractExecution {
    public Action onComplete;
    public abstract bool ShouldWaitForExecution();
    public abstract void Execute(InteractTarget interactTarget, InteracterEntity executioner);
    public abstract void PlayOnStartSound(InteracterEntity executioner);
    public abstract void PlayOnFireSound(InteracterEntity executioner);

    protected bool TryDodge(CharacterEntity affected, InteracterEntity executioner) {
        // Random.value lies in [0, 1], so a hit chance of 0.8 dodges about 20% of the time and a
        // chance of 1 or more never dodges. On a dodge, the target is told via ManageEvadedAttack.
        if (UnityEngine.Random.value > executioner.GetHitChance(affected)) {
            affected.ManageEvadedAttack(executioner);
            return true;
        }
        return false;
    }
}

public class AttackInteractExecution : InteractExecution {
    public AttackParams attackParams;

    public override void PlayOnStartSound(InteracterEntity executioner) {
        // The special start sound plays only when a special attack is in use and its sound is set;
        // otherwise the normal sound is used as the fallback.
        if (!executioner.usingSpecialAttackAction || (executioner.usingSpecialAttackAction && executioner.onStartSpecialAttackSoundDM == null)) {
            AudioFactory.instance.LoadAndPLayAudio(executioner.onStartNormalAttackSoundDM);
        } else {
            AudioFactory.instance.LoadAndPLayAudio(executioner.onStartSpecialAttackSoundDM);
        }
    }

    public override void PlayOnFireSound(InteracterEntity executioner) {
        if (!executioner.usingSpecialAttackAction || (executioner.usingSpecialAttackAction && executioner.onFireSpecialAttackSoundDM == null)) {
            AudioFactory.instance.LoadAndPLayAudio(executioner.onFireNormalAttackSoundDM);
        } else {
            AudioFactory.instance.LoadAndPLayAudio(executioner.onFireSpecialAttackSoundDM);
        }
    }

    public override bool ShouldWaitForExecution() {
        return false;
    }

    public override void Execute(InteractTarget interactTarget, InteracterEntity executioner) {

        var target = interactTarget as CharacterTarget;
        if (target == null) {
            Log.Error("Attack target should always be a character");
            return;
        }

        // The hit sound plays before the dead and dodge checks, so it is heard even when no damage
        // is applied.
        AudioFactory.instance.LoadAndPLayAudio(executioner.onHitNormalAttackSoundDM);

        if (target.target == null || target.target.deadFlag) {
            return;
        }
        if (TryDodge(target.target, executioner)) {
            return;
        }
        if (attackParams != null) {
            target.target.ApplyDamageFromInteracterEntity(attackParams);
        } else {
            Log.Warning("Missing Attack Params from executioner: " + executioner.gameObject.PathName());
        }
        if (executioner != null) {
            executioner.TriggerOnAttack();
        }
        // onComplete is reached only when the target was alive and did not dodge.
        if (onComplete != null) {
            onComplete();
        }
    }
}
public class CallbackInteractExecution : InteractExecution {
    public Action cb;
    public override void PlayOnStartSound(InteracterEntity executioner) {
        
    }

    public override void PlayOnFireSound(InteracterEntity executioner) {
        
    }

    public override bool ShouldWaitForExecution() {
        return false;
    }
    public override void Execute(InteractTarget interactTarget, InteracterEntity executioner) {
        if (cb == null) {
            Log.Error("null cb!");
            return;
        }
        cb();
    }
}

public class ManualSkillInteractExecution : InteractExecution {
    public Skill skill;
    public override void PlayOnStartSound(InteracterEntity executioner) {
        
    }

    public override void PlayOnFireSound(InteracterEntity executioner) {
        
    }

    /// <summary>
    /// Fly attack and dash effects take time, so the presence of either one makes the caller wait
    /// for onComplete.
    /// </summary>
    public override bool ShouldWaitForExecution() {
        foreach (var effect in skill.effectList) {
            if (effect is FlyAttackEffectSkillComponent) {
                return true;
            }
            if (effect is DashEffectSkillComponent) {
                return true;
            }
        }
        return false;
    }

    public override void Execute(InteractTarget interactTarget, InteracterEntity executioner) {
        MissionController.instance.StartCoroutine(ExecuteCoroutine(interactTarget, executioner));
    }

    public IEnumerator ExecuteCoroutine(InteractTarget interactTarget, InteracterEntity executioner) {
        if (skill == null) {
            Log.Warning("ManualSkillInteractExecution.ExecuteCoroutine... null reference 1");
            yield break;
        }
        SkillParams skillParams = null;
        var characterTarget = (interactTarget as CharacterTarget);
        if (characterTarget != null) {
            if (characterTarget.target == null || characterTarget.target.deadFlag) {
                yield break;
            }
            // A dead or missing character target ends the coroutine before the skill runs or
            // onComplete fires. A target that is neither a character nor a position leaves
            // skillParams null.
            skillParams = new SkillParams(characterTarget.target);
        }
        var positionTarget = (interactTarget as PositionTarget);
        if (positionTarget != null) {
            skillParams = new SkillParams(positionTarget.target);
        }

        int pendingExecutions = 0;
        // Each effect decrements the shared counter and then unhooks itself, so a second report
        // from the same effect is not counted again.
        Action<EffectSkillComponent> onEffectExecuted = effect => {
            pendingExecutions--;
            effect.onExecuted = null;
        };
        skill.skillParams = skillParams;
        if (skill.effectList != null) {
            foreach (var effect in skill.effectList) {
                pendingExecutions++;
                effect.onExecuted = onEffectExecuted;
            }
        }
        skill.Execute();
        // Waits until every effect has reported. With a null or empty effect list the count stays
        // 0 and the loop is skipped.
        while (pendingExecutions > 0) {
            yield return null;
        }

        if (onComplete != null) {
            onComplete();
        }
        if (skill == null) {
            Log.Warning("ManualSkillInteractExecution.ExecuteCoroutine... null reference 2");
            yield break;
        }
        // skillParams is cleared after completion so the skill no longer holds this target.
        skill.skillParams = null;
    }
}
