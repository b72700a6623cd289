/*
 * Fires a skill when its owner's hp falls to a threshold, once per drop. Init reads the threshold
 * from the first trigger amount and subscribes to hp changes. The handler uses triggerLock, so it
 * fires again only after hp has risen back above the threshold.
 */
using UnityEngine;

public sealed class HpBasedTriggerSkillComponent : TriggerSkillComponent
{
    float thresholdHp;
    private bool triggerLock = false;

    public override void Init()
    {
        base.Init();

        // Owners that are not characters return here without subscribing, so the skill never
        // fires.
        if(!(skill.interacterEntity is CharacterEntity))
            return;
        CharacterEntity character = skill.interacterEntity as CharacterEntity;
       
        if(skill.datamodel.trigger.amountDMs.Count < 1)
        {
            Log.Error("Missing parameter on HpBasedTriggerSkillComponent!");
        }

        var amountDM = skill.datamodel.trigger.amountDMs[0];

        if(amountDM == null)
            thresholdHp = 0;
        else 
        {
            if(amountDM.amountType == AmountType.QUANTITY)
            thresholdHp = amountDM.value;
            else if(amountDM.amountType == AmountType.PERCENTAGE)
            thresholdHp = amountDM.value * character.maxHp;
        }

        
        character.onHpModified += HandleonModifiedHp;

    }

    void HandleonModifiedHp(CharacterEntity character)
    {
        var canTrigger = character.currentHp <= thresholdHp;
        
        // With a threshold of 100: hp going from 120 to 90 fires, 80 does not, 110 unlocks, and 95
        // fires again.
        if(!triggerLock && canTrigger)
        {
            Trigger();
            triggerLock = true;
        }
        else if(!canTrigger)
        {
            triggerLock = false;
        }
    }
}
