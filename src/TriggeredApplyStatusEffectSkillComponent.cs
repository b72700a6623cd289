/// <summary>
/// When the trigger finishes, adds an ApplyStatusEffectSkillComponent as the effect component
/// before the base finish runs, and applies it to each enemy hit.
/// </summary>
public class TriggeredApplyStatusEffectSkillComponent : TriggeredEffectSkillComponent {

    protected override void OnFinishExecute() {
        effectSkillComponent = gameObject.AddComponent<ApplyStatusEffectSkillComponent>();
        base.OnFinishExecute();
    }

    protected override void HandleOnEnemyHit(CharacterEntity enemy, string effectId) {
        effectSkillComponent.ExcecuteScopeTarget(enemy);
    }
}
