/*
 * Changes the character's attack speed while the status exists. Execute applies the first amount
 * as a multiplier on attackSpeedFactor for PERCENTAGE, or adds it to attackSpeedPlusQuantity for
 * QUANTITY. Any other type is only logged. OnDestroy undoes the change with the inverse operation
 * on the same field.
 */
using UnityEngine;


public class AttackSpeedEffectStatusComponent : EffectStatusComponent
{

    public override void Execute()
    {
        base.Execute();

        if(this.status.datamodel.effect.amountList[0].amountType == AmountType.PERCENTAGE)
        {
            // Example: with a factor of 1.0 and a value of 0.5, the factor becomes 0.5, and
            // OnDestroy divides it back to 1.0.
            this.characterEntity.attackSpeedFactor *= this.status.datamodel.effect.amountList[0].value;
        }
        else if (this.status.datamodel.effect.amountList[0].amountType == AmountType.QUANTITY)
        {
            this.characterEntity.attackSpeedPlusQuantity += this.status.datamodel.effect.amountList[0].value;
        }
        else
        {
            Log.Error("ERROR: Attack Speed TYPE NOT DEFINED IN ENTITY:{0}", this.characterEntity);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if(this.status.datamodel.effect.amountList[0].amountType == AmountType.PERCENTAGE)
        {
            this.characterEntity.attackSpeedFactor /= this.status.datamodel.effect.amountList[0].value;
        }
        else if (this.status.datamodel.effect.amountList[0].amountType == AmountType.QUANTITY)
        {
            this.characterEntity.attackSpeedPlusQuantity -= this.status.datamodel.effect.amountList[0].value;
        }
        else
        {
            Log.Error("ERROR: (ON DESTROY) Attack Speed AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", this.characterEntity);
        }
    }
}
