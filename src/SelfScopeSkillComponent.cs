/*
 * Targets only the skill's own owner, building a new one-entry list each time entityList is read.
 */
using System.Collections.Generic;

public class SelfScopeSkillComponent : ScopeSkillComponent
{
    public override List<Entity> entityList
    {
        get 
        {
            var entityList = new List<Entity>();
            entityList.Add((Entity) skill.interacterEntity);
            return entityList;
        }
    }
}
