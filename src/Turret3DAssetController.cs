using System;
using System.Collections;
using System.Collections.Generic;
using Behaviours;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Drives a turret's look: a fixed tilted pose, the top turning toward targets, idle sweeps when no
/// animator exists, bool-driven animations with finish and event callbacks, and an arena repair
/// overlay.
/// </summary>
public class Turret3DAssetController : BaseAssetController
{

	const float ROTATION_SPEED = 500f;
	public const string ACTION_LAYER_NAME = "ActionLayer";

	IEnumerator currentFaceTowardsCoroutine;
	IEnumerator currentRotateOnIdleCoroutine;
	bool canRotateOnIdle;
	/// <summary>
	/// Only the setter pushes the value to the animator, so assign through animationSpeed rather
	/// than the field.
	/// </summary>
	float _animationSpeed = 1f;
	float animationSpeed
	{
		get
		{
			return _animationSpeed;
		}
		set
		{
			_animationSpeed = value;
			RefreshAnimatorSpeed(_animationSpeed);
		}
	}

	GameObject arenaRepairContainer;

	// Animation Ids
	protected static Dictionary<AnimationId, int> animationIdHashes = new Dictionary<AnimationId, int>
	{
		{ AnimationId.attack, Animator.StringToHash("attackBool") },
		{ AnimationId.idle, Animator.StringToHash("idleBool") },
		{ AnimationId.rotate, Animator.StringToHash("rotateBool") },
		{ AnimationId.skill, Animator.StringToHash("skillBool") },
	};

	// Animation State Hashes
	protected static Dictionary<AnimationId, int> animationStateHashes = new Dictionary<AnimationId, int>
	{
		{ AnimationId.attack, Animator.StringToHash(ACTION_LAYER_NAME + ".attack_state") },
		{ AnimationId.idle, Animator.StringToHash(ACTION_LAYER_NAME + ".idle_state") },
		{ AnimationId.rotate, Animator.StringToHash(ACTION_LAYER_NAME + ".rotate_state") },
		{ AnimationId.skill, Animator.StringToHash(ACTION_LAYER_NAME + ".skill_state") },
	};

	public Transform turretTop;
	public Transform spawnPoint;

	public PrefabProxy decorationProxy;

	public Animator animator;
	public AnimationEventListener animationEventListener;

	/// <summary>
	/// The root keeps a fixed 90/-45 tilt while only turretTop turns, which is why the facing math
	/// divides the y component by sin 45.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		transform.localScale = ASSET_GLOBAL_SCALE * Vector3.one;
		transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, -45f));
		turretTop.localRotation = Quaternion.Euler(0, 90f, 0);
		canRotateOnIdle = true;

		if(animator == null)
		{
			animator = GetComponentInChildren<Animator>();
		}
		// An Animator with no controller is treated as missing, so the turret falls back to idle
		// sweeping and instant callbacks.
		if(animator != null && animator.runtimeAnimatorController == null)
		{
			animator = null;
		}

		if(animationEventListener == null && animator != null)
		{
			animationEventListener = animator.gameObject.GetComponent<AnimationEventListener>();
			if(animationEventListener == null)
			{
				animationEventListener = animator.gameObject.AddComponent<AnimationEventListener>();
			}
			else
			{
				/*
				* Implemented in order to warn about situations similar to PR 8945
				* There could be more than one AnimationEventListener component attached to the prefab
				*/
				Log.Debug("There is already an AnimationEventListener attached to {0}", animator.gameObject.PathName());
			}
		}

		// Registration is keyed by instance id and is undone in OnDestroy under the same animator
		// check; both conditions must stay in step.
		if(animator != null)
		{
			MiniGameRealTime.instance.AddTimeScaleChangeReceiver(GetInstanceID(), RefreshAnimatorSpeed);
		}
	}

	/// <summary>
	/// Idle sweeping runs only for turrets without an animator, and only while canRotateOnIdle is
	/// set.
	/// </summary>
	void OnEnable()
	{
		if(animator == null && canRotateOnIdle)
		{
			currentRotateOnIdleCoroutine = RotateOnIdle();
			StartCoroutine(currentRotateOnIdleCoroutine);
		}
	}

	void OnDisable()
	{
		if(currentRotateOnIdleCoroutine != null)
		{
			StopCoroutine(currentRotateOnIdleCoroutine);
		}
	}

	public void RefreshAnimatorSpeed(float timeScale)
	{
		if(animator == null)
		{
			return;
		}

		animator.speed = timeScale;
	}

	public override void FaceTowards(Vector2 targetPosition, Vector2 position2D)
	{
		Vector2 direction = (targetPosition - position2D).normalized;
		lastFacedDirection = direction;
		// The y component is stretched by 1/sin 45 to undo the tilted view. For example, direction
		// (0.707, 0.707) gives atan2(1, 0.707), about 54.7 degrees, rather than 45.
		float angle = Mathf.Atan2(direction.y / Mathf.Sin(Mathf.PI / 4), direction.x);
		turretTop.localRotation = Quaternion.Euler(0f, -angle * Mathf.Rad2Deg, 0f);
	}

	public override void PlayAnimation(AnimationId animationId, Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, float maxDuration, bool forceAnimation)
	{
		// With no animator, both callbacks fire at once with success so callers never wait. This
		// path also restarts the idle sweep.
		if(animator == null)
		{
			if(animationFinishedCb != null)
			{
				animationFinishedCb(true);
			}
			if(eventInfo != null)
			{
				eventInfo.cb();
			}

			if(canRotateOnIdle)
			{
				if(currentRotateOnIdleCoroutine != null)
				{
					StopCoroutine(currentRotateOnIdleCoroutine);
				}
				currentRotateOnIdleCoroutine = RotateOnIdle();
				StartCoroutine(currentRotateOnIdleCoroutine);
			}
			return;
		}
		StartCoroutine(PlayAnimationCoroutine(animationId, maxDuration, animationFinishedCb, eventInfo, forceAnimation));
	}

	IEnumerator RotateOnIdle()
	{
		// Each sweep alternates side, and each swing adds the previous offset so it crosses back
		// past centre. For example, swings of 40 then 30 rotate by +40 and then -70.
		yield return StartCoroutine(MiniGameRealTime.instance.Wait(3f));

		int lastDirection = 1;
		int lastRotation = 0;

		while(true)
		{
			int rotation = UnityEngine.Random.Range(25, 90);
			Vector2 direction = RotateVector(turretTop.forward, (rotation + lastRotation) * lastDirection);
			lastRotation = rotation;
			lastDirection *= -1;
			currentFaceTowardsCoroutine = _FaceTowardsCoroutine(direction.normalized);
			yield return StartCoroutine(currentFaceTowardsCoroutine);
			int waitFor = UnityEngine.Random.Range(3, 6);
			yield return StartCoroutine(MiniGameRealTime.instance.Wait(waitFor));
		}
	}

	/// <summary>
	/// Plain 2D rotation of the x and y parts of v; z is ignored.
	/// </summary>
	Vector2 RotateVector(Vector3 v, float degrees)
	{

		float sinus = Mathf.Sin(degrees * Mathf.Deg2Rad);
		float cosinus = Mathf.Cos(degrees * Mathf.Deg2Rad);
		float tx = v.x;
		float ty = v.y;

		Vector2 ret = new Vector2
		{
			x = (cosinus * tx) - (sinus * ty),
			y = (sinus * tx) + (cosinus * ty)
		};
		return ret;
	}

	IEnumerator PlayAnimationCoroutine(AnimationId animationId, float maxDuration, Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, bool forceAnimation)
	{
		// A repeat request for the animation already running is dropped, and its callbacks are
		// never invoked.
		if(currentAnimationId == animationId)
		{
			if(eventInfo != null || animationFinishedCb != null)
			{
				Log.Error("An animation with events or callbacks should not called more than once at the same time: {0} .. {1} ", currentAnimationId, this.gameObject.PathName());
			}
			yield break;
		}

		SWAnimationInfo currentAnimationInfo = animationsInfo[currentAnimationId];
		SWAnimationInfo newAnimationInfo = animationsInfo[animationId];

		// If it is a skill it should be forced since it is probably a power wave, and death has every single priority.
		// I mean, having passed this point it means the character is alive.
		// And finally, some animations don't have priorities, so operations like "NULL >= number" doesn't make any sense.
		forceAnimation = forceAnimation && currentAnimationId != AnimationId.skill;
		// An unforced request loses to a non-looping current animation of equal or higher
		// priority, and its callback gets false.
		if(!forceAnimation && !currentAnimationInfo.doesLoop && (currentAnimationInfo.priority >= newAnimationInfo.priority))
		{
			if(animationFinishedCb != null)
			{
				animationFinishedCb(false);
			}
			yield break;
		}

		currentAnimationId = animationId;
		int resetHash = animationIdHashes[animationId];
		// Every bool except idle is cleared, so leaving all others false is what returns the
		// animator to idle.
		foreach(AnimationId animId in animationIdHashes.Keys)
		{
			if(animId != AnimationId.idle)
			{
				animator.SetBool(animationIdHashes[animId], (animId == animationId));
			}
		}

		// Looping animations never report completion; their callbacks are not called.
		if(newAnimationInfo.doesLoop)
		{
			yield break;
		}
		int newAnimationHash = animationStateHashes[animationId];

		// Configure events. The order is important here.
		// You have to setup both of them better to not reverse them, both will give you problems.
		// You were warned.
		Action cb = null;
		bool eventIsEllapsed = false;
		if(eventInfo != null)
		{
			if(eventInfo.cb == null)
			{
				Log.Error("eventInfo has a null cb!");
				animationEventListener.cb = null;
			}
			else
			{
				cb = () =>
				{
					eventIsEllapsed = true;
					eventInfo.cb();
				};
				animationEventListener.cb = cb;
			}
		}
		else
		{
			animationEventListener.cb = null;
		}

		/*
		1) If it is the very first time animation is called, it has to wait.
		   since I do not know how to check the moment where a new animation
		   settled, this is the way I could think of.
		2) Since I was forced to write the previous point, only this way of checking can
		   be done.
		*/
		while(animator.GetCurrentAnimatorStateInfo((int)AnimatorStateLayer.Action).nameHash != newAnimationHash && currentAnimationId == animationId)
		{
			yield return null;
		}

		/* Here the setup of the animation has been completed (Or this way should be considered)
		   So anything stopping the animation means some kind of interruption for some reason has happened.
		 */
		if(currentAnimationId != animationId)
		{
			if(animationFinishedCb != null)
			{
				animationFinishedCb(false);
			}
			yield break;
		}

		/*
		If you have death animation, play it whole. Actually doing it is easy,
		we just need to check if the animation is done. Why? because its a death.
		*/
		if(currentAnimationId == AnimationId.death)
		{
			float normalizedTime = -1.0f;
			float normalizedDiff = -1.0f;
			// The loop stops when normalizedTime reaches 1 or stops increasing, so a stuck or
			// wrapped state does not hang it.
			while(currentAnimationId == animationId)
			{
				var animInfo = animator.GetCurrentAnimatorStateInfo((int)AnimatorStateLayer.Action);
				normalizedDiff = normalizedTime;
				normalizedTime = animInfo.normalizedTime;
				if(normalizedTime > normalizedDiff && normalizedTime < 1.0f)
				{
					yield return null;
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			/*
			Any other animations, in the other hand, are normal. Farewell bye bye.
			Wait until something stops the animation. But I can assume the animation has been fully completed at this point since
			the animation has been set and configuration has been successful because it surpassed point 2 of the previous code.
			*/
			while(animator.GetCurrentAnimatorStateInfo((int)AnimatorStateLayer.Action).nameHash == newAnimationHash && currentAnimationId == animationId)
			{
				yield return null;
			}
		}

		// Something set an wrong animation id in animator during this iteration. We have to interrupt.
		if(currentAnimationId != animationId)
		{
			if(animationFinishedCb != null)
			{
				animationFinishedCb(false);
			}
			yield break;
		}

		/*
		Cleaning up. cb and animationEventListener.cb has to be different to null in order to get the position we are interested in playing.
		*/
		animationEventListener.cb = null;
		// If the clip fired no event, the event callback still runs once here, so callers always
		// get it exactly once.
		if(cb != null)
		{
			// Only call the cb when the animation has finished and did not produce an event itself. Otherwise some
			// condition may be checked twice. As example Skill_50004.
			if(!eventIsEllapsed)
			{
				eventInfo.cb();
			}
		}

		if(animationFinishedCb != null)
		{
			animationFinishedCb(true);
		}

		/*
		Animator should be back to normal.
		*/
		animationSpeed = 1f;

		/* If the animation is death, we don't need to stay here
		*/
		if(currentAnimationId == AnimationId.death)
		{
			yield break;
		}

		// Death keeps currentAnimationId set, so every later request for the same id is dropped.
		currentAnimationId = AnimationId.NONE;
		animator.SetBool(resetHash, false);

		/*
		Idle animation should be played. I may send a default animation - I don't see why.
		*/
		if(newAnimationInfo.playIdleAfter)
		{
			PlayAnimation(defaultAnimation, null, null, float.MaxValue, false);
		}
	}

	public override Vector3 GetRangeAttackSpawnPoint()
	{
		return spawnPoint.position;
	}

	public override IEnumerator FaceTowardsCoroutine(Vector2 targetPosition2D, Vector2 position2D)
	{
		if(currentFaceTowardsCoroutine != null)
		{
			StopCoroutine(currentFaceTowardsCoroutine);
		}

		if(currentRotateOnIdleCoroutine != null)
		{
			StopCoroutine(currentRotateOnIdleCoroutine);
		}

		currentFaceTowardsCoroutine = currentRotateOnIdleCoroutine = null;

		Vector2 direction = (targetPosition2D - position2D).normalized;
		currentFaceTowardsCoroutine = _FaceTowardsCoroutine(direction);
		yield return StartCoroutine(currentFaceTowardsCoroutine);
	}

	IEnumerator _FaceTowardsCoroutine(Vector2 direction)
	{
		// The target angle is normalised to 0..360 to match eulerAngles.y, which the loop compares
		// against.
		float finalAngle3D = -Mathf.Atan2(direction.y / Mathf.Sin(Mathf.PI / 4), direction.x) * Mathf.Rad2Deg;
		finalAngle3D = (finalAngle3D < 0) ? finalAngle3D + 360f : finalAngle3D;

		// The turn direction is chosen once from the cross product's sign and is not re-evaluated
		// while turning.
		float direcion = (Vector3.Cross(direction, turretTop.forward).z > 0) ? 1f : -1f;

		while(true)
		{
			float currentAngle = turretTop.localRotation.eulerAngles.y;
			float deltaAngle = direcion * MiniGameRealTime.instance.deltaTime * ROTATION_SPEED;
			// The final step snaps to the target once the remaining gap is within one frame's
			// step, which avoids overshooting back and forth.
			if(Mathf.Abs(finalAngle3D - currentAngle) <= Math.Abs(deltaAngle))
			{
				turretTop.localRotation = Quaternion.Euler(0.0f, finalAngle3D, 0.0f);
				break;
			}
			else
			{
				turretTop.localRotation = Quaternion.Euler(0.0f, currentAngle + deltaAngle, 0.0f);
				yield return null;
			}
		}
		yield return null;
	}

	public override void ConfigureArenaMode(Transform parent)
	{
		string repairTower = ClientDataModel.current.arenaControlVarsDM.towerRepairAssetId;
		AssetScreenDM asDm = ClientDataModel.current.generalAssetsDM.TryGetValue(repairTower);
		if(asDm == null)
		{
			Log.Warning("Turret3DAssetController: Could not load asset {0}", repairTower);
			return;
		}

		GameObject containerGo = new GameObject()
		{
			transform =
			{
				parent = parent,
				localPosition = Vector3.zero,
				localRotation = Quaternion.identity,
				localScale = Vector3.one
			},
		};

		PrefabProxy proxy = containerGo.AddComponent<PrefabProxy>();
		StartCoroutine(ConfigureArenaModeCoroutine(proxy, asDm));
	}

	IEnumerator ConfigureArenaModeCoroutine(PrefabProxy proxy, AssetScreenDM asset)
	{
		yield return StartCoroutine(proxy.ChangeAssetCoroutine(asset.assetName, asset.bundleId));
		arenaRepairContainer = proxy.Prefab;
		if(arenaRepairContainer != null)
		{
			// The asset may finish loading after SetArenaModeActive, so the current flag is
			// applied here as well.
			arenaRepairContainer.SetActive(!canRotateOnIdle);
		}
	}

	/// <summary>
	/// Arena active means the turret may sweep and the repair overlay is hidden. Inactive shows the
	/// overlay and stops all turning.
	/// </summary>
	public override void SetArenaModeActive(bool active)
	{
		canRotateOnIdle = active;
		if(arenaRepairContainer != null)
		{
			arenaRepairContainer.SetActive(!active);
		}
		if(!active)
		{
			if(currentFaceTowardsCoroutine != null)
			{
				StopCoroutine(currentFaceTowardsCoroutine);
				currentFaceTowardsCoroutine = null;
			}
			if(currentRotateOnIdleCoroutine != null)
			{
				StopCoroutine(currentRotateOnIdleCoroutine);
				currentRotateOnIdleCoroutine = null;
			}
		}
	}

	void OnDestroy()
	{
		if(animator != null)
		{
			MiniGameRealTime.instance.RemoveTimeScaleChangeReceiver(GetInstanceID());
		}
	}
}
