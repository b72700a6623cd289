/*
 * Moves the caster in a straight line toward the scope's target at a fixed step per frame.
 * Excecute reads the step length from the first amount and the end point from the scope, then
 * starts the dash coroutine and may attach a self effect turned toward the mouse. When the dash
 * ends, the coroutine loads a location effect and reports completion, so onExecuted fires only
 * after the movement.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;


public sealed class DashEffectSkillComponent : EffectSkillComponent {
	/// <summary>
	/// Replaces the base flow entirely, so the base's on-fire sound, location prefab and scope
	/// execution do not run here.
	/// </summary>
	public override void Excecute() {
		float speed = 0;

		AmountDM firstAmount = effectDatamodel.firstAmount;
		// A non-QUANTITY first amount cancels the dash before any movement or completion notice.
		if (firstAmount.amountType == AmountType.QUANTITY) {
			speed = firstAmount.value;
		} else {
			Log.Warning("WARNING: AMOUNT DEFINITION TYPE FOR DASH MUST BE QUANTITY, CANCELLING DASH");
			return;
		}

		Vector3 endPosition = Vector3.zero;

		// Area scopes give a 2D centre that is lifted into 3D, cone scopes give a 3D centre
		// directly, and all other scopes use the first listed entity.
		if (skill.scope is AreaScopeSkillComponent) {
			AreaScopeSkillComponent scopeComp = skill.scope as AreaScopeSkillComponent;
			endPosition = VectorUtils.GetPosition3D(scopeComp.center);
		} else if (skill.scope is ConeScopeSkillComponent) {
			ConeScopeSkillComponent scopeComp = skill.scope as ConeScopeSkillComponent;
			endPosition = scopeComp.center;
		} else {
			var list = skill.scope.entityList;
			if (list.Count > 0) {
				endPosition = list[0].transform.position;
			} else {	
				Log.Warning("WARNING: DASH WITH NO TARGET, CANCELLING DASH");
				return;
			}
		}

		Vector2 dist = VectorUtils.GetPosition2D(endPosition) - skill.interacterEntity.position2D;
		StartCoroutine(DashCoroutine(dist, speed * 1));

		if (effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.selfAssetName)) { 
			Log.Debug("Self asset exists");
			if(skill != null &&
			   skill.interacterEntity != null &&
			   skill.interacterEntity.entityPrefabBehaviour != null &&
			   skill.interacterEntity.entityPrefabBehaviour.particlesContainer != null)
			{
				// The self asset is parented to the caster's particle container, and once it loads
				// it is turned to face the current mouse world position.
				var assetFactory= BridaFen.Common.Singleton.Singleton<AssetFactory>.instance;
				var assetFactoryParams = new AssetFactory.AssetFactoryParams()
				{
					assetName = effectDatamodel.asset.selfAssetName,
					bundleId = effectDatamodel.asset.selfBundleId,
					parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer.transform,
					usePrefabTransform = true
				};
				
				assetFactory.LoadAsset (assetFactoryParams, (PrefabProxy prefabProxy) => 
				                        {
					if (prefabProxy != null) {
						var assetObject = prefabProxy.gameObject;
						assetObject.transform.LookAt(DisposableSingleton<InputManager>.instance.mousePositionWorld);
					}
				});
			}
		}
	}

	private IEnumerator DashCoroutine(Vector2 dist, float speed) {
		// The number of frames is distance divided by speed, rounded: a distance of 100 at speed
		// 20 gives 5 frames of 20 units each.
		int time = Mathf.RoundToInt(dist.magnitude / speed);
		Vector2 deltaPos = dist / time;
		
		// Turns the caster toward the first step before moving, so it faces the dash direction.
		skill.interacterEntity.FaceTowards(skill.interacterEntity.position2D + deltaPos);

		for (int i = 0; i < time; i++) {
			skill.interacterEntity.position2D += deltaPos;
			// Any non-instruction yield value makes the Unity coroutine resume on the next frame,
			// so the caster moves one step per frame.
			yield return 1;
		}

		if (effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.locationAssetName)) {
			// The location asset attaches to the particles of the caster's target character, not
			// to the dash end point.
			BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams() {
				assetName = effectDatamodel.asset.locationAssetName,
				bundleId = effectDatamodel.asset.locationBundleId,
				parent = skill.interacterEntity.targetCharacter.characterParticles.transform,
				usePrefabTransform = true
			});
		}

		NotifyExecutionCompleted();
	}
}
