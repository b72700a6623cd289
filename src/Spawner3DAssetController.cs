/*
 * Runs a spawner's animations on layer 0 through triggers named after the animation id. The
 * coroutine fires the trigger and waits for the matching state. It then waits the clip's length,
 * shortened to fit maxDuration, on the minigame clock before reporting success. Animator speed is
 * the local multiplier times the time scale, and the registered receiver refreshes it whenever the
 * scale changes. In arena mode it loads a repair asset under a given parent asynchronously and
 * keeps its visibility in step with showRepair.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class Spawner3DAssetController : BaseAssetController
{
	/// <summary>
	/// Layer 0's name, used to build full-path state hashes.
	/// </summary>
	private const string BASE_LAYER_NAME = "Base Layer";

	public PrefabProxy decorationProxy;

	public Transform[] exitPoints;

	private Animator animator;
	private GameObject arenaRepairContainer;
	/// <summary>
	/// Starts false, so the repair asset stays hidden until SetArenaModeActive(false) is called.
	/// </summary>
	private bool showRepair;
	private float prevAnimationSpeed;
	private float _animationSpeed = 1;
	private float animationSpeed
	{
		get
		{
			return _animationSpeed;
		}
		set
		{
			// The previous value is recorded so that ResumeAnimations can restore it.
			prevAnimationSpeed = _animationSpeed;
			_animationSpeed = value;
			RefreshAnimatorSpeed(MiniGameRealTime.instance.timeScale);
		}
	}

	protected override void Awake()
	{
		base.Awake();

		transform.localScale = ASSET_GLOBAL_SCALE * Vector3.one;
		transform.localRotation = Quaternion.Euler(new Vector3(0,90,-45));

		animator = GetComponentInChildren<Animator>();
		
		// Removed with the same key in OnDestroy.
		MiniGameRealTime.instance.AddTimeScaleChangeReceiver( GetInstanceID(), RefreshAnimatorSpeed);
		
	}
	
	void OnDestroy()
	{
		MiniGameRealTime.instance.RemoveTimeScaleChangeReceiver( GetInstanceID() );
	}
	
	public void PauseAnimations()
	{
		animationSpeed = 0;
	}

	public void ResumeAnimations()
	{
		animationSpeed = prevAnimationSpeed;
	}


	public void RefreshAnimatorSpeed( float timeScale)
	{
		if (animator == null)
		{
			return;
		}
		
		// For example, a speed of 1.5 at a time scale of 0.5 gives 0.75. There is no option to
		// ignore minigame time here.
		animator.speed = animationSpeed * timeScale;
	}
	
	public override void PlayAnimation(AnimationId animationId, System.Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, float maxDuration, bool forceAnimation)
	{
		if (forceAnimation)
			Log.Error("forceAnimation not suported... " + gameObject.PathName());
		
		// The priority rules still apply, because the flag is never consulted in the coroutine.
		StartCoroutine(PlayAnimationCoroutine(animationId, maxDuration, animationFinishedCb, eventInfo, forceAnimation));
	}

	private IEnumerator PlayAnimationCoroutine(AnimationId animationId, float maxDuration, System.Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, bool forceAnimation)
	{
		if (animator == null)
		{
			Log.Error("Animator is null:  " + gameObject.PathName());
			yield break;
		}

		//prevents calling 2 times the same attack (needed bz the changes of the state machine
		if (currentAnimationId == animationId)
		{
			if (eventInfo != null || animationFinishedCb != null)
			{
				Log.Error("An animation with events or callbacks should not called more than once at the same time: {0} .. {1} ", currentAnimationId, gameObject.PathName());
			}
			yield break;
		}
		
		SWAnimationInfo currentAnimationInfo = animationsInfo[currentAnimationId];
		SWAnimationInfo newAnimationInfo = animationsInfo[animationId];

		// Derives the animator names from the enum: attack uses "attackTrigger" and "Base
		// Layer.attack_state".
		string animationName = animationId.ToString();

		// Proceeds when the current animation loops or the new one has a strictly higher priority,
		// so equal priorities are refused.
		if (currentAnimationInfo.doesLoop == true || currentAnimationInfo.priority < newAnimationInfo.priority)
		{
			currentAnimationId = animationId;

			RefreshAnimatorSpeed(MiniGameRealTime.instance.timeScale);
			
			animator.SetTrigger( animationName + "Trigger" );
			
			if (newAnimationInfo.doesLoop == false)
			{
				
				int animationHash = Animator.StringToHash(BASE_LAYER_NAME + "." + animationName + "_state");

				while (animator.GetCurrentAnimatorStateInfo(0).nameHash != animationHash)
				{
					if (currentAnimationId != animationId)
					{
						if (animationFinishedCb != null)
							animationFinishedCb(false);
						yield break;
					}
					yield return null;
				}

				//doble-need... whatever, this is to sure its updated
				yield return null;
				
				// The first clip on layer 0 supplies the duration, so the state needs at least one
				// clip.
				var clipsInfo = animator.GetCurrentAnimationClipState(0);
				
				float animationDuration = (float)clipsInfo[0].clip.length;
				
				if (animationDuration > maxDuration)
				{
					// For example, a 3 s clip with a maxDuration of 1.5 sets the speed multiplier
					// to 2, so at a time scale of 1 the wait below lasts 1.5 s. The idle request
					// passes float.MaxValue and is never sped up.
					animationSpeed = animationDuration / maxDuration;
				}

				// The end time uses the animator speed at this moment. Later speed changes do not
				// move it.
				float endTime = MiniGameRealTime.instance.time + animationDuration / animator.speed;
				
				// Checked here and during the wait; a replacement reports failure.
				if (currentAnimationId != animationId)
				{
					if (animationFinishedCb != null)
						animationFinishedCb(false);
					yield break;
				}
				
				while (endTime >= MiniGameRealTime.instance.time)
				{
					if (currentAnimationId != animationId)
					{
						if (animationFinishedCb != null)
							animationFinishedCb(false);
						yield break;
					}
					yield return null;
				}
			
			}
			else
			{
				yield break;
			}
		}
		else
		{
			if (animationFinishedCb != null)
				animationFinishedCb(false);
			yield break;
		}
			
		if (animationFinishedCb != null)
			animationFinishedCb(true);

		// Goes through the setter, so prevAnimationSpeed becomes the speed used for this clip.
		animationSpeed = 1;

		currentAnimationId = AnimationId.NONE;

		if (newAnimationInfo.playIdleAfter)
		{
			PlayAnimation(defaultAnimation, null, null, float.MaxValue, false);
		}

	}

	/// <summary>
	/// A spawner does not turn, so facing requests have no effect.
	/// </summary>
	public override void FaceTowards(Vector2 targetPosition, Vector2 position2D)
	{
	}
	public override IEnumerator FaceTowardsCoroutine(Vector2 targetPosition2D, Vector2 position2D)
	{
		yield return null;
	}
	
	public override Vector3 GetRangeAttackSpawnPoint()
	{
		// Spawners return the world origin as their ranged spawn position.
		return Vector3.zero;
	}

	public override void ConfigureArenaMode(Transform parent)
	{
		string towerRepairId = ClientDataModel.current.arenaControlVarsDM.towerRepairAssetId;
		AssetScreenDM asset = ClientDataModel.current.generalAssetsDM.TryGetValue(towerRepairId);
		
		// With no asset, nothing is created, and SetArenaModeActive only records its flag.
		if( asset == null)
		{
			Log.Warning("Turret3DAssetController: Could not load asset {0}", towerRepairId);
			return;
		}

		// An empty holder placed at the parent's origin with identity rotation and unit scale,
		// which the proxy fills once loading completes.
		GameObject go = new GameObject();
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		
		PrefabProxy proxy = go.AddComponent<PrefabProxy>();

		StartCoroutine(ConfigureArenaModeCoroutine(proxy, asset));
	}

	private IEnumerator ConfigureArenaModeCoroutine(PrefabProxy proxy, AssetScreenDM asset)
	{
		// Waits for the proxy to load, then applies the stored flag, so a SetArenaModeActive call
		// made during loading still takes effect.
		yield return StartCoroutine(
			proxy.ChangeAssetCoroutine(asset.assetName, asset.bundleId, -1, true));

		arenaRepairContainer = proxy.Prefab;
		
		if(arenaRepairContainer != null)
			arenaRepairContainer.SetActive(showRepair);
	}

	
	public override void SetArenaModeActive(bool active)
	{
		// Inverted: the repair asset shows while arena mode is inactive. The flag is stored for a
		// container that may not have loaded yet.
		showRepair = !active;
		
		if(arenaRepairContainer != null)
			arenaRepairContainer.SetActive(!active);
	}
}
