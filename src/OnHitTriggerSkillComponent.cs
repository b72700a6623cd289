/*
 * Fires the skill each time its owner attacks, by subscribing to the owner's onAttack event in
 * Init.
 */
using UnityEngine;

public sealed class OnHitTriggerSkillComponent : TriggerSkillComponent
{
    public override void Init()
    {
        base.Init();

        // With no owner, the component logs an error and never subscribes, so the skill never
        // fires.
        if(skill.interacterEntity == null)
        {
            Log.Error(this,"Unable to suscribe to OnAttack event for skill {0} and trigger: {1} because there is no reference to interacterEntity",skill.datamodel.id,skill.datamodel.skillTriggerId);
            return;
        }

        skill.interacterEntity.onAttack += HandleonAttack;
    }

    void HandleonAttack()
    {
        Trigger();
    }
}
