/*
 * Each enemy reported by the location prefab's hit component receives an inner attack effect. It
 * is a type-based attack when the effect data has no amounts, and a plain attack effect otherwise.
 */
using UnityEngine;

public class TriggeredTypeAttackEffectSkillComponent : TriggeredEffectSkillComponent
{
	protected override void HandleOnEnemyHit(CharacterEntity enemy, string effectId)
	{
		effectSkillComponent.ExcecuteScopeTarget(enemy);
	}

	private EffectSkillComponent GetAttackEffectType()
	{
		if (effectDatamodel.amountList == null || effectDatamodel.amountList.Count == 0)
		{
			return base.gameObject.AddComponent<TypeAttackEffectSkillComponent>();
		}
		return base.gameObject.AddComponent<AttackEffectSkillComponent>();
	}

	protected override void OnFinishExecute()
	{
		effectSkillComponent = GetAttackEffectType();
		base.OnFinishExecute();
	}
}
