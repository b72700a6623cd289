/*
 * Changes the character's attack range for the status's lifetime. The first amount multiplies
 * attackRangeFactor or adds to attackRangePlusQuantity, and OnDestroy divides or subtracts the
 * same value. Both sides call UpdateDetectionRange, so detection follows the new range. A null
 * amount or any other amount type changes nothing, which keeps both sides symmetric.
 */
using UnityEngine;
 
public class AttackRangeEffectStatusComponent : EffectStatusComponent
{
    public override void Execute()
    {
        base.Execute();

        AmountDM amountDM = this.status.datamodel.effect.firstAmount;

        if (amountDM == null)
        {
            return;
        }

        if (amountDM.amountType == AmountType.PERCENTAGE)
        {
            this.characterEntity.attackRangeFactor *= amountDM.value;
        }
        else if (amountDM.amountType == AmountType.QUANTITY)
        {
            this.characterEntity.attackRangePlusQuantity += amountDM.value;
        }

        // Runs after either branch so the detection range is recomputed from the updated factor
        // and quantity.
        this.characterEntity.UpdateDetectionRange();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        AmountDM amountDM = this.status.datamodel.effect.firstAmount;

        if (amountDM == null)
        {
            return;
        }

        if (amountDM.amountType == AmountType.PERCENTAGE)
        {
            this.characterEntity.attackRangeFactor /= amountDM.value;
        }
        else if (amountDM.amountType == AmountType.QUANTITY)
        {
            this.characterEntity.attackRangePlusQuantity -= amountDM.value;
        }

        this.characterEntity.UpdateDetectionRange();
    }
}
