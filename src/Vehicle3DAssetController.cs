/*
 * Drives a vehicle model's animator: it turns the animator's transform to face a 2D target, and it
 * fires one trigger for each new animation id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Vehicle3DAssetController : BaseAssetController
{

	Animator animator;

	protected override void Awake()
	{
		base.Awake();
		animator = GetComponentInChildren<Animator>();
	}

	public override void FaceTowards(Vector2 targetPosition, Vector2 position2D)
	{
		Vector2 direction = (targetPosition - position2D).normalized;
		lastFacedDirection = direction;
		// The y component is divided by sin(45°) before atan2, which stretches it by about √2. For
		// example, direction (0.6, 0.8) gives atan2(1.131, 0.6) ≈ 62.1° instead of 53.1°.
		float angle = Mathf.Atan2(direction.y / Mathf.Sin(Mathf.PI / 4), direction.x);
		animator.transform.localRotation = Quaternion.Euler(0f, -angle * Mathf.Rad2Deg, 0f);
	}

	public override void PlayAnimation(AnimationId animationId, Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, float maxDuration, bool forceAnimation)
	{
		// A forced request is only logged; the animation still plays as normal.
		if(forceAnimation)
		{
			Log.Error("forceAnimation not suported... " + this.gameObject.PathName());
		}
		if(currentAnimationId == animationId)
		{
			return;
		}
		currentAnimationId = animationId;
		// The trigger name is the enum's ToString(), so the animator needs triggers with exactly
		// those names. A repeated id returns early above, so the same trigger is not fired again.
		animator.SetTrigger(animationId.ToString());
	}

	public override Vector3 GetRangeAttackSpawnPoint()
	{
		return transform.position;
	}

	public override IEnumerator FaceTowardsCoroutine(Vector2 targetPosition2D, Vector2 position2D)
	{
		// The rotation is applied at once, and the coroutine only waits one frame.
		FaceTowards(targetPosition2D, position2D);
		yield return null;
	}
}
