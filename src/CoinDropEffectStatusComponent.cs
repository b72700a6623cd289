/*
 * Changes an enemy's coin drop while the status exists: PERCENTAGE multiplies coinDropFactor, and
 * QUANTITY adds a rounded whole number to coinDropPlusQuantity. The enemy field is set only when
 * Execute actually applies the change, so OnDestroy reverses only what was applied.
 */
using UnityEngine;


public class CoinDropEffectStatusComponent : EffectStatusComponent
{
    EnemyEntity enemy;

    public override void Execute()
    {
        // Non-enemies and effects with no amounts return before base.Execute runs, and the enemy
        // field stays null.
        if(!(this.characterEntity is EnemyEntity) || this.status.datamodel.effect.amountList.Count == 0)
            return;

        this.enemy = this.characterEntity as EnemyEntity;
        AmountType amountType = this.status.datamodel.effect.amountList[0].amountType;
        float value = this.status.datamodel.effect.amountList[0].value;

        base.Execute();

        if (amountType == AmountType.PERCENTAGE)
        {
            this.enemy.coinDropFactor *= value;
        }
        else if (amountType == AmountType.QUANTITY)
        {
            // Mathf.RoundToInt rounds halves to even, so 2.5 adds 2 and 3.5 adds 4. OnDestroy
            // rounds the same way, so the subtraction matches.
            this.enemy.coinDropPlusQuantity += Mathf.RoundToInt(value);
        }
        else
        {
            Log.Error("ERROR: COIN_DROP AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", this.characterEntity);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // A null enemy means Execute returned early, so there is nothing to undo.
        if (this.enemy == null || this.status.datamodel.effect.amountList.Count == 0)
            return;

        AmountType amountType = this.status.datamodel.effect.amountList[0].amountType;
        float value = this.status.datamodel.effect.amountList[0].value;

        if(amountType == AmountType.PERCENTAGE)
        {
            this.enemy.coinDropFactor /= value;
        }
        else if (amountType == AmountType.QUANTITY)
        {
            this.enemy.coinDropPlusQuantity -= Mathf.RoundToInt(value);
        }
        else
        {
            Log.Error("ERROR: (ON DESTROY) COIN_DROP AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", this.characterEntity);
        }
    }
}
