/*
 * Aims an area skill at a point: the position passed in the skill parameters, or else the caster's
 * target's collider position projected to 2D. The area's center follows that point.
 * ShowDistanceLimit can load a range marker scaled by the scope's distance limit.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class TargetExplosionScopeSkillComponent : AreaScopeSkillComponent
{
    protected float distanceLimit { get {return skill.datamodel.scope.distanceLimit;} }

    protected virtual Vector2 target
    { 
        get 
        {                         
            if(skill.skillParams != null)
            {
                return skill.skillParams.GetPosition();
            }
            
            // Reached only without skill parameters, so it needs a target character that has a
            // main collider.
            return VectorUtils.GetPosition2D(skill.interacterEntity.targetCharacter.mainCollider.transform.position);
        }           
    }

    public override Vector2 center { get { return target; } }

    public override void ShowDistanceLimit()
    {
        // A limit of zero or less means no marker is shown.
        if(distanceLimit <= 0)
            return;

        if(skill.interacterEntity == null || skill.interacterEntity.entityPrefabBehaviour == null)
            return;

        // The loaded prefab's own scale is multiplied: a limit of 4 makes the marker four times
        // its authored size.
        Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams
        {
            assetName = "EffectPrefabs/ScopeVisualizers/AreaRangeVisualizer.prefab",
            bundleId = -1,
            parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer
        },
        (PrefabProxy prefabProxy) => { if(prefabProxy != null && prefabProxy.transform) prefabProxy.transform.localScale *= distanceLimit; } );
    }
             
    protected override void OnDrawGizmos()
    {
        // Gizmos are skipped without a target, because the base drawing reads center, which needs
        // one.
        if(skill.interacterEntity == null || skill.interacterEntity.targetCharacter == null)
            return;

        base.OnDrawGizmos();
    }
}
