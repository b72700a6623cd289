/// <summary>
/// For a target, applies a cooldown reduction of the effect's first amount and amount type to every
/// hero icon in the selector dictionary, then runs the base target handling and reports completion.
/// </summary>
public class ModifySkillEnergyEffectSkillComponent : EffectSkillComponent {

    public override void ExcecuteScopeTarget(Entity e) {
        foreach (HeroIconSelector skillIcon in UIManager.instance.heroIconSelectorUIManager.heroIconSelectorDictionary.Values) {
            skillIcon.ApplyCoolDownReduction(effectDatamodel.firstAmount.value, effectDatamodel.firstAmount.amountType);
        }
        base.ExcecuteScopeTarget(e);
        NotifyExecutionCompleted();
    }
}
