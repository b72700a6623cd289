/*
 * Changes the character's attack damage for as long as the status lives. Execute applies the first
 * amount either as a multiplier on attackDamageFactor (PERCENTAGE) or as an addition to
 * attackDamagePlusQuantity (QUANTITY). OnDestroy reverses it by dividing or subtracting.
 */
using UnityEngine;


public class AttackDamageEffectStatusComponent : EffectStatusComponent
{

    public override void Execute()
    {
        base.Execute();

        if(this.status.datamodel.effect.amountList[0].amountType == AmountType.PERCENTAGE)
        {
            // Example: a value of 1.2 turns a factor of 1.0 into 1.2, and OnDestroy divides it
            // back to 1.0.
            this.characterEntity.attackDamageFactor *= this.status.datamodel.effect.amountList[0].value;
        }
        else if (this.status.datamodel.effect.amountList[0].amountType == AmountType.QUANTITY)
        {
            this.characterEntity.attackDamagePlusQuantity += this.status.datamodel.effect.amountList[0].value;
        }
        else
        {
            Log.Error("ERROR: ATTACK DAMAGE AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", this.characterEntity);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // The reversal reads the same amount entry again, so the amount data must not change while
        // the status is active.
        if(this.status.datamodel.effect.amountList[0].amountType == AmountType.PERCENTAGE)
        {
            this.characterEntity.attackDamageFactor /= this.status.datamodel.effect.amountList[0].value;
        }
        else if (this.status.datamodel.effect.amountList[0].amountType == AmountType.QUANTITY)
        {
            this.characterEntity.attackDamagePlusQuantity -= this.status.datamodel.effect.amountList[0].value;
        }
        else
        {
            Log.Error("ERROR: (ON DESTROY) ATTACK DAMAGE AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", this.characterEntity);
        }
    }
}
