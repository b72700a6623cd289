/*
 * Targets every entity the EntityFactory holds, returned as a new list copy on each read.
 */
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class GlobalScopeSkillComponent : ScopeSkillComponent
{
	public override List<Entity> entityList => new List<Entity>(DisposableSingleton<EntityFactory>.instance.entities);
}
