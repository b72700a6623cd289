/*
 * Fires a projectile effect from the executioner toward a target and applies the attack only when
 * the projectile arrives. ExecuteCoroutine records the target's center before the base attack
 * runs. When the fire event comes, OnFireHandler plays the sound, snapshots the attack parameters
 * and starts OnFireCoroutine on the mission controller. That coroutine aims where a character is
 * predicted to be after the flight time, waits for ThrowParticle to tween the bullet there and
 * spawn hit effects, then calls Execute. The estimators and ThrowParticle share the cached spawn
 * point field.
 */
using System;
using System.Collections;
using BridaFen.Common.Singleton;
using Holoville.HOTween;
using UnityEngine;
using Object = UnityEngine.Object;

public class RangeAttackAction : AttackAction
{
	/// <summary>
	/// Extra seconds added to the flight-time estimate before asking a character where it will be.
	/// </summary>
	const float ESTIMATION_DELAY = 0.3f;
	/// <summary>
	/// Target center captured when execution starts; the estimators return it when CanInteract
	/// rejects the target, so the shot still has a destination.
	/// </summary>
	public Vector3 initTargetPosition;
	/// <summary>
	/// Cached spawn point where Vector3.zero means not fetched yet, so a spawn point exactly at the
	/// origin is queried again on every call.
	/// </summary>
	Vector3 attackSpawnPoint;

	/// <summary>
	/// Predicts a character's center at impact: flight time is the straight distance from spawn
	/// point to current center divided by bulletSpeed, plus the delay. For example, 6 units at
	/// speed 12 gives 0.5 + 0.3 = 0.8 seconds of lead. Targets that are not characters return their
	/// current center.
	/// </summary>
	protected Vector3 EstimatedCenterPosition(InteractTarget target)
	{
		if (!this.CanInteract(target))
		{
			return this.initTargetPosition;
		}

		CharacterTarget charTarget = target as CharacterTarget;

		if (charTarget == null)
		{
			return target.GetCenterPosition();
		}

		if (this.attackSpawnPoint == Vector3.zero)
		{
			this.attackSpawnPoint = executioner.assetController.GetRangeAttackSpawnPoint();
		}

		Vector3 shotPosition = this.attackSpawnPoint;
		Vector3 targetPosition = target.GetCenterPosition();

		float estimatedTime = (targetPosition - shotPosition).magnitude / this.bulletSpeed;
		return charTarget.GetEstimatedCenterPosition(estimatedTime + ESTIMATION_DELAY);
	}

	/// <summary>
	/// Uses the same timing as EstimatedCenterPosition, measured to the center, but returns the
	/// predicted floor position that ThrowParticle uses to turn the shooter.
	/// </summary>
	protected Vector3 EstimatedFloorPosition(InteractTarget target)
	{
		if (!this.CanInteract(target))
		{
			return this.initTargetPosition;
		}

		CharacterTarget charTarget = target as CharacterTarget;

		if (charTarget == null)
		{
			return target.GetPosition();
		}

		if (this.attackSpawnPoint == Vector3.zero)
		{
			this.attackSpawnPoint = executioner.assetController.GetRangeAttackSpawnPoint();
		}

		Vector3 shotPosition = this.attackSpawnPoint;
		Vector3 targetPosition = target.GetCenterPosition();

		float estimatedTime = (targetPosition - shotPosition).magnitude / this.bulletSpeed;
		return charTarget.GetEstimatedPosition(estimatedTime + ESTIMATION_DELAY);
	}

	public override IEnumerator ExecuteCoroutine(InteractTarget target, InteractExecution interactExecution)
	{
		// Must be set before the base coroutine runs, because the fire handler it triggers can
		// fall back to this position.
		this.initTargetPosition = target.GetCenterPosition();
		yield return StartCoroutine(base.ExecuteCoroutine(target, interactExecution));
	}

	protected override void OnFireHandler(InteractTarget target, InteractExecution interactExecution)
	{
		if (this.executioner == null)
		{
			return;
		}
		interactExecution.PlayOnFireSound(this.executioner);

		AttackInteractExecution atkInteractExecution = interactExecution as AttackInteractExecution;
		if (atkInteractExecution != null)
		{
			// Stored on the execution before the projectile flies, so they reflect the shooter at
			// the moment of firing.
			atkInteractExecution.attackParams = this.executioner.CalculateAttackParams();
		}

		if (MissionController.instance != null)
		{
			// Runs on the mission controller, so its lifetime follows that object rather than this
			// component; without a mission controller neither the shot nor its Execute happens.
			MissionController.instance.StartCoroutine(OnFireCoroutine(target, interactExecution));
		}
	}

	protected virtual IEnumerator OnFireCoroutine(InteractTarget target, InteractExecution interactExecution)
	{
		// Refreshed on each shot so that both estimates and the bullet's start use the shooter's
		// current spawn point.
		this.attackSpawnPoint = executioner.assetController.GetRangeAttackSpawnPoint();
		Vector3 targetPos = EstimatedCenterPosition(target);
		Vector3 targetFloorPos = EstimatedFloorPosition(target);
		yield return MissionController.instance.StartCoroutine(ThrowParticle(targetPos, targetFloorPos));
		// Reached after ThrowParticle ends, including an early stop on a NaN target, so the attack
		// lands at arrival time.
		interactExecution.Execute(target, this.executioner);
	}

	IEnumerator ThrowParticle(Vector3 targetPosition, Vector3 targetFloorPosition)
	{
		// A NaN destination ends the throw with only a warning.
		if (VectorUtils.IsNaN(targetPosition))
		{
			if (executioner != null)
			{
				Log.Warning(executioner, "Unable to throw particle to target: {0}, from entity: {1}, because targetPosition is NaN", executioner.targetCharacter.gameObject.PathName(), executioner.gameObject.PathName());
			}
			else
			{
				Log.Warning(this, "Unable to throw particle from GameObject: {0} because targetPosition is NaN. Also, executioner is null", gameObject.PathName());
			}
			yield break;
		}
		this.executioner.FaceTowards(targetFloorPosition);
		if (executioner.characterParticles.bulletProjectile == null)
		{
			EnemyEntity enemy = executioner as EnemyEntity;
			if(enemy != null){
				Log.Error("Enemy {0} is ranged, but it doesn't have a bullet projectile", enemy.enemyDM != null ? enemy.enemyDM.id : "null enemy entity");
			}

			HeroEntity hero = executioner as HeroEntity;
			if(hero != null){
				Log.Error("Hero {0} is ranged, but it doesn't have a bullet projectile", hero.championDM != null ? hero.championDM.id : "null hero dm");	
			}
		}
		AsyncResult<PrefabProxy> bulletAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams()
		{
			prefabGameObject = executioner.characterParticles.bulletProjectile,
			activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
			parent = MissionController.instance.particlesContainer,
			timeForSelfDestruct = -1,
		});

		yield return MissionController.instance.StartCoroutine(bulletAsyncResult.WaitForCompletition());
		GameObject bulletParticle = bulletAsyncResult.value.gameObject;
		// Placed before activation, since the bullet was loaded inactive.
		bulletParticle.transform.position = this.attackSpawnPoint;
		bulletAsyncResult.value.Prefab.SetActive(true);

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

		// Only X and Y are used, so the bullet turns around Z; a target 1 up and 1 right gives
		// Atan2(1, 1) = 45 degrees.
		var angle = Mathf.Atan2(targetPosition.y - bulletParticle.transform.position.y, targetPosition.x - bulletParticle.transform.position.x) * Mathf.Rad2Deg;
		if(float.IsNaN(angle)) {
			Log.Warning("ThrowParticle: angle is NAN!!");
		}
		else {
			bulletParticle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
		}

		// The flash copies the bullet rotation only when it has no particleSystem component.
		if (flashParticle != null && flashParticle.particleSystem == null)
		{
			flashParticle.transform.rotation = bulletParticle.transform.rotation;
		}

		float totalTime = (bulletParticle.transform.position - targetPosition).magnitude / bulletSpeed;

		Tweener tweener;
		tweener = HOTween.To(bulletParticle.transform, totalTime, new TweenParms()
		                  .Prop("position", targetPosition)
		                  .Ease(EaseType.Linear));
		// Paused so it advances only through the manual Update below, which steps it by
		// MiniGameRealTime's deltaTime each frame until complete.
		tweener.Pause();

		while (!tweener.isComplete)
		{
			tweener.Update(MiniGameRealTime.instance.deltaTime, true);
			yield return null;
		}

		if (this.executioner != null && this.executioner.characterParticles != null && executioner.characterParticles.bulletHitFlash)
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
				// Puts the hit effect 50 units back along Z from the target; without a
				// particleSystem it also takes the bullet's rotation.
				hitParticles.transform.position = targetPosition - Vector3.forward * 50;
				hitParticles.transform.rotation = bulletParticle.transform.rotation;
			}
			else
			{
				hitParticles.particleSystem.transform.position = targetPosition - Vector3.forward * 50;
			}
			hitParticlesAsyncResult.value.Prefab.SetActive(true);
		}
		Object.Destroy(bulletParticle);
	}
}
