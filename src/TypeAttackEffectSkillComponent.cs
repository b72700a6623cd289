/*
 * Damages only enemy entities, by a fraction of their maximum HP. The fraction is looked up by
 * skill id and enemy type in the client data model; penetration and accuracy come from the effect
 * data. Any entity that is not an EnemyEntity is ignored.
 */
using UnityEngine;

public class TypeAttackEffectSkillComponent : EffectSkillComponent
{
	public override void ExcecuteScopeTarget(Entity e)
	{
		if (!(e is EnemyEntity)) return;
		EnemyEntity enemyEntity = e as EnemyEntity;
		Log.Debug("TypeAttackEffectSkillComponent:{0}", ClientDataModel.current.damageTypeSkillsDM[base.skill.datamodel.id].damage[enemyEntity.enemyType]);
		enemyEntity.ApplyDamageFromInteracterEntity(new AttackParams
		{
			damage = enemyEntity.maxHp * ClientDataModel.current.damageTypeSkillsDM[base.skill.datamodel.id].damage[enemyEntity.enemyType],
			armorPenetration = (float)base.effectDatamodel.armorPenetration,
			shieldPenetration = (float)base.effectDatamodel.shieldPenetration,
			accuracy = base.effectDatamodel.accuracy,
			casterAttackerDM = base.skill.interacterDM,
			isDamageFromSkill = true
		});
		base.ExcecuteScopeTarget(e);
		base.NotifyExecutionCompleted();
	}
}
