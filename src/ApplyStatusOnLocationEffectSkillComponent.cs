/*
 * Instead of acting per target, creates a status area at the center of the skill's area scope by
 * passing the skill id, owner and caster team to the StatusAreaFactory singleton; nothing is
 * created when the skill data has no scope.
 */
using UnityEngine;

public class ApplyStatusOnLocationEffectSkillComponent : EffectSkillComponent {

	public override void ExcecuteScopeType ()
	{
		CreateStatusOnArea ();
	}

	private void CreateStatusOnArea() {
		if (skill.datamodel.scope == null)
			return;

		AreaScopeSkillComponent areaScope = skill.scope as AreaScopeSkillComponent;
		DisposableSingleton<StatusAreaFactory>.instance.CreateStatus(skill.datamodel.id, skill.interacterEntity, areaScope.center, skill.casterTeam);
	}
}
