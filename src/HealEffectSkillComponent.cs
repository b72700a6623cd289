/*
 * Heals each character in the skill's scope, by default only those on the caster's team, by an
 * amount read from the first amount. The amount is either a flat value or a fraction of the
 * target's or the caster's max HP. The base class then attaches the target visual.
 */
using UnityEngine;


public sealed class HealEffectSkillComponent : EffectSkillComponent {
	
	public override void ExcecuteScopeTarget(Entity e) {
		var target = e as CharacterEntity;
		if (target == null) {
			return;
		}

		// SELF_TEAM is the fallback, so a DEFAULT scope heals allies only.
		if (!EffectSkillComponent.CanApplyEffectToTarget(skill.datamodel.scope.skillScopeTeam, skill.casterTeam, e.team, SkillScopeTeam.SELF_TEAM)) {
			return;
		}

		float modifyValue = 0;

		var amount = effectDatamodel.firstAmount;
		if (effectDatamodel.firstAmount.amountType == AmountType.QUANTITY) {
			modifyValue = effectDatamodel.firstAmount.value;
		} else if (effectDatamodel.firstAmount.amountType == AmountType.PERCENTAGE) {
			// Percentage heals scale a max HP: OTHER uses the target's, SELF uses the caster's, so
			// 0.25 of 200 max HP heals 50. Any other reference heals 0.
			if (effectDatamodel.firstAmount.reference == AmountReference.OTHER) {
				modifyValue = target.maxHp * amount.value;
			} else if (amount.reference == AmountReference.SELF) {
				modifyValue = (skill.interacterEntity as CharacterEntity).maxHp* amount.value;
			}
		} else {
			Log.Warning("WARNING: AMOUNT DEFINITION TYPE IS WAS SET TO NONE, NO VALUE CALCULATED");
		}

		Log.Debug("{0}: Excecute skill:{1} on target {2}, by a value of:{3}", skill.interacterEntity, this, target, modifyValue);

		target.ApplyHeal(modifyValue, false);

		base.ExcecuteScopeTarget(e);
	}
}
