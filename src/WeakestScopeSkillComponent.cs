/*
 * Narrows the base range scope to the one valid character with the lowest normalized hp, returning
 * a list with one entry or none.
 */
using System.Collections.Generic;

public sealed class WeakestScopeSkillComponent : RangeScopeSkillComponent
{
    public override List<Entity> entityList
    {
        get 
        {
            var entities = base.entityList;
            var weakestEntity = new List<Entity>();
            
            CharacterEntity weakestCharacter = null;
            var weakestHpNormalized = float.PositiveInfinity;
            
            foreach(var entity in entities)
            {
                if(!IsValidTarget(entity))
                    continue;

                CharacterEntity character = entity as CharacterEntity;
                // The strict comparison keeps the first of equal values: normalized hp of 0.5, 0.2
                // and 0.2 picks the first 0.2.
                if(character.currentHpNormalized < weakestHpNormalized)
                {
                    weakestHpNormalized = character.currentHpNormalized;
                    weakestCharacter = character;
                }
            }

            // If no character is valid, the result is an empty list and a warning is logged.
            if(weakestCharacter == null)
                Log.Warning(this, "EMPTY");
            else
            {
                Log.Debug(this, "{0}", weakestCharacter);
                weakestEntity.Add(weakestCharacter);
            }
            return weakestEntity;
        }
    }

    /// <summary>
    /// Entities that are not characters are always rejected. ALL accepts any character. DEFAULT and
    /// SELF_TEAM reject adversaries of the caster's team, OPPOSITE_TEAM rejects non-adversaries,
    /// and any other value accepts.
    /// </summary>
    private bool IsValidTarget(Entity entity)
    {
        if(!(entity is CharacterEntity))
            return false;

        if(skill.datamodel.scope.skillScopeTeam == SkillScopeTeam.ALL)
            return true;
        
        if(skill.datamodel.scope.skillScopeTeam == SkillScopeTeam.DEFAULT || skill.datamodel.scope.skillScopeTeam == SkillScopeTeam.SELF_TEAM)
        {
            if(InteracterEntity.IsAdversary(skill.casterTeam, entity.team))
                return false;
        }

        if(skill.datamodel.scope.skillScopeTeam == SkillScopeTeam.OPPOSITE_TEAM)
        {
            if(!InteracterEntity.IsAdversary(skill.casterTeam, entity.team))
                return false;
        }

        return true;
    }
}
