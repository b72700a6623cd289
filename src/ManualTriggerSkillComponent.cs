/*
 * Fires a skill on demand through Execute. For hero owners it then plays the shared activation
 * prefab inside the hero's particles container.
 */
using UnityEngine;

public class ManualTriggerSkillComponent : TriggerSkillComponent
{
    public virtual void Execute ()
    {
        if(skill == null)
        {
            Log.Warning("ManualTriggerSkillComponent.Execute skill is null.");
            return;
        }

        // The activation prefab still loads after Trigger, even when Trigger declines because the
        // owner is silenced.
        Trigger();

        if( !(skill.interacterEntity is HeroEntity) ) return;
        
        // Without a SkillFactory there is no activation prefab to load, so only the trigger
        // happens.
        if ( DisposableSingleton<SkillFactory>.instance == null ) return;

        if(skill.interacterEntity.entityPrefabBehaviour != null && skill.interacterEntity.entityPrefabBehaviour.particlesContainer != null)
        {
            BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams
                    {
                        prefabGameObject = DisposableSingleton<SkillFactory>.instance.skillActivationPrefab,
                        parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer.transform
                    }
            );
        }
    }
}
