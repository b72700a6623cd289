/*
 * Makes the caster rise, apply the effect from the air, then dive onto the target. Excecute fixes
 * the target position from the scope and starts a coroutine that chains two one-second HOTween
 * moves, each awaited by polling a flag set in its OnComplete. The scope is applied at the top of
 * the rise, and completion is reported only after the dive ends.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


public sealed class FlyAttackEffectSkillComponent : AttackEffectSkillComponent {

	private Vector3 targetPos;
	/// <summary>
	/// Rise offset added to the caster's current position: 50 units up and 100 units back.
	/// </summary>
	private Vector3 flyingPos = 50 * Vector3.up + 100 * Vector3.back;

	public override void Excecute() {
		// Mouse and area scopes use their centre; every other scope uses the caster's target
		// character position.
		if (skill.scope is MousePositionScopeSkillComponent) {
			MousePositionScopeSkillComponent scopeComp = skill.scope as MousePositionScopeSkillComponent;
			targetPos = scopeComp.center;
		} else if (skill.scope is AreaScopeSkillComponent) {
			AreaScopeSkillComponent scopeComp = skill.scope as AreaScopeSkillComponent;
			targetPos = scopeComp.center;
		} else {
			targetPos = skill.interacterEntity.targetCharacter.transform.position;
		}

		StartCoroutine(ExcecuteCoroutine());
	}

	private IEnumerator ExcecuteCoroutine() {
		// Ends the coroutine without notifying completion if the component, the skill or the
		// caster's particle container is missing.
		if(this == null || skill == null || skill.interacterEntity == null || skill.interacterEntity.entityPrefabBehaviour == null || skill.interacterEntity.entityPrefabBehaviour.particlesContainer == null) {
			Log.Error("FlyAttackEffectSkillComponent.ExcecuteCoroutine null reference (1)");
			yield break;
		}

		if(effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.selfAssetName)) { 
			Log.Debug("Self asset exists");

			// The mouse position is taken before the load, so the self effect faces where the
			// mouse was at launch.
			var mousePosition = DisposableSingleton<InputManager>.instance.mousePositionWorld;

			BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams() {
				assetName = effectDatamodel.asset.selfAssetName,
				bundleId = effectDatamodel.asset.selfBundleId,
				parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer.transform,
				usePrefabTransform = true
			}, (PrefabProxy prefabProxy) => {
				if (prefabProxy != null && prefabProxy.transform != null) {
					prefabProxy.transform.LookAt(mousePosition);
				}
			});
		}
		
		// Keeps the caster's starting depth so the dive ends at its original z instead of the
		// target's.
		float savedZ = skill.interacterEntity.transform.position.z;
		bool ready = false;
		// First tween: moves the caster to the rise point; the loop below waits for its
		// OnComplete.
		HOTween.To(skill.interacterEntity.transform, 1f, new TweenParms().Prop("position", skill.interacterEntity.transform.position + flyingPos)
		           .OnComplete(() => {
			ready = true;
		}));
		while (!ready) {
			yield return null;
		}

		// The effect hits its targets while the caster is at the peak, before the dive.
		ExcecuteScope();

		if (effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.locationAssetName)) {
			// Vector3 is a struct, so this copy keeps the target position from before the z change
			// below; the location asset is placed there when its load finishes.
			var targetPosCache = targetPos;
			BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams() {
				assetName = effectDatamodel.asset.locationAssetName,
				bundleId = effectDatamodel.asset.locationBundleId
			}, (PrefabProxy prefabProxy) => {
				if (prefabProxy != null && prefabProxy.transform != null) {
					prefabProxy.transform.position = targetPosCache;
				}
			});
		}
		
		targetPos.z = savedZ;
		ready = false;
		// Second tween: the dive to the target, at the original depth.
		HOTween.To(skill.interacterEntity.transform, 1f, new TweenParms().Prop("position", targetPos)
		           .OnComplete(() => {
			ready = true;
		}));
		while (!ready) {
			yield return null;
		}

		HeroEntity hero = skill.interacterEntity as HeroEntity;
		if (hero != null) {
			// Sends a hero to the point it already occupies after the tween has moved it.
			hero.GoToPosition(hero.position2D);
		}

		NotifyExecutionCompleted();
	}
}
