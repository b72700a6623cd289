/*
 * Draws a ray attack: the bullet stays at the shooter's spawn point, turns toward the predicted
 * target center, and its local X scale is tweened over the flight time toward a value derived from
 * the 2D distance. Hit effects come next, and then the attack is applied. OnFireCoroutine aims
 * only with the center estimate and waits on ThrowParticle before Execute. The target scale comes
 * either from a configured projectile size or from mesh bounds found through GetValidMeshFilter.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;
using Holoville.HOTween;
using System;
using Object = UnityEngine.Object;

public class RayAttackAction : RangeAttackAction
{
	/// <summary>
	/// Unlike the base, it neither refreshes the cached spawn point nor computes a floor position;
	/// facing and aiming both use the center estimate.
	/// </summary>
	protected override IEnumerator OnFireCoroutine(InteractTarget target, InteractExecution interactExecution)
	{
		Vector3 targetPos = EstimatedCenterPosition(target);
		yield return MissionController.instance.StartCoroutine(ThrowParticle(targetPos));
		interactExecution.Execute(target, this.executioner);
	}

	/// <summary>
	/// Searches children first, then the object itself; a null result is returned after a warning
	/// and is handled by the scale overload below.
	/// </summary>
	MeshFilter GetValidMeshFilter(GameObject gameObject)
	{
		MeshFilter meshFilter = gameObject.GetComponentInChildren<MeshFilter>();
		if (meshFilter == null)
		{
			meshFilter = gameObject.GetComponent<MeshFilter>();
		}
		if (meshFilter == null)
		{
			Log.Warning("Unable to perform get scale if objectToScale doesn't have a valid MeshFilter component. Returning 0");
		}
		return meshFilter;
	}

	/// <summary>
	/// Takes the mesh's X bounds as the unscaled size; each failure path returns 0, which makes the
	/// tween shrink the ray's X scale to zero.
	/// </summary>
	float GetRequiredScaleToCoverDistance(MeshFilter meshFilter, float distanceToCover)
	{
		if (meshFilter == null)
		{
			Log.Warning("Unable to perform get scale if objectToScale doesn't have a valid MeshFilter component. Returning 0");
			return 0;
		}
		if (meshFilter.mesh == null)
		{
			Log.Warning("Unable to perform scale if objectToScale doesn't have a valid mesh. Returning 0");
			return 0;
		}
		/* Considering it's 1x1x1 -> So it will result in meaningful bounds at Least on a Cube*/
		float objectSize = meshFilter.mesh.bounds.size.x;
		// Keeps the division in the overload below away from a zero-width mesh.
		if (Math.Abs(objectSize) < float.Epsilon)
		{
			Log.Warning("Unable to perform scale. current mesh size is 0. Entity: {0}", meshFilter.gameObject.name);
			return 0;
		}
		float objectScale = meshFilter.gameObject.transform.localScale.x;
		return GetRequiredScaleToCoverDistance(objectSize, objectScale, distanceToCover);
	}

	/// <summary>
	/// Distance divided by size times current scale; distance 8, size 1 and scale 2 give 8 / 2 = 4.
	/// </summary>
	float GetRequiredScaleToCoverDistance(float objectSize, float objectScale, float distanceToCover)
	{
		return distanceToCover / (objectSize * objectScale);
	}

	IEnumerator ThrowParticle(Vector3 targetPosition)
	{
		this.executioner.FaceTowards(targetPosition);
		GameObject bulletParticle;
		// Without a projectile the throw ends here, and OnFireCoroutine still calls Execute.
		if (executioner.characterParticles.bulletProjectile == null)
		{
			Log.Error("Entity {0} is trying to use a Ray Attack but doesn't have bullet projectile", this.gameObject.name);
			bulletParticle = null;
			yield break;
		}
		else
		{
			AsyncResult<PrefabProxy> bulletAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams()
			{
				prefabGameObject = executioner.characterParticles.bulletProjectile,
				activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
				parent = MissionController.instance.particlesContainer,
				timeForSelfDestruct = -1, 
			});

			yield return MissionController.instance.StartCoroutine(bulletAsyncResult.WaitForCompletition());
			bulletParticle = bulletAsyncResult.value.gameObject;
			// The start comes from the executioner directly, not from the cached attackSpawnPoint
			// that the estimate used.
			bulletParticle.transform.position = this.executioner.GetRangeAttackSpawnPoint();
			bulletAsyncResult.value.Prefab.SetActive(true);
		}

		GameObject flashParticle = null;
		if (executioner.characterParticles.bulletShotFlash != null)
		{
			AsyncResult<PrefabProxy> flashParticleAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams()
			{
				prefabGameObject = executioner.characterParticles.bulletShotFlash,
				activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
				parent = MissionController.instance.particlesContainer
			});
			yield return MissionController.instance.StartCoroutine(flashParticleAsyncResult.WaitForCompletition());

			flashParticle = flashParticleAsyncResult.value.gameObject;
			flashParticle.transform.position = bulletParticle.transform.position;
			flashParticleAsyncResult.value.Prefab.SetActive(true);

		}

		float angle = Mathf.Atan2(targetPosition.y - bulletParticle.transform.position.y,
		                          targetPosition.x - bulletParticle.transform.position.x) * Mathf.Rad2Deg;
		bulletParticle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

		if (flashParticle != null && flashParticle.particleSystem == null)
		{
			flashParticle.transform.rotation = bulletParticle.transform.rotation;
		}

		// Z is dropped, so depth differences between shooter and target change neither the ray
		// length nor its duration.
		float distanceToCover = (VectorUtils.GetPosition2D(bulletParticle.transform.position) - VectorUtils.GetPosition2D(targetPosition)).magnitude;
		
		float totalTime = distanceToCover / bulletSpeed;
		
		float bulletLocalScale = 0;
		Vector3 localScale = bulletParticle.transform.localScale;
		// A positive configured size is used as is; otherwise the mesh is measured one frame after
		// the bullet was activated.
		if (executioner.characterParticles.bulletProjectileSize > 0)
		{
			bulletLocalScale = GetRequiredScaleToCoverDistance(executioner.characterParticles.bulletProjectileSize, localScale.x, distanceToCover);
		}
		else
		{
			yield return null;
			var meshFilter = GetValidMeshFilter(bulletParticle);
			bulletLocalScale = GetRequiredScaleToCoverDistance(meshFilter, distanceToCover);
		}
		localScale.x = bulletLocalScale;

		// Only X changes, while Y and Z keep the values read before the tween; it is built paused
		// and stepped by MiniGameRealTime's deltaTime.
		var tweener = HOTween.To(bulletParticle.transform, totalTime, new TweenParms()
														.Prop("localScale", localScale)
														.Ease(EaseType.Linear)
		                   .Pause());
		while (!tweener.isComplete)
		{
			tweener.Update(MiniGameRealTime.instance.deltaTime, true);
			yield return null;
		}
		if (executioner.characterParticles.bulletHitFlash)
		{
			AsyncResult<PrefabProxy> hitParticlesAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams()
			{
				prefabGameObject = executioner.characterParticles.bulletHitFlash,
				activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
				parent = MissionController.instance.particlesContainer
			});
			yield return MissionController.instance.StartCoroutine(hitParticlesAsyncResult.WaitForCompletition());
			GameObject hitParticles = hitParticlesAsyncResult.value.gameObject;
			if (hitParticles.particleSystem == null)
			{
				// Places the hit effect half a unit back along Z from the target.
				hitParticles.transform.position = targetPosition - Vector3.forward * 0.5f;
				hitParticles.transform.rotation = bulletParticle.transform.rotation;  
			}
			else
			{
				hitParticles.particleSystem.transform.position = targetPosition - Vector3.forward * 0.5f;
			}
			hitParticlesAsyncResult.value.Prefab.SetActive(true);
		}
		
		Object.Destroy(bulletParticle);
		
		// The bullet and any flash are both destroyed once the ray has finished.
		if (flashParticle != null)
		{
			Object.Destroy(flashParticle);
		}
	}
}
