/*
 * A spawned drone that orbits its owner and attacks the first adversary in range that does not
 * already carry one of its skill's statuses. ConfigureCoroutine sets up the spawn, records the
 * owner and collects status ids, and may start an entry animation that grows the orbit from behind
 * the owner. Each Update moves the drone along the orbit around the owner's last known position.
 * Then, if the drone is not busy and may attack, it picks a target and attacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DroneEntity : SpawnEntity 
{
	private Entity owner;
	private float currentOffsetAngleRad;
	private Vector2 ownerCharacterLastPos2D;
	private float radius;

	private List<string> statusIds = new List<string>();

	private Vector2 offsetPos = Vector2.zero;
	private float verticalAxisFactor = 1f;

	/// <summary>
	/// Orbit radius in world units and angular speed in radians per second; π/2 gives one full
	/// orbit every 4 seconds.
	/// </summary>
	private const float OFFSET_RADIUS = 40;
	private const float ANGULARS_SPEED = Mathf.PI/2f;

	public DroneEntity() : base()
	{
	}

	public IEnumerator ConfigureCoroutine(SpawnEntityDM _spawnDM, Entity _owner, int _level, float lifeTime, float initialOffsetAngleRad)
	{
		yield return StartCoroutine(ConfigureCoroutine(_spawnDM, _level, lifeTime, null));
		// Busy during setup, so Update does not attack before the owner and statuses are set.
		isBusy = true;

		radius = OFFSET_RADIUS;

		currentOffsetAngleRad = initialOffsetAngleRad;
		Log.Debug("currentOffsetAngleRad" + currentOffsetAngleRad);
		owner = _owner;
		ownerCharacterLastPos2D = owner.position2D;

		if (activeSkill != null && activeSkill.effectList != null) {
			foreach(EffectDM effect in activeSkill.datamodel.effectList) {
				foreach (string statusId in effect.statusIds) {
					statusIds.Add(statusId);
				}
			}
		}
		
		isBusy = false;
		
		if (spawnDM.appearsFromBehind)
		{
			AppearFromBehind();
		}
	}
	
	public override bool canAttack
	{
		get
		{
			return MiniGameRealTime.instance.time >= nextAttackTime && !isBusy;
		}
	}
	
	private void AppearFromBehind()
	{
		StartCoroutine(AppearFromBehindCoroutine());
	}
	
	/// <summary>
	/// Over 2 seconds the upward offset shrinks from 7 toward 0, the radius grows toward 40 and the
	/// vertical factor grows quadratically. Halfway through, the offset is 3.5, the radius 20 and
	/// the vertical factor 0.25.
	/// </summary>
	private IEnumerator AppearFromBehindCoroutine()
	{
		Vector2 maxOffsetPos = Vector2.up * 7f;
		radius = 0;
		verticalAxisFactor = 0;

		float totalTime = 2f;
		float remainingTime = totalTime;
		while (remainingTime > 0)
		{
			float factor = Mathf.Clamp(remainingTime / totalTime, 0f, 1f);
			offsetPos = maxOffsetPos * factor;
			radius = (1f - factor) * OFFSET_RADIUS;
			remainingTime -= MiniGameRealTime.instance.deltaTime;
			verticalAxisFactor = (1f - factor) * (1f - factor);
			yield return null;
		}
	}

	protected override void Update()
	{
		if (deadFlag)
		{
			return;
		}

		// With a null owner the drone keeps orbiting the last recorded position.
		if (owner != null)
		{
			ownerCharacterLastPos2D = owner.position2D;
		}

		UpdatePosition();

		if (isBusy)
		{
			return;
		}
		if (!canAttack)
		{
			return;
		}

		// The target is chosen again every time the drone may attack.
		targetCharacter = FindTarget();
		
		if (targetCharacter == null)
		{
			return;
		}

		Attack();
	}

	/// <summary>
	/// Returns the first character, in detector order, that is alive, an adversary, targetable, not
	/// a drone, on the map, hittable if it flies and free of this drone's statuses. Returns null if
	/// none qualifies.
	/// </summary>
	private CharacterEntity FindTarget()
	{
		if (!isAbleToTarget)
		{
			return null;
		}

		CharacterEntity enemyEntityToHit = null;
		for (int i = 0; i < rangeDetector.entitiesInRange.Count; i++)
		{
			CharacterEntity entity = rangeDetector.entitiesInRange[i] as CharacterEntity;
			if (entity == null || entity.deadFlag)
			{
				continue;
			}
			if (!IsAdversary(entity))
			{
				continue;
			}
			if (entity.isUntargetable)
			{	// I'm untouchable!
				continue;
			}
			if (entity is DroneEntity)
			{	// skip another damn drone
				continue;
			}

			if (!entity.IsOnMap())
			{
				continue;
			}

			if (!canAttackFliers && entity.isFlier)
			{	// ignore fliers if never can hit them
				continue;
			}

			if (HasStatusAppliedCharacter(entity))
			{
				continue;
			}
		
			enemyEntityToHit = entity;
			break;
		}
		return enemyEntityToHit;
	}

	private bool HasStatusAppliedCharacter(CharacterEntity entity) {
		foreach (string stadusId in statusIds) {
			if (entity.statusList.Exists(w => w.datamodel.id == stadusId)) {
				return true;
			}
		}
		return false;
	}

	void UpdatePosition()
	{
		currentOffsetAngleRad += MiniGameRealTime.instance.deltaTime * ANGULARS_SPEED;
		position2D = CalculatePosition(ownerCharacterLastPos2D);
	}

	public Vector2 CalculatePosition(Vector2 ownerpos2D)
	{
		// Sine on x and cosine on y: angle 0 with radius 40 and factor 1 puts the drone 40 units
		// above the owner. The vertical factor scales only y.
		Vector2 orbitOffset = new Vector2(Mathf.Sin(currentOffsetAngleRad), Mathf.Cos(currentOffsetAngleRad))*radius;
		orbitOffset.Scale(new Vector2(1f, verticalAxisFactor));
        Vector2 newPos = offsetPos + ownerpos2D + orbitOffset;
        return newPos;
	}
}
