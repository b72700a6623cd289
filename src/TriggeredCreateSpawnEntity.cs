/*
 * After the hit component is wired, adds an enemy-creating or spawn-creating effect depending on
 * the caster's team. That effect runs on the caster when the location is reached.
 */
using UnityEngine;

public class TriggeredCreateSpawnEntity : TriggeredEffectSkillComponent
{
	protected override void HandleOnLocationReached(Vector3 location)
	{
		effectSkillComponent.ExcecuteScopeTarget(base.skill.interacterEntity);

	}

	protected override void OnFinishExecute()
	{
		if (skill.interacterEntity.team == Entity.TEAM.ENEMY)
		{
			effectSkillComponent = gameObject.AddComponent<CreateEnemyEntityEffectSkillComponent>();
		}
		else
		{
			effectSkillComponent = gameObject.AddComponent<CreateSpawnEntityEffectSkillComponent>();
		}
		base.OnFinishExecute();
	}

}
