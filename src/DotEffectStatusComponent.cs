/*
 * Deals damage over time. Execute works out a total damage from the first amount: a fixed
 * QUANTITY, or a PERCENTAGE of the target's maxHp (OTHER) or of the applier's attackDamage (SELF),
 * with other references giving 0. ApplyDamageOverTime then spreads that total across the status
 * duration, applying damageRate times deltaTime each frame through ApplyDamageFromInteracterEntity
 * with the applier as executioner.
 */
using UnityEngine;
using System.Collections;

public class DotEffectStatusComponent : EffectStatusComponent
{

    public override void Execute()
    {
        base.Execute();

        // With no applier or applier data the effect does nothing, because the damage source is
        // required later.
        if(this.status == null || this.status.applier == null || this.status.applierDM == null)
        {
            Log.Warning("DotEffectStatusComponent: applier died...not applying");
            return;
        }

        float damage = 0;

        if (this.status.datamodel.effect.amountList[0].amountType == AmountType.QUANTITY)
        {
            damage = this.status.datamodel.effect.amountList[0].value;
        }
        else if (this.status.datamodel.effect.amountList[0].amountType == AmountType.PERCENTAGE)
        {
            switch(this.status.datamodel.effect.amountList[0].reference)
            {
                case AmountReference.OTHER:
                    // Example: maxHp 200 and value 0.1 give 20 total damage.
                    damage = this.characterEntity.maxHp * this.status.datamodel.effect.amountList[0].value;
                    break;
                case AmountReference.SELF:
                    if( this.status.applier == null)
                    {
                        damage = this.status.datamodel.effect.amountList[0].value;
                        Log.Warning("Reference damage without an applier for reference: SELF. Using default damage: {0}, casterEntity: {1}", damage, this.status.applier);
                        break;
                    }
                    // Example: applier attackDamage 50 and value 0.5 give 25 total damage.
                    damage = this.status.applier.attackDamage * this.status.datamodel.effect.amountList[0].value;
                    break;
                default:
                    Log.Warning("Reference type not defined for this type of status: AmountId: {0}, Reference: {1} EffectType: DOT", 
                               this.status.datamodel.effect.amountList[0].id, 
                               this.status.datamodel.effect.amountList[0].reference.ToString());
                    damage = 0;
                    break;
            }
        }

        this.StartCoroutine(this.ApplyDamageOverTime(damage, this.status.applierDM));
    }

    IEnumerator ApplyDamageOverTime(float damage, IInteracterDM casterInteracterDM)
    {
        // The Unity null check on this catches a component that was destroyed before the coroutine
        // started.
        if(this == null || this.status == null || this.status.datamodel == null)
        {
            Log.Warning("DotEffectStatusComponent.ApplyDamageOverTime null reference (1)");
            yield break;
        }

        float duration = this.status.datamodel.duration;
        float endEffectTime = duration + MiniGameRealTime.instance.time;
        // Example: 20 damage over 4 seconds gives 5 per second. A duration of zero or less uses
        // the damage value itself as the per-second rate.
        float damageRate = (duration <= 0)? damage : damage/duration;

        // The first tick happens only after the current frame has ended.
        yield return new WaitForEndOfFrame();

        // A negative duration never reaches endEffectTime. That loop ends only when the component
        // or status is gone.
        while (duration < 0 || MiniGameRealTime.instance.time <= endEffectTime)
        {
            if(this == null || this.status == null)
            {
                Log.Warning("DotEffectStatusComponent.ApplyDamageOverTime null reference (2)");
                yield break;
            }

            // Scaling by deltaTime makes the per-frame amounts add up to about damageRate per
            // second of game time.
            float currentDamage = damageRate * MiniGameRealTime.instance.deltaTime;
            this.characterEntity.ApplyDamageFromInteracterEntity(new AttackParams()
                {
                    damage = currentDamage,
                    executioner = this.status.applier,
                    casterAttackerDM = casterInteracterDM,
                    accuracy = ClientDataModel.current.entitiesControlVarsDM.defaultAccuracy
                }
            );
            yield return null;
        }    
    }
}
