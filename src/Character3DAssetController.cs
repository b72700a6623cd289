/*
 * Drives a 3D character's Animator from animation ids. PlayAnimation starts a coroutine that sets
 * one bool parameter per id, waits for the matching state on layer 1 to be entered and then left,
 * and reports the result through the finished callback. Playback speed is the per-instance
 * multiplier times a run-only walking scale times the minigame time scale, and it is pushed to the
 * animator whenever any of these change. currentAnimationId is the state that all running
 * coroutines share: a newer call overwrites it, and any older coroutine that sees the change
 * reports false and stops. The facing helpers rotate characterTransformer about Y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class Character3DAssetController : BaseAssetController
{
	/// <summary>
	/// Prefix for the full-path state hashes. The coroutine reads layer index 1, so a layer with
	/// this name must sit at that index or the hashes never match.
	/// </summary>
	public const string ACTION_LAYER_NAME = "ActionLayer";
	
	/// <summary>
	/// Int Random.Range excludes its upper bound, so a quantity of 3 writes index 0, 1 or 2 to the
	/// animator's float parameter.
	/// </summary>
	public AnimControllerConfig animControllerConfig;
	public float enemyCollectionDistanceFromGround;
	public Vector3 enemyCollectionRotation;
	public Vector3 enemyCollectionOffset;
	
	[System.Serializable]
	public class AnimControllerConfig
	{
		[Range(1,5)]
		public int attackAnimationsQuantity = 1;
		[Range(1,5)]
		public int deathAnimationsQuantity = 1;
	}

	/// <summary>
	/// Awake scales this child and the facing methods rotate it, while the root keeps the fixed
	/// rotation set in Awake.
	/// </summary>
	public Transform characterTransformer;
	public Transform spawnPoint;

	private SkinnedMeshRenderer[] _meshes;
	public List<GameObject> lightSabers;
	public GameObject collidersContainer;

	private Animator animator;
	private AnimationEventListener animationEventListener;
	
	/// <summary>
	/// Stays null when collidersContainer is not assigned.
	/// </summary>
	private SphereCollider[] _rangeDetectorColliders;
	
	private float currentAnimatorSpeed;
	
	/// <summary>
	/// The coroutine writes every bool here except idle, and sets only the requested id's bool to
	/// true.
	/// </summary>
	protected static Dictionary<AnimationId, int> animationIdHashes = new Dictionary<AnimationId, int>()
	{
		{ AnimationId.attack, Animator.StringToHash("attackBool") },
		{ AnimationId.death, Animator.StringToHash("deathBool") },
		{ AnimationId.run, Animator.StringToHash("runBool") },
		{ AnimationId.idle, Animator.StringToHash("idleBool") },
		{ AnimationId.skill, Animator.StringToHash("skillBool") },
	};

	/// <summary>
	/// Set to 1 by the alternate-set switch and to 0 by the reset, then read back as an int by
	/// currentAlternateAnimationIndex.
	/// </summary>
	protected static int alternateSetHash = Animator.StringToHash("animationSetIndex");

	/// <summary>
	/// Full-path hashes that are compared against nameHash of layer 1's current state.
	/// </summary>
	protected static Dictionary<AnimationId, int> animationStateHashes = new Dictionary<AnimationId, int>()
	{
		{ AnimationId.attack, Animator.StringToHash(ACTION_LAYER_NAME + ".attack_state") },
		{ AnimationId.death, Animator.StringToHash(ACTION_LAYER_NAME + ".death_state") },
		{ AnimationId.run, Animator.StringToHash(ACTION_LAYER_NAME +".run_state") },
		{ AnimationId.idle, Animator.StringToHash(ACTION_LAYER_NAME +".idle_state") },
		{ AnimationId.skill, Animator.StringToHash(ACTION_LAYER_NAME +".skill_state") },
	};
	
	private static int attackIndexHash = Animator.StringToHash("attackIndex");
	private static int deathIndexHash = Animator.StringToHash("deathIndex");
	
	/// <summary>
	/// Each PlayAnimation call overwrites this, so the most recently started animation decides
	/// whether the time scale applies.
	/// </summary>
	private bool _isIgnoringMinigameTime = false;
	
	/// <summary>
	/// Applied only while currentAnimationId is run. For example, a speed of 1, this set to 0.8 and
	/// a time scale of 2 give an animator speed of 1.6.
	/// </summary>
	public float walkingAnimationTimeScale = 1.0f;
	
	private float _animationSpeed = 1.0f;

	public float enemyCollectionScale = 1.0f;

	/// <summary>
	/// The setter pushes the value at once. RefreshAnimatorSpeed does nothing until Awake has found
	/// the animator.
	/// </summary>
	private float animationSpeed
	{
		get
		{
			return _animationSpeed;
		}
		set
		{
			_animationSpeed = value;
			RefreshAnimatorSpeed();
		}
	}

	public SkinnedMeshRenderer[] meshes
	{
		// By default GetComponentsInChildren skips inactive children, so meshes that are hidden
		// this way are left out, and each read allocates a new array.
		get
		{
			//There seems to be some errors 'coz of the Hide/Unhide function, so we'll get meshes on demmand just so we dont have more issues.
			_meshes = GetComponentsInChildren<SkinnedMeshRenderer>();
			return _meshes;
		}
	}
	
	public SphereCollider[] rangeDetectorColliders { get{ return _rangeDetectorColliders; } }

	protected override void Awake()
	{
		base.Awake();
		
		// Only characterTransformer is scaled. The root gets the fixed rotation that the facing
		// math compensates for.
		characterTransformer.localScale = ASSET_GLOBAL_SCALE * Vector3.one;
		transform.localRotation = Quaternion.Euler(new Vector3(0,90,-45));

		// Awake requires an Animator somewhere below this object. Without one, the lines that
		// follow throw.
		animator = GetComponentInChildren<Animator>();
		animator.enabled = true;
		
		// Registered under the instance id and removed with the same key in OnDestroy.
		MiniGameRealTime.instance.AddTimeScaleChangeReceiver( GetInstanceID(), HandleonTimeScaleChanged );
		
		animationEventListener = animator.gameObject.GetComponent<AnimationEventListener>();
		
		// The coroutine assigns listener.cb directly, so a listener must exist even when the
		// prefab has none.
		if(animationEventListener == null)
			animationEventListener = animator.gameObject.AddComponent<AnimationEventListener>();

		if (collidersContainer != null) {
			_rangeDetectorColliders = collidersContainer.GetComponentsInChildren<SphereCollider>();
		}
	}

	//Manually pause the animation, as you can't disable an animator you wouldn't be able to run any character animation otherwhise
	public void PauseAnimations()
	{
		// The zero speed lasts until a non-looping animation completes, which sets the speed back
		// to 1.
		animationSpeed = 0;
		UpdateAnimatorSpeed();
	}
	
	/// <summary>
	/// Editor hook: changing inspector values such as walkingAnimationTimeScale reapplies the
	/// speed. Before Awake, the animator null check turns this into a no-op.
	/// </summary>
	void OnValidate()
	{
		RefreshAnimatorSpeed();
	}
	
	public void RefreshAnimatorSpeed()
	{
		if (animator == null)
		{
			return;
		}

		UpdateAnimatorSpeed();
	}

	private float GetCurrentanimationSpeed()
	{
		return (currentAnimationId == AnimationId.run)?animationSpeed * walkingAnimationTimeScale:animationSpeed;
	}
	
	private bool isIgnoringMinigameTime
	{
		get { return _isIgnoringMinigameTime; }
		set
		{
			_isIgnoringMinigameTime = value;
			UpdateAnimatorSpeed();
		}
	}
	
	/// <summary>
	/// Time-scale receiver: it multiplies the new scale in directly and keeps the run-only walking
	/// factor.
	/// </summary>
	private void HandleonTimeScaleChanged( float currentTimeScale)
	{
		animator.speed = GetCurrentanimationSpeed() * currentTimeScale;
	}
	
	private void UpdateAnimatorSpeed()
	{
		float timeScale = MiniGameRealTime.instance.timeScale;
		
		// For example, a speed of 1 with a time scale of 0.5 gives 0.5, unless the current
		// animation ignores minigame time, in which case it stays 1.
		if( isIgnoringMinigameTime || timeScale == 1.0 )
			animator.speed = GetCurrentanimationSpeed();
		else
			animator.speed = GetCurrentanimationSpeed() * timeScale;
	}

	//Totally harcoded FacingTowards function, because wtf animator
	public override void FaceTowards(Vector2 targetPosition, Vector2 position2D)
	{
		Vector2 direction = (targetPosition - position2D).normalized;

		lastFacedDirection = direction;
		
		// Dividing y by sin 45° (about 0.707) stretches the vertical part before taking the angle.
		// Direction (0,1) gives atan2(1.414, 0) = 90°, so characterTransformer turns to -90° about
		// Y, and (1,0) gives 0°.
		float rotation = Mathf.Atan2(direction.y  / Mathf.Sin(45 * Mathf.Deg2Rad) , direction.x);

		characterTransformer.localRotation = Quaternion.Euler(0, -rotation * Mathf.Rad2Deg, 0);
	}

	//overload for assetController interface
	public override void PlayAnimation(AnimationId animationId, System.Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, float maxDuration, bool forceAnimation)
	{
		PlayAnimation(animationId, animationFinishedCb, eventInfo, maxDuration, forceAnimation, false);
	}

	public void PlayAnimation( AnimationId animationId, System.Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, float maxDuration, bool forceAnimation = false, bool ignoreMinigameTime = false)
	{
		// Every call starts a separate coroutine. Concurrent coroutines coordinate only through
		// currentAnimationId.
		StartCoroutine( PlayAnimationCoroutine(animationId, maxDuration, animationFinishedCb, eventInfo, forceAnimation, ignoreMinigameTime) );
	}
	
	private IEnumerator PlayAnimationCoroutine(AnimationId animationId, float maxDuration, System.Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, bool forceAnimation = false, bool ignoreMinigameTime = false)
	{
		// Unity's overloaded equality makes this true once the component has been destroyed.
		if (this == null)
		{
			Log.Warning("Character3DAssetController.PlayAnimationCoroutine null reference 1");
			yield break;
		}

		// This is set before the duplicate and priority checks, so even a rejected call changes
		// whether the time scale applies.
		isIgnoringMinigameTime = ignoreMinigameTime;
		
		if (animator == null)
		{
			Log.Error("Animator is null:  " + gameObject.PathName());
			yield break;
		}

		//prevents calling 2 times the same attack (needed bz the changes of the state machine
		if (currentAnimationId == animationId)
		{
			// A duplicate request returns without ever invoking its finished callback.
			if (eventInfo != null || animationFinishedCb != null)
			{
				Log.Error("An animation with events or callbacks should not called more than once at the same time: {0} .. {1} ", currentAnimationId, gameObject.PathName());
			}
			yield break;
		}

		if (animationId == AnimationId.death)
        {
            // Death hides the parent object of each light saber, so every entry needs a parent.
            foreach (var lightSaber in lightSabers)
            {
                lightSaber.transform.parent.gameObject.SetActive(false);
            }
		}

		// Both ids must have entries in animationsInfo, including NONE, which a completed
		// non-death animation leaves as the current id.
		SWAnimationInfo currentAnimationInfo = animationsInfo[currentAnimationId];
		SWAnimationInfo newAnimationInfo = animationsInfo[animationId];
		// A running skill cannot be force-interrupted.
		forceAnimation = forceAnimation && currentAnimationId != AnimationId.skill;

		// A non-looping current animation with an equal or higher priority wins. For example, a
		// running attack at priority 2 refuses a run at priority 1, which reports false. A looping
		// current animation always yields.
		if (forceAnimation == false && currentAnimationInfo.doesLoop == false && currentAnimationInfo.priority >= newAnimationInfo.priority)
		{
			if (animationFinishedCb != null)
				animationFinishedCb(false);
			yield break;
		}
		
		// Claiming the id here is what makes older coroutines, on their next check, report false.
		currentAnimationId = animationId;
		RefreshAnimatorSpeed();

		int randomAlternateAnimIndex = 0;
		if (animationId == BaseAssetController.AnimationId.attack)
		{
			randomAlternateAnimIndex = Random.Range(0, animControllerConfig.attackAnimationsQuantity);
			animator.SetFloat(attackIndexHash, randomAlternateAnimIndex);
		}
		else if (animationId == BaseAssetController.AnimationId.death)
		{
			randomAlternateAnimIndex = Random.Range(0, animControllerConfig.deathAnimationsQuantity);
			animator.SetFloat(deathIndexHash, randomAlternateAnimIndex);
		}

		// Kept so that only this bool is cleared at the end.
		var animationIdModified = animationIdHashes[animationId];

		foreach(var animationNameId in animationIdHashes.Keys)
		{
			if(animationNameId == AnimationId.idle)
				continue;
			
			animator.SetBool(animationIdHashes[animationNameId], animationNameId == animationId);
		}

		// A looping animation returns here without calling back and stays current until another id
		// replaces it.
		if (newAnimationInfo.doesLoop)
			yield break;

		int animationHash = animationStateHashes[animationId];

		System.Action onAnimAttackEvent = null;
		var hasCalledCallbackInEvent = false;
	
		if (eventInfo != null)
		{
			if (eventInfo.cb == null)
			{
				Log.Error("eventInfo has a null cb!");
				animationEventListener.cb = null;
			}
			else
			{
				// For skill, the event callback fires at most once even if the clip raises its
				// event several times. Other ids fire on every event.
				onAnimAttackEvent = () =>
				{
					if(animationId == AnimationId.skill && hasCalledCallbackInEvent)
						return;
					
					hasCalledCallbackInEvent = true;
					eventInfo.cb();
				};
				animationEventListener.cb = onAnimAttackEvent;
			}
		}
		else
		{
			animationEventListener.cb = null;
		}

		// Wait until layer 1 enters the target state. If it never does, this loops until another
		// call replaces the id.
		while (animator.GetCurrentAnimatorStateInfo(1).nameHash != animationHash && currentAnimationId == animationId)
		{
			yield return null;
		}

		if (currentAnimationId != animationId)
		{
			if (animationFinishedCb != null)
				animationFinishedCb(false);
			yield break;
		}

		float currentAnimationStep;
		float prevAnimationStep;
		AnimatorStateInfo currentStateInfo;

		if (currentAnimationId == AnimationId.death)
		{
			currentAnimationStep = -1;
			prevAnimationStep = -1;

			// The first comparison is against -1, so the loop always waits at least one frame
			// unless normalizedTime already starts at 1 or more. A sequence such as 0, 0.5, 0.98,
			// 1.0 exits at 1.0.
			while (currentAnimationId == animationId)
			{
				currentStateInfo = animator.GetCurrentAnimatorStateInfo(1);
				prevAnimationStep = currentAnimationStep;
				currentAnimationStep = currentStateInfo.normalizedTime;

				if (currentAnimationStep <= prevAnimationStep ||
				    currentAnimationStep >= 1) //<= and >= because if its in transition, the values are the same, we wnat to exit the loop when its out of transition.
				{
					break;
				}

				yield return null;
			}
		}
		else
		{
			// Other non-looping animations finish when layer 1 leaves the target state.
			while (animator.GetCurrentAnimatorStateInfo(1).nameHash == animationHash && currentAnimationId == animationId)
			{
				yield return null;
			}
		}
		
		if (currentAnimationId != animationId)
		{
			if (animationFinishedCb != null)
				animationFinishedCb(false);
			yield break;
		}
		
		// Detached first so that a late animation event cannot fire the callback a second time.
		animationEventListener.cb = null;
		
		// If the clip never raised its event, the event callback still runs once here, before the
		// finished callback.
		if( onAnimAttackEvent != null && hasCalledCallbackInEvent == false)
		{
			eventInfo.cb();
		}

		if (animationFinishedCb != null)
			animationFinishedCb(true);
		
		// Clears any speed set by PauseAnimations.
		animationSpeed = 1;
		
		// Death keeps its id and its bool. Later death requests are then dropped as duplicates,
		// and other requests are compared against death's priority.
		if(animationId == AnimationId.death)
			yield break;
		
		currentAnimationId = AnimationId.NONE;
		
		animator.SetBool(animationIdModified, false);
		
		if (newAnimationInfo.playIdleAfter)
		{
			// The idle request passes float.MaxValue as its maximum duration.
			PlayAnimation(defaultAnimation, null, null, float.MaxValue, false);
		}
	}

	public override Vector3 GetRangeAttackSpawnPoint()
	{
		return spawnPoint.position;
	}

	public override IEnumerator FaceTowardsCoroutine(Vector2 targetPosition2D, Vector2 position2D)
	{
		FaceTowards(targetPosition2D, position2D);
		yield return null;
	}

	public override void FaceTowardsWithRotation(Vector2 targetPosition2D, Vector2 position2D)
	{
		var direction = (targetPosition2D - position2D).normalized;
		FaceTowardsWithRotation(direction);
	}

	public override void FaceTowardsWithRotation(Vector3 direction)
	{
		// Degrees per second of minigame delta time.
		float turnSpeed = 100;
		
		var prevDirection = characterTransformer.localRotation.eulerAngles.y;

		var finalDirection = Mathf.Atan2(direction.y  / Mathf.Sin(45 * Mathf.Deg2Rad) , direction.x);
		finalDirection *= -1;
		
		finalDirection *= Mathf.Rad2Deg;
		// For example, from 350° to a target of -90°, the difference is -440 + 360 = -80. The
		// orientation is then -1 and the target becomes 270. With a delta of 0.1 the turn is -10,
		// giving 340, which has not passed 270 yet.
		float angleDifference = GetDifferenceBetweenAngles(prevDirection, finalDirection);
		int orientation = angleDifference > 0 ? 1 : -1;
		finalDirection = angleDifference + prevDirection;

		var totalTurn = orientation * MiniGameRealTime.instance.deltaTime* turnSpeed;

		float newDirection = prevDirection + totalTurn;
		
		// Clamps the last step so the rotation lands exactly on the target instead of overshooting
		// it.
		if(orientation == 1 && newDirection > finalDirection
		   || orientation == -1 && newDirection < finalDirection)
		{
			newDirection = finalDirection;
		}

		characterTransformer.localRotation = Quaternion.Euler(0, newDirection, 0);
	}
	
	//it returns rotation orientation to turn the shortest path for the target rotation.
	private int GetRotationOrientation(float currentAngle, float finalAngle)
	{
		float moveDirection = GetDifferenceBetweenAngles(currentAngle, finalAngle);

		return moveDirection > 0 ? 1 : -1;
	}

	private float GetDifferenceBetweenAngles(float currentAngle, float finalAngle)
	{
		// Wraps into [-180, 180] so the turn takes the short way. For example, 10° to 350° gives
		// 340, then -20.
		float distance = finalAngle - currentAngle;
		
		while(distance < -180)
		{
			distance += 360;
		}
		
		while(distance > 180)
		{
			distance -= 360;
		}
		
		return distance;
	}

	protected override void SetAlternateAnimationSetInternal()
	{
		animator.SetFloat(alternateSetHash, 1f);
	}

	protected override void ResetAnimationSetInternal()
	{
		animator.SetFloat(alternateSetHash, 0f);
	}

	public int currentAlternateAnimationIndex
	{
		// The cast truncates. While only the set and reset methods write this float, it reads as 0
		// or 1.
		get { return (int) animator.GetFloat(alternateSetHash); }
	}

	protected override void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.white;

		// The color is set first, but the sphere is drawn only in play mode.
		if (!Application.isPlaying)
			return;

		Gizmos.DrawWireSphere(transform.position + Vector3.up * (distanceFromGround + entityRadius), entityRadius);
	}

	void OnDestroy()
	{
		MiniGameRealTime.instance.RemoveTimeScaleChangeReceiver( GetInstanceID() );
	}
}
