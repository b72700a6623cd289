/*
 * Targets at most one entity. It takes the caster's target character unless ignoreInteracterEntity
 * is set or there is no such target. Otherwise it takes the target character from the skill
 * parameters, and failing that, none.
 */
using System.Collections.Generic;
using UnityEngine;

public class LastScopeSkillComponent : ScopeSkillComponent
{
	public bool ignoreInteracterEntity
	{
		get;
		set;
	}

	public override List<Entity> entityList
	{
		get
		{
			List<Entity> list = new List<Entity>();
			if (!ignoreInteracterEntity && skill.interacterEntity != null && skill.interacterEntity.targetCharacter != null)
			{
				list.Add(skill.interacterEntity.targetCharacter);
			}
			else if (skill.skillParams != null && skill.skillParams.GetTargetCharacter() != null)
			{
				list.Add(skill.skillParams.GetTargetCharacter());
			}
			return list;
		}
	}

	private void Awake()
	{
		ignoreInteracterEntity = false;
	}
}
