/*
 * Deals one damage hit to each CharacterEntity target that passes the OPPOSITE_TEAM team check and
 * fails to avoid the skill, then calls the base method and NotifyExecutionCompleted.
 */
using UnityEngine;

public class AttackEffectSkillComponent : EffectSkillComponent {

	public override void ExcecuteScopeTarget (Entity e)
	{
		// A missing or zero first amount makes the effect do nothing for this target, and
		// completion is not notified.
		if (effectDatamodel.firstAmount == null || effectDatamodel.firstAmount.value == 0f)
			return;

		CharacterEntity characterEntity = e as CharacterEntity;
		if (characterEntity == null)
			return;

		if (!CanApplyEffectToTarget(skill.datamodel.scope.skillScopeTeam, skill.casterTeam, e.team, SkillScopeTeam.OPPOSITE_TEAM))
			return;

		if (TryAvoidSkillEffect(e))
			return;

		float damage = 0f;
		AmountDM amountDM = effectDatamodel.firstAmount;
		// QUANTITY is flat damage; PERCENTAGE scales the caster's attackDamage (SELF) or the
		// target's maxHp (OTHER). E.g. SELF with value 0.5 and attackDamage 40 gives 20; OTHER
		// with value 0.1 and maxHp 300 gives 30.
		if (amountDM.amountType == AmountType.QUANTITY) {
			damage = amountDM.value;
		}
		else if (amountDM.amountType == AmountType.PERCENTAGE) {
			if (amountDM.reference == AmountReference.SELF && skill.interacterEntity == null) {
				Log.Error("Unable to deal damage to entity {0} if interacterEntity is null, using amountType {1}", e.name, amountDM.reference.ToString());
			}
			else if (amountDM.reference == AmountReference.SELF) {
				damage = skill.interacterEntity.attackDamage * amountDM.value;
			}
			else if (amountDM.reference == AmountReference.OTHER) {
				if (e is CharacterEntity) {
					damage = characterEntity.maxHp * amountDM.value;
				}
				else {
					Log.Warning("WARNING: AttackEffectSkillComponent COULD NOT CALCULATE DAMAGE!");
				}
			}
		}
		else {
			Log.Warning("WARNING: AMOUNT DEFINITION TYPE IS WAS SET TO NONE, NO VALUE CALCULATED");
		}

		// The logged cases leave damage at 0 and still reach this call; penetration and accuracy
		// come from the effect data.
		characterEntity.ApplyDamageFromInteracterEntity(new AttackParams {
			damage = damage,
			executioner = skill.interacterEntity,
			casterAttackerDM = skill.interacterDM,
			armorPenetration = effectDatamodel.armorPenetration,
			shieldPenetration = effectDatamodel.shieldPenetration,
			accuracy = effectDatamodel.accuracy,
			isDamageFromSkill = true
		});

		base.ExcecuteScopeTarget (e);
		NotifyExecutionCompleted ();
	}
}
