/*
 * Base scope whose default entity list is created empty on first read and then reused. Subclasses
 * override it with their own selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScopeSkillComponent : SkillComponent
{
	private List<Entity> _entityList;

	public virtual List<Entity> entityList
	{
		get
		{
			if (_entityList == null)
			{
				_entityList = new List<Entity>();
			}
			return _entityList;
		}
	}
}
