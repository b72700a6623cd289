/*
 * Performs a range attack with no travelling projectile. It switches on the entity's pulse asset,
 * spawns optional shot and hit flashes, and executes the interaction in the same fire step. Each
 * flash is placed 100 units along -Vector3.forward from its anchor.
 */
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections;


public class PulseAttackAction : RangeAttackAction {


    protected override IEnumerator OnFireCoroutine(InteractTarget target, InteractExecution interactExecution ) {
        if (executioner.characterParticles.pulseAsset == null ) {
            Log.Error("Unable to start pulse attack type if there is no pulse asset set to this entity [{0}]", executioner.name );
            yield break;
        }
        executioner.characterParticles.pulseAsset.SetActive(true);
        if (executioner.characterParticles.bulletShotFlash != null ) {

            // The shot flash is parented to the executioner, so it moves with it.
            var flashParticleAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams {
                prefabGameObject = executioner.characterParticles.bulletShotFlash,
                activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
                parent = executioner.transform,
                timeForSelfDestruct = -1,
            });
            yield return MissionController.instance.StartCoroutine(flashParticleAsyncResult.WaitForCompletition());
            var flashParticle = flashParticleAsyncResult.value.gameObject;
            flashParticle.transform.position = executioner.characterParticles.pulseAsset.transform.position - Vector3.forward * 100;
            flashParticleAsyncResult.value.Prefab.SetActive(true);

        }
        if (executioner.characterParticles.bulletHitFlash != null ) {
            var hitParticleAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams {
                prefabGameObject = executioner.characterParticles.bulletHitFlash,
                activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
                parent = MissionController.instance.particlesContainer,
            });
            yield return MissionController.instance.StartCoroutine(hitParticleAsyncResult.WaitForCompletition());
            var hitParticle = hitParticleAsyncResult.value.gameObject;
            // The hit flash goes at the target's current center when CanInteract still accepts the
            // target; otherwise it falls back to initTargetPosition.
            if(CanInteract(target))
                hitParticle.transform.position = target.GetCenterPosition() - Vector3.forward * 100;
            else
                hitParticle.transform.position = initTargetPosition - Vector3.forward * 100;

            hitParticleAsyncResult.value.Prefab.SetActive(true);
        }

         
        // The interaction is applied right after the flashes are placed, and the coroutine then
        // waits one frame before ending.
        interactExecution.Execute(target, executioner);
        yield return null;
    }
}
