using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The look of an entity on the map: its size and height, which way it faces and which animation it
/// plays. Each kind of asset (character, turret, spawner, vehicle) drives its own Animator; this base
/// holds what they share, the animation table every one of them checks priorities against included.
/// </summary>
public abstract class BaseAssetController : MonoBehaviour
{
	/// <summary>
	/// Assets are authored at map scale, so the controllers scale their transform by one.
	/// </summary>
	public const float ASSET_GLOBAL_SCALE = 1f;

	public enum AnimationId
	{
		NONE,
		idle,
		run,
		attack,
		skill,
		death,
		open,
		close,
		rotate
	}

	/// <summary>
	/// Looping animations can always be replaced; a non-looping one blocks any request of equal or
	/// lower priority until it ends. Death outranks everything, so once played nothing replaces it.
	/// </summary>
	protected static Dictionary<AnimationId, SWAnimationInfo> animationsInfo = new Dictionary<AnimationId, SWAnimationInfo>()
	{
		{ AnimationId.NONE, new SWAnimationInfo(true, 0, false) },
		{ AnimationId.idle, new SWAnimationInfo(true, 0, false) },
		{ AnimationId.run, new SWAnimationInfo(true, 0, false) },
		{ AnimationId.rotate, new SWAnimationInfo(false, 1, true) },
		{ AnimationId.attack, new SWAnimationInfo(false, 2, true) },
		{ AnimationId.open, new SWAnimationInfo(false, 2, true) },
		{ AnimationId.close, new SWAnimationInfo(false, 2, true) },
		{ AnimationId.skill, new SWAnimationInfo(false, 3, true) },
		{ AnimationId.death, new SWAnimationInfo(false, 4, false) },
	};

	/// <summary>
	/// Radius of the entity's body, in map units; the entity sizes its main collider with it.
	/// </summary>
	public float entityRadius = 1f;

	/// <summary>
	/// Height of the body's centre above the ground; particles and statuses are raised to it.
	/// </summary>
	public float distanceFromGround;

	/// <summary>
	/// The animation played after a non-looping one that asks for it.
	/// </summary>
	public AnimationId defaultAnimation = AnimationId.idle;

	[SerializeField]
	private CharacterParticles _characterParticles;

	/// <summary>
	/// Particles shown only while a skill is being executed.
	/// </summary>
	public GameObject[] aditionalSkillParticles;

	[HideInInspector]
	public AnimationId currentAnimationId = AnimationId.NONE;

	[HideInInspector]
	public Vector2 lastFacedDirection = Vector2.right;

	/// <summary>
	/// The particles attacks and deaths use; an asset with several weapons answers with the one in
	/// hand.
	/// </summary>
	public virtual CharacterParticles characterParticles
	{
		get
		{
			if (_characterParticles == null)
			{
				_characterParticles = GetComponentInChildren<CharacterParticles>();
			}
			return _characterParticles;
		}
	}

	protected virtual void Awake()
	{
		currentAnimationId = AnimationId.NONE;
		DeactivateAditionalSkillParticles();
	}

	public abstract void FaceTowards(Vector2 targetPosition, Vector2 position2D);

	public abstract IEnumerator FaceTowardsCoroutine(Vector2 targetPosition2D, Vector2 position2D);

	/// <summary>
	/// Turning gradually is for assets that have a body to turn; the others face the target at
	/// once.
	/// </summary>
	public virtual void FaceTowardsWithRotation(Vector2 targetPosition2D, Vector2 position2D)
	{
		FaceTowards(targetPosition2D, position2D);
	}

	public virtual void FaceTowardsWithRotation(Vector3 direction)
	{
		Vector2 direction2D = new Vector2(direction.x, direction.y);
		FaceTowards(direction2D, Vector2.zero);
	}

	public abstract void PlayAnimation(AnimationId animationId, Action<bool> animationFinishedCb = null, SWAnimationEvent eventInfo = null, float maxDuration = float.MaxValue, bool forceAnimation = false);

	public abstract Vector3 GetRangeAttackSpawnPoint();

	/// <summary>
	/// Arena mode adds a repair overlay to the assets that can be repaired; the others have none.
	/// </summary>
	public virtual void ConfigureArenaMode(Transform parent)
	{
		Log.Debug("{0} has no arena mode overlay", gameObject.name);
	}

	public virtual void SetArenaModeActive(bool active)
	{
		Log.Debug("{0} has no arena mode overlay to {1}", gameObject.name, active ? "hide" : "show");
	}

	public void ActivateAditionalSkillParticles()
	{
		SetAditionalSkillParticlesActive(true);
	}

	public void DeactivateAditionalSkillParticles()
	{
		SetAditionalSkillParticlesActive(false);
	}

	private void SetAditionalSkillParticlesActive(bool active)
	{
		if (aditionalSkillParticles == null)
		{
			return;
		}

		foreach (GameObject particles in aditionalSkillParticles)
		{
			if (particles != null)
			{
				particles.SetActive(active);
			}
		}
	}

	/// <summary>
	/// Switches to the alternate animation set (a second weapon, a second stance); the base has only
	/// one set, so there is nothing to switch.
	/// </summary>
	protected virtual void SetAlternateAnimationSetInternal()
	{
		Log.Debug("{0} has no alternate animation set", gameObject.name);
	}

	protected virtual void ResetAnimationSetInternal()
	{
		Log.Debug("{0} has no alternate animation set", gameObject.name);
	}

	protected virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position + Vector3.up * distanceFromGround, entityRadius);
	}
}
