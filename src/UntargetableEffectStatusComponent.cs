/*
 * Status effect that makes a character untargetable while it is active, which target searches such
 * as SupportTowerEntity.FindTarget skip; it logs start and end with MiniGameRealTime time.
 */
using BridaFen.Common.Singleton;

public class UntargetableEffectStatusComponent : EffectStatusComponent
{
    #region Public methods
    public override void Execute()
    {
        base.Execute();

        characterEntity.isUntargetable = true;
        Log.Debug(this, "Untargetable status start ... time: {0} -> {1}", characterEntity.name, MiniGameRealTime.instance.time);
    }

    protected override void OnNoStatusEffect()
    {
        base.OnNoStatusEffect();

        characterEntity.isUntargetable = false;
        Log.Debug(this, "Untargetable status time out ... time: {0} -> {1}", characterEntity.name, MiniGameRealTime.instance.time);
    }
    #endregion
}
