/*
 * Multiplies the character's damageReceivedFactor by the first amount on Execute and divides it
 * back on OnDestroy.
 */
using UnityEngine;


public class DamageReceivedFactorEffectStatusComponent : EffectStatusComponent
{
    public override void Execute()
    {
        base.Execute();

        this.characterEntity.damageReceivedFactor *= this.status.datamodel.effect.amountList[0].value;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        this.characterEntity.damageReceivedFactor /= this.status.datamodel.effect.amountList[0].value;
    }
}
