/*
 * Status effect that stuns a character: while it is active it raises frozenCounter and blocks
 * targeting, and it restores both when the status ends.
 */
using BridaFen.Common.Singleton;

public class StunEffectStatusComponent : EffectStatusComponent
{
    #region Public methods
    public override void Execute()
    {
        base.Execute();

        characterEntity.frozenCounter++;
        characterEntity.isAbleToTarget = false;
        // Stunned characters are also paralized and unable to attack ...
    }

    protected override void OnNoStatusEffect()
    {
        base.OnNoStatusEffect();

        characterEntity.isAbleToTarget = true;
        // The counter is lowered only when the lookup finds no FrozenEffectStatusComponent
        // statuses.
        if (GetStatusesOfSameType<System.Type>(typeof(FrozenEffectStatusComponent)).Count == 0)
        {
            characterEntity.frozenCounter--;
        }
    }
    #endregion
}
