/*
 * Shared firing logic for all trigger components; subclasses decide when to call Trigger. Trigger
 * either queues the skill behind the owner's skill animation, passing both effect-list runners as
 * callbacks, or runs the init pass and then the effect pass immediately. The effect pass runs each
 * effect at once or after its delay, through a coroutine hosted by SkillFactory. Silence is
 * checked again at each stage because the owner can be silenced while an animation or a delay is
 * pending.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public abstract class TriggerSkillComponent : SkillComponent 
{
    bool isSilenced
    {
        get
        {
            // Owners that are missing, or are not characters, are never treated as silenced.
            if(null == skill.interacterEntity)
                return false;

            var character = skill.interacterEntity as CharacterEntity;
            return character != null ? character.isSilenced : false;
        }
    }

    protected void Trigger()
    {
        if(isSilenced)
        {
            Log.Info(this, "Unable to trigger skill [{0}] because entity [{1}] has been silenced", skill.datamodel.id, skill.interacterEntity.name);
            return;
        }

        if(skill.datamodel.useAnimation)
        {
            // The shared animation action is set to the skill animation before it is queued.
            skill.interacterEntity.animationAction.animationId = BaseAssetController.AnimationId.skill;

            skill.interacterEntity.EnqueueSkill(skill.interacterEntity.animationAction, 
                                                        RunEffectList, 
                                                        RunInitEffectList,
                                                        skill.interacterEntity.skillsInterruptsAnimation);
        }
        else 
        {
            RunInitEffectList();
            RunEffectList();
        }
    }

    private void RunInitEffectList ()
    {
        if (isSilenced)
        {
            Log.Info(this, "Unable to execute all init effects from skill [{0}] because entity [{1}] has been silenced", skill.datamodel.id, skill.interacterEntity.name);
            return;
        }
        foreach (var effect in skill.effectList)
        {
            effect.PreExcecute();
        }
    }

    private void RunEffectList ()
    {
        if (isSilenced)
        {
            Log.Info(this, "Unable to trigger all effects from skill [{0}] because entity [{1}] has been silenced", skill.datamodel.id, skill.interacterEntity.name);
            return;
        }

        // Without a SkillFactory no effect runs, whether delayed or not.
        if ( DisposableSingleton<SkillFactory>.instance == null ) return;

        foreach (var effect in skill.effectList)
        {
            // Delayed effects are started and the loop moves on, so they overlap with the
            // immediate effects that follow.
            if(effect.effectDatamodel.delaySeconds > 0)
                DisposableSingleton<SkillFactory>.instance.StartCoroutine(RunEffectWithDelay(effect));
                
            else 
            {
                RunEffectPreProcess (effect);
                effect.Excecute();
            }
        }
    }

    IEnumerator RunEffectWithDelay (EffectSkillComponent esc) 
    {
        // The wait uses MiniGameRealTime rather than Unity's own clock.
        yield return DisposableSingleton<SkillFactory>.instance.StartCoroutine(Singleton<MiniGameRealTime>.instance.Wait(esc.effectDatamodel.delaySeconds));

        if (isSilenced)
        {
            Log.Info(this, "Unable to trigger skill effect [{0}] because entity [{1}] has been silenced", esc.effectDatamodel.id, skill.interacterEntity.name);
            yield break;
        }

        RunEffectPreProcess (esc);
        esc.Excecute();
    }

    void RunEffectPreProcess (EffectSkillComponent effect)
    {
        // Random-area scopes pick a fresh position before each effect runs, so repeated effects
        // can land in different spots.
        if (effect.skill.datamodel.scope != null && skill.datamodel.scope.skillScopeType == SkillScopeType.RANDOM_AREA)
            (effect.skill.scope as RandomPositionAreaScopeSkillComponent).SetNewRandomPosition();

        // When the debug helpers are on, the area is shown for one second.
        if(DebugController.areMiniGameAreaAttackHelpersActive)
        {
            var skillScope = effect.skill.scope as AreaScopeSkillComponent;
            if(skillScope != null)
                skillScope.ShowTimedVisualizer(1f);
        }
    }
}
