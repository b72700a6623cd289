/*
 * Selects a splash target set: the caster's current target first, then every other entity with a
 * collider inside the scope radius around the impact point.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class SplashScopeSkillComponent : LastScopeSkillComponent
{
    public override List<Entity> entityList
    {
        get
        {
            var entityList = new List<Entity>();

            var targetPos = skill.interacterEntity.targetCharacter;
            entityList.Add(targetPos);
            
            var center = Vector3.zero;
            
            // The center comes from the skill parameters if they are given, else from the target's
            // 2D position, else it stays at zero and an error is logged.
            if(skill.skillParams != null)
                center = (Vector3) skill.skillParams.GetPosition();
            else if(targetPos != null)
                center = (Vector3) targetPos.position2D;
            else
                Log.Error(this, "Unable to set center position using caster's target position. Using zero as center position");

            center = VectorUtils.GetEntityPosition3D(center); 

            // The sphere overlap uses 3D colliders, which is why the 2D center is lifted to 3D
            // first.
            var colliders = Physics.OverlapSphere(center, skill.datamodel.scope.radius);
            foreach (var collider in colliders)
            {
                var entity = ColliderListener.GetEntity(collider);
                if (entity == null) continue;
                // The main target is skipped here because it is already first in the list.
                if (entity == targetPos) continue;
                entityList.Add((Entity) entity);
            }

            return entityList;
        }
    }
}
