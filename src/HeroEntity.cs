/*
 * A player-controlled hero that derives its stats from a champion instance plus additive and
 * multiplicative modifiers, walks along navmesh paths, and picks and chases enemies. Each Update
 * runs auto-heal, then either follows a tapped destination or refreshes its target. With no target
 * it walks back to its stored target position; otherwise it adjusts its path toward the target and
 * attacks once the target is in range and the hero stands over a path collider. Target refreshes
 * are throttled to one every 0.4 seconds, and the rules for keeping and finding targets differ
 * between arena and non-arena events. A static autoplay flag widens every hero's detection radius
 * and resets heroes that have no tapped destination.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;

public class HeroEntity : CharacterEntity
{
	/// <summary>
	/// Shared by all heroes; change it through SetAutoPlay so that each hero's range detector is
	/// reconfigured.
	/// </summary>
	public static bool isAutoPlayEnabled = false;

	/// <summary>
	/// Seconds for which IsOverAPath reuses its cached collider result.
	/// </summary>
	protected const float CHECK_OVER_PATH_TIME_BETWEEN_UPDATES = 0.2f;
	/// <summary>
	/// Seconds between target refreshes in RefreshTarget.
	/// </summary>
	protected const float CHECK_TARGET_TIME_BETWEEN_UPDATES = 0.4f;

	/// <summary>
	/// While autoplay is on, this replaces detectionRange as both the visibility radius and the
	/// range detector radius.
	/// </summary>
	private const float AUTO_PLAY_RANGE_RADIUS = 1280f;
	/// <summary>
	/// Used as the tap collider radius, as the tolerance between the path end and the target, as
	/// the maximum distance from a path segment when recycling, and (minus 5) as the sampling step
	/// in SetTargetNextAvailablePathPoint.
	/// </summary>
	private const float PATH_UPTADE_THRESHOLD_DISTANCE = 40f;

	/// <summary>
	/// Raised by GoToPosition after every move order; wasSuccessful is false when no path was
	/// found.
	/// </summary>
	public delegate void OnHeroMovedHandler(HeroEntity hero, Vector2 finalDirection, bool wasSuccessful, bool fromSelectAll);
	public event OnHeroMovedHandler onHeroMovedEvent;

	public ChampionInstance championInstance;


	protected Collider _tapCollider;
	/// <summary>
	/// The spot the hero returns to when it has no target, and the centre of its non-arena
	/// visibility checks.
	/// </summary>
	protected Vector2 _targetPosition; // this is supposed to be internal.
	public Vector2 targetPosition
	{
		get
		{
			return _targetPosition;
		}
	}
	protected float lastTimeTargetUpdated;
	/// <summary>
	/// Starting at MinValue makes the first IsOverAPath call always query the colliders.
	/// </summary>
	private float lastTimePathCheck = Single.MinValue;
	/// <summary>
	/// The cached result is reused only while the hero is still at this position.
	/// </summary>
	private Vector2 lastPathCheckPos = new Vector2(-1f, -1f);
	private bool cachedIsOverPath;

	[NonSerialized]
	public bool hasTargetPosition;
	protected float lastHealTime;


	#region Entity properties
	protected override string assetName
	{
		get
		{
			return championDM.assetName;
		}
	}
	protected override int bundleId
	{
		get
		{
			return championDM.bundleId;
		}
	}
	public override float detectionRange
	{
		get
		{
			// Negative sums floor at 0 before the factor is applied: a range of 100 with -20 and a
			// factor of 1.5 gives 120.
			return Mathf.Max(championInstance.detectionRange + attackRangePlusQuantity, 0.0f) * attackRangeFactor;
		}
	}
	public float visibilityRange
	{
		get
		{
			return isAutoPlayEnabled ? AUTO_PLAY_RANGE_RADIUS : detectionRange;
		}
	}
	public override float movementSpeed
	{
		get
		{
			// Clamped to between 0.5 and maxMovementSpeedValue: a speed of 10 with -15 floors to
			// 0, and the clamp then raises it to 0.5.
			return Mathf.Clamp(Math.Max(championInstance.movementSpeed + movementSpeedPlusQuantity, 0.0f) * movementSpeedFactor, 0.5f, maxMovementSpeedValue);
		}
	}
	public override AttackType attackType
	{
		get
		{
			return championDM.attackType;
		}
	}
	protected override AttackType specialAttackType
	{
		get
		{
			return championDM.special_AttackType;
		}
	}
	public override float attackSpeed
	{
		get
		{
			// Base attack speed comes from championDM, unlike most stats, which come from
			// championInstance.
			return Math.Max(championDM.attackSpeed + attackSpeedPlusQuantity, 0.0f) * attackSpeedFactor;
		}
	}
	protected override float normalAttackBulletSpeed
	{
		get
		{
			return championDM.normalAttackBulletSpeed;
		}
	}
	public override float hpRegenerationRate
	{
		get
		{
			return championInstance.hpRegenerationRate;
		}
	}
	public float energyRegenerationRate
	{
		get
		{
			return championInstance.energyRegenerationRate;
		}
	}
	public override int maxHp
	{
		get
		{
			float maxHp = championInstance.hp;
			// The floor is 1 before the factor, and the result is rounded up: 100 hp + 5 with a
			// factor of 1.1 gives 115.5, which becomes 116.
			maxHp = Math.Max(maxHp + maxHpPlusQuantity, 1.0f) * maxHpFactor;
			return (int)Math.Ceiling(maxHp);
		}
	}
	public override int attackDamage
	{
		get
		{
			float attackDmg = championInstance.attack;
			// Floors at 0 and rounds up, so any positive fractional damage becomes at least 1.
			attackDmg = Math.Max(attackDmg + attackDamagePlusQuantity, 0.0f) * attackDamageFactor;
			return (int)Math.Ceiling(attackDmg);
		}
	}
	public override float armor
	{
		get
		{
			return Math.Max(championInstance.armor + armorPlusQuantity, 0.0f) * armorFactor;
		}
	}
	public override int shield
	{
		get
		{
			return championDM.shield;
		}
	}
	public override float dodge
	{
		get
		{
			return Math.Max(championInstance.dodge + dodgePlusQuantity, 0.0f) * dodgeFactor;
		}
	}
	public override float criticalChance
	{
		get
		{
			return Math.Max(championInstance.criticalChance + criticalChancePlusQuantity, 0.0f) * criticalChanceFactor;
		}
	}
	public override float criticalDamage
	{
		get
		{
			return championInstance.criticalDamage;
		}
	}
	public override float accuracy
	{
		get
		{
			return championInstance.accuracy;
		}
	}
	public override float armorPenetration
	{
		get
		{
			return championInstance.armorPenetration;
		}
	}
	public override float shieldPenetration
	{
		get
		{
			return championDM.shieldPenetration;
		}
	}
	public override AttackSoundDM onStartNormalAttackSoundDM
	{
		get
		{
			return championDM.onStartNormalAttackSoundDM;
		}
	}
	public override AttackSoundDM onStartSpecialAttackSoundDM
	{
		get
		{
			return championDM.onStartSpecialattackSoundDM;

		}
	}
	public override AttackSoundDM onFireNormalAttackSoundDM
	{
		get
		{
			return championDM.onFireNormalAttackSoundDM;
		}
	}
	public override AttackSoundDM onFireSpecialAttackSoundDM
	{
		get
		{
			return championDM.onFireSpecialAttackSoundDM;
		}
	}
	public override AttackSoundDM onHitNormalAttackSoundDM
	{
		get
		{
			return championDM.onHitNormalattackSoundDM;
		}
	}
	protected override float specialAttackBulletSpeed
	{
		get
		{
			return championDM.specialAttackBulletSpeed;
		}
	}
	public override Collider tapCollider
	{
		get
		{
			return _tapCollider;
		}
	}
	public ChampionDM championDM
	{
		get
		{
			return championInstance.championDM;
		}
	}
	public override IInteracterDM interacterDM
	{
		get
		{
			return championDM;
		}
	}
	public override bool useAutoAttack
	{
		get
		{
			return championDM.useAutoAttack;
		}
	}
	public override float disengageTime
	{
		get
		{
			return ClientDataModel.current.entitiesControlVarsDM.heroDisengageTime;
		}
	}
	public override bool skillsInterruptsAnimation
	{
		get
		{
			return true;
		}
	}

	#endregion

	private List<SkillDM> _allSkills;
	public override List<SkillDM> allSkillsDM
	{
		get
		{
			// The list is built once and cached; when the champion has no skill, null is returned
			// and nothing is cached, so the check repeats on each call.
			if (_allSkills != null)
			{
				return _allSkills;
			}
			if (championInstance.skillDM == null)
			{
				return null;
			}
			_allSkills = new List<SkillDM>();
			_allSkills.Add(championInstance.skillDM);
			return _allSkills;
		}
	}

	protected List<Vector2> currentPath;
	protected bool isInArena;

	#region Init: Create / Configure

	/// <summary>
	/// Must complete before the hero acts: isBusy stays true until the end, so Update does no
	/// movement or targeting meanwhile. If the prefab behaviour is missing, it exits before
	/// championInstance is set.
	/// </summary>
	public virtual IEnumerator ConfigureCoroutine(ChampionInstance _championInstance, Vector2 _initPos)
	{

		if (entityPrefabBehaviour == null)
		{
			Log.Error("HeroEntity.ConfigureCoroutine entityPrefabBehaviour is null (1)");
			yield break;
		}
		isBusy = true;
		this.championInstance = _championInstance;
		// Removes the dead-hero marker that FinishDeadState placed for this champion.
		DisposableSingleton<MiniGameManager>.instance.RemoveDefaultDeadHeroPrefab(championInstance);

		isInArena = DisposableSingleton<MiniGameManager>.instance.IsPlayingEventOfType(SWTDEventType.ARENA);

		team = TEAM.PLAYER;
		yield return StartCoroutine(InitCoroutine());
		_targetPosition = _initPos;

		// The tap collider sits on the BattleSceneTap layer under the prefab's colliders
		// transform, with a radius of 40.
		GameObject tapGO = new GameObject() { name = "TapCollider", transform = { parent = entityPrefabBehaviour.colliders, localPosition = Vector3.zero }, layer = LayerMask.NameToLayer("BattleSceneTap") };
		SphereCollider col = tapGO.AddComponent<SphereCollider>();
		col.radius = PATH_UPTADE_THRESHOLD_DISTANCE;
		_tapCollider = col;

		// maxHp can only be read here, after championInstance has been assigned.
		currentHp = maxHp;
		isBusy = false;
		entityPrefabBehaviour.heroSelector.gameObject.SetForceSide(championDM.forceSide);
	}
	#endregion

	#region Actions
	//TAP
	public override void OnTap()
	{
		// During the tutorial, the select-hero step advances the tutorial and the tap proceeds,
		// the activate-skill step lets the tap proceed, and every other step blocks it.
		if(!TutorialState.IsDone)
		{
			if (TutorialState.currentStep == TutorialState.Step.MissionB_SelectHero)
			{
				TutorialState.Advance();
			}
			else if (TutorialState.currentStep != TutorialState.Step.MissionB_ActivateSkill)
			{
				Log.Debug("OnTap blocked by tutorial");
				return;
			}
		}

		DisposableSingleton<InputManager>.instance.SelectHero(this);
		DisposableSingleton<UIManager>.instance.ChangeSkillString(championInstance.skillDM);
		DisposableSingleton<UIManager>.instance.heroIconSelectorUIManager.SelectHeroIconSelector(this);
		if (entityPrefabBehaviour != null && entityPrefabBehaviour.heroSelector != null)
		{
			entityPrefabBehaviour.heroSelector.SetActive(true);
		}
	}

	public override void OnUnTap()
	{
		// During the tutorial, deselection is allowed only at the MissionA_StartSecondWave step.
		if (!TutorialState.IsDone && TutorialState.currentStep != TutorialState.Step.MissionA_StartSecondWave)
		{
			Log.Debug("OnUnTap blocked by tutorial");
			return;
		}

		Log.Debug("HeroEntity.OnUnTap()");
		DisposableSingleton<InputManager>.instance.UnselectHero(this);
		DisposableSingleton<UIManager>.instance.ChangeSkillString(null);
		DisposableSingleton<UIManager>.instance.heroIconSelectorUIManager.UnselectAllHeroIconSelectors();
		if (entityPrefabBehaviour != null && entityPrefabBehaviour.heroSelector != null)
		{
			entityPrefabBehaviour.heroSelector.SetActive(false);
		}
	}

	//MOVE
	public void GoToPosition(Vector2 _position2D, bool fromSelectAll = false)
	{
		// Clears the target and the path first, so a failed path leaves the hero with neither;
		// hasTargetPosition becomes true only when SetPath finds a route.
		targetCharacter = null;
		currentPath = null;
		hasTargetPosition = false;

		SetPath(_position2D);
		if (currentPath != null)
		{
			hasTargetPosition = true;
			_targetPosition = _position2D;

			// With alternate controls the hero stays selected after a successful move order.
			if (DisposableSingleton<InputManager>.instance != null && !DebugController.USE_CHAMPIONS_ALTERNATE_CONTROLS)
			{
				DisposableSingleton<InputManager>.instance.UnselectHero(this);
			}
			if (!DebugController.USE_CHAMPIONS_ALTERNATE_CONTROLS && entityPrefabBehaviour != null && entityPrefabBehaviour.heroSelector != null)
			{
				entityPrefabBehaviour.heroSelector.SetActive(false);
			}
			// A busy hero is switched to the idle animation when given a new destination.
			if (isBusy)
			{
				PlayAnimation(BaseAssetController.AnimationId.idle, null, null, maxMovementSpeedValue, true);
			}
		}
		else if (fromSelectAll)
		{
			// A failed move that came from select-all still deselects the hero.
			DisposableSingleton<InputManager>.instance.UnselectHero(this);
			if (!DebugController.USE_CHAMPIONS_ALTERNATE_CONTROLS)
			{
				entityPrefabBehaviour.heroSelector.SetActive(false);
			}
		}

		// Fires whether or not a path was found; the third argument reports success.
		if (onHeroMovedEvent != null)
		{
			onHeroMovedEvent(this, _position2D, hasTargetPosition, fromSelectAll);
		}

		// The move sound plays for every order, successful or not.
		PlayGoToPositionSound();
	}

	private void PlayGoToPositionSound()
	{
		if (DisposableSingleton<InputManager>.instance == null)
		{
			return;
		}
		if (DisposableSingleton<InputManager>.instance.defaultHeroMoveSound != null)
		{
			Singleton<AudioManager>.instance.PlaySfx(DisposableSingleton<InputManager>.instance.defaultHeroMoveSound);
		}
	}
	#endregion

	#region IUpdatable
	public override void Die(bool playDeathAnimation = true)
	{
		// Deselects the hero and hides its selector before the base death logic runs.
		DisposableSingleton<InputManager>.instance.UnselectHero(this);
		if (entityPrefabBehaviour != null && entityPrefabBehaviour.heroSelector != null)
		{
			entityPrefabBehaviour.heroSelector.SetActive(false);
		}
		base.Die(playDeathAnimation);
	}

	/// <summary>
	/// Order matters: a dead hero does nothing, auto-heal runs even while busy, and a busy hero
	/// skips movement and targeting.
	/// </summary>
	protected virtual void Update()
	{
		if (deadFlag)
			return;

		UpdateAutoHeal();

		if (isBusy)
			return;

		if (hasTargetPosition)
		{
			UpdateWalkingPath();
			// Once the path has been used up, the tapped move is over and targeting resumes next
			// frame.
			if (currentPath == null)
			{
				hasTargetPosition = false;
			}
		}
		else
		{
			RefreshTarget();

			if (targetCharacter == null)
			{ // no target or killed target
				UpdateReturningToTargetPos();
			}
			else
			{
				UpdatePathForTarget();
				// Attacks only when the target is in interact range and the hero stands over a
				// path collider; clearing the path keeps the hero in place. Otherwise it keeps
				// walking.
				if (targetCharacter != null && IsInInteractRange(targetCharacter) && IsOverAPath())
				{
					// we are in touch of our target: execute!
					PlayAnimation(BaseAssetController.AnimationId.idle);
					currentPath = null;
					if (canAttack)
					{
						Attack();
					}
				}
				else if (currentPath != null)
				{
					UpdateWalkingPath();
				}
			}
		}
	}

	protected bool IsOverAPath()
	{
		// Inside the 0.2 second window, the cache is returned only if the hero has not moved; a
		// moved hero gets false without a new query. Example: after a check at t=1.0, a hero that
		// moved gets false at t=1.1 and a fresh query at t=1.25.
		if (lastTimePathCheck + CHECK_OVER_PATH_TIME_BETWEEN_UPDATES > Singleton<MiniGameRealTime>.instance.time)
		{
			if (position2D != lastPathCheckPos)
			{
				return false;
			}
			return cachedIsOverPath;
		}

		lastPathCheckPos = position2D;
		lastTimePathCheck = Singleton<MiniGameRealTime>.instance.time;
		cachedIsOverPath = DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(position2D);
		return cachedIsOverPath;
	}

	protected virtual void RefreshTarget()
	{
		// Release target if its dead
		if (targetCharacter != null && targetCharacter.deadFlag)
		{
			// Resetting the timestamp to 0 defeats the throttle, so a replacement target is
			// searched for in this same call.
			targetCharacter = null;
			lastTimeTargetUpdated = 0f;
		}

		// Without the ability to target, any target is dropped every frame, regardless of the
		// throttle.
		if (!isAbleToTarget)
		{
			targetCharacter = null;
			return;
		}

		if (lastTimeTargetUpdated + CHECK_TARGET_TIME_BETWEEN_UPDATES > Singleton<MiniGameRealTime>.instance.time)
		{
			return;
		}
		lastTimeTargetUpdated = Singleton<MiniGameRealTime>.instance.time;

		// Update current target
		if (targetCharacter != null)
		{
			// UpdateCurrentTarget may drop the target; a search then runs if there is no target or
			// the target is out of range.
			UpdateCurrentTarget();
		}

		// Looks for new target
		if (targetCharacter == null || !IsInInteractRange(targetCharacter))
		{
			SearchForTarget();
		}
	}

	protected void UpdateReturningToTargetPos()
	{
		// Exact equality works because UpdateWalkingPath snaps the position onto the final
		// waypoint.
		if (position2D == _targetPosition)
		{
			currentPath = null;
			PlayAnimation(BaseAssetController.AnimationId.idle);
		}
		else
		{ // new target after Enemy death...
			// Replans when the path is missing, empty or ends somewhere else, for example when it
			// still leads to a target that has died.
			if (
				currentPath == null ||
				currentPath.Count == 0 ||
				currentPath[currentPath.Count - 1] != targetPosition
			)
			{
				currentPath = null;
				SetPath(_targetPosition);
			}
			UpdateWalkingPath();
		}
	}

	protected void UpdatePathForTarget()
	{
		if (
			currentPath != null &&
			currentPath.Count > 0
		)
		{
			// The path is kept while its end lies within 40 units of the target.
			if ((currentPath[currentPath.Count - 1] - targetCharacter.position2D).magnitude < PATH_UPTADE_THRESHOLD_DISTANCE)
			{
				// no need to do anything
				return;
			}
		}
		// try to recycle path
		TryToRecyclePath();

		// look for a new path
		if (currentPath == null)
		{
			GetPathForTarget();
		}
	}

	/// <summary>
	/// Walks the path segment by segment from the hero's position and projects the target onto each
	/// segment. If the projection falls inside a segment and lies within 40 units, the path is cut
	/// there. Example: from (0,0) with path [(100,0)] and target at (50,30), k = 50/100 = 0.5 and
	/// the distance is 30, so the path becomes [(50,0)].
	/// </summary>
	private void TryToRecyclePath()
	{
		if (currentPath == null || currentPath.Count == 0)
		{
			currentPath = null;
			return;
		}

		Vector2 p1 = position2D;
		bool foundOptimizedPath = false;
		int lastPositionIndex = 0;
		for (lastPositionIndex = 0; lastPositionIndex < currentPath.Count; ++lastPositionIndex)
		{
			Vector2 p2 = currentPath[lastPositionIndex];

			Vector2 diff = p2 - p1;
			// Zero-length segments are skipped, since the division by mag needs a nonzero length.
			if (diff == Vector2.zero)
			{
				continue;
			}
			float mag = diff.magnitude;
			Vector2 dir = diff;
			dir.Normalize();

			Vector2 enemyPos = targetCharacter.position2D - p1;
			// Dividing the projection length by the segment length gives k as a fraction of the
			// segment, from 0 at p1 to 1 at p2.
			float k = Vector2.Dot(enemyPos, dir) / mag;
			if (k >= 0 && k <= 1)
			{
				float enemyPositionDistance = (enemyPos - k * diff).magnitude;
				if (enemyPositionDistance <= PATH_UPTADE_THRESHOLD_DISTANCE)
				{
					p1 = p1 + k * diff;
					foundOptimizedPath = true;
					break;
				}
			}
			p1 = currentPath[lastPositionIndex];
		}
		if (foundOptimizedPath)
		{
			// Drops the waypoints from the matched segment onward and appends the projected point
			// as the new end.
			currentPath.RemoveRange(lastPositionIndex, currentPath.Count - lastPositionIndex);
			currentPath.Add(p1);
		}
		else
		{
			// No nearby segment was found, so UpdatePathForTarget computes a fresh path.
			currentPath = null;
		}
	}

	protected void GetPathForTarget()
	{
		// The first path search toward a target advances the tutorial at the
		// MissionA_StartSecondWave step.
		if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MissionA_StartSecondWave)
		{
			TutorialState.Advance();
		}
		SetPath(targetCharacter.position2D);

		if (currentPath == null)
		{
			Log.Warning("cannot find path...map not well designed? -> losing target : {0}" , targetCharacter.name);
			// one last chance...
			if(targetCharacter.CorrectPosition())
			{
				Log.Warning("HeroEntity.SetPath: enemy position Corrected");
				SetPath(targetCharacter.position2D);
			}
			if (currentPath == null)
			{
				targetCharacter = null;
			}
		}
	}

	protected void SetPath(Vector2 destinationPos)
	{
		// An empty result is turned into null, so callers only have to check for null.
		currentPath = NavMesh2D.GetSmoothedPath(position2D, destinationPos);
		if (currentPath != null && currentPath.Count == 0)
		{
			currentPath = null;
		}
		if (currentPath == null)
		{ // for position correction
			// When no path is found, the hero's own position is corrected and the search is
			// retried once.
			if(CorrectPosition())
			{
				Log.Warning("HeroEntity.SetPath: Position Corrected");
				currentPath = NavMesh2D.GetSmoothedPath(position2D, destinationPos);
				if (currentPath != null && currentPath.Count == 0)
				{
					currentPath = null;
				}
			}
		}

		if (currentPath == null)
		{
			// If there is still no path, the hero at least faces the destination.
			FaceTowards(destinationPos);
		}
	}

	public override bool IsInInteractRange(CharacterEntity targetCharacter)
	{
		if (!IsInVisibilityRange(targetCharacter))
		{
			return false;
		}

		float dist = 0f;
		// Ranged reach is detectionRange plus the target radius; melee reach is 1.2 times the
		// summed radii, so radii of 20 and 30 give 60. The check compares squared distances
		// between centre positions.
		if (attackType != AttackType.MELEE)
		{
			dist = detectionRange + targetCharacter.entityRadius;
		}
		else
		{
			dist = (entityRadius + targetCharacter.entityRadius) * 1.2f;
		}

		float squareDistance = (targetCharacter.centerPosition2D - centerPosition2D).sqrMagnitude;

		return squareDistance <= dist * dist;
	}

	protected void UpdateWalkingPath()
	{
		if (currentPath == null)
		{
			return;
		}

		if (isFrozen)
		{
			return;
		}
		if (currentPath == null || currentPath.Count == 0)
		{
			return;
		}
		Vector2 v = currentPath[0];
		Vector2 d = v - position2D;
		// The step length is deltaTime times speed, so a speed of 100 at 0.02 s moves 2 units. A
		// waypoint within one step is snapped to and removed; leftover step distance is not
		// carried on to the next waypoint.
		float m = Singleton<MiniGameRealTime>.instance.deltaTime * movementSpeed;
		if (d.sqrMagnitude <= m * m)
		{
			position2D = v;
			currentPath.RemoveAt(0);
			if (currentPath.Count == 0)
			{
				currentPath = null;
				// The idle animation is set only when there is no target, so a chasing hero's
				// animation is left to the attack logic.
				if (targetCharacter == null)
				{
					PlayAnimation(BaseAssetController.AnimationId.idle);
				}
			}
		}
		else
		{
			FaceTowards(v);
			PlayAnimation(BaseAssetController.AnimationId.run);
			position2D = position2D + d.normalized * m;
		}
	}

	protected void UpdateCurrentTarget()
	{
		if (isInArena)
		{
			UpdateCurrentTargetArena();
		}
		else
		{
			UpdateCurrentTargetEscape();
		}
	}

	protected virtual void UpdateCurrentTargetEscape()
	{
		bool tooFar = false;

		// Outside the arena, the target is dropped if it can no longer be targeted, is out of
		// interact range, or cannot be caught.
		if (!CanTarget(targetCharacter))
		{
			tooFar = true;
		}
		else if (!IsInInteractRange(targetCharacter))
		{
			tooFar = true;
		}
		else
		{
			if (!CanReachTarget(targetCharacter))
			{
				tooFar = true;
			}
		}

		if (tooFar)
		{
			targetCharacter = null;
		}
	}

	protected virtual void UpdateCurrentTargetArena()
	{
		bool canStayOnTarget = true;

		// 1. Common for arena + escape
		if (!CanTarget(targetCharacter))
		{
			canStayOnTarget = false;
		}
		else
		{
			// In the arena, attackers are kept while they have the hero in their own range, and
			// other targets are kept while they are visible.
			bool isAttacker = IsCharacterAnAttacker(targetCharacter);
			if (!isAttacker && !IsInVisibilityRange(targetCharacter))
			{
				canStayOnTarget = false;
			}
			else if (isAttacker && !targetCharacter.IsInInteractRange(this))
			{
				// Heroes that attack don't have a detection range, so they can never acquire range and are always in range
				// if the hero stops and the enemy moves away, this will never return true, so we need this aditional case
				if (attackType != AttackType.MELEE || currentPath == null || currentPath.Count == 0)
				{
					canStayOnTarget = false;
				}
				else
				{
					// A melee hero still walking keeps its target if the target lies within melee
					// reach of the path's end point.
					float squareDistance = (targetCharacter.centerPosition2D - currentPath[currentPath.Count - 1]).sqrMagnitude;
					float dist = (entityRadius + targetCharacter.entityRadius) * 1.2f;
					canStayOnTarget = squareDistance <= dist * dist;
				}
			}
		}

		if (!canStayOnTarget)
		{ // no path
			if (targetCharacter != null)
			{
				// The path is cleared only if a target existed.
				currentPath = null;
			}
			targetCharacter = null;
			PlayAnimation(BaseAssetController.AnimationId.idle);
		}
	}

	protected virtual void SearchForTarget()
	{
		// No search happens before the mini game has started; with no manager present, the search
		// proceeds.
		if (DisposableSingleton<MiniGameManager>.instance != null && !DisposableSingleton<MiniGameManager>.instance.hasStarted)
		{
			return;
		}

		if (isInArena)
		{
			SearchForTargetArena();
		}
		else
		{
			SearchForTargetEscape();
		}
	}

	protected virtual void SearchForTargetEscape()
	{
		CharacterEntity possibleTarget = null;
		// The first candidate is always taken because possibleTarget is still null. After that,
		// candidates compete on squared distance, and an equal distance replaces the current pick.
		float minDist = maxMovementSpeedValue;

		// Candidates are attackers that can be targeted, are visible, have the hero in their range
		// and can be caught. If none qualify, autoplay takes the closest enemy; otherwise the most
		// advanced enemy is chosen.
		foreach (CharacterEntity character in attackerCharacters)
		{
			if (!CanTarget(character))
			{
				continue;
			}
			if (!IsInVisibilityRange(character))
			{
				continue;
			}
			if (!character.IsInInteractRange(this))
			{
				continue;
			}
			if (!CanReachTarget(character))
			{
				continue;
			}
			// If we already found a target with less distance, ignore this one
			float squareDistance = (character.position2D - position2D).sqrMagnitude;
			if (possibleTarget != null && squareDistance > minDist)
			{
				continue;
			}
			possibleTarget = character;
			minDist = squareDistance;
		}

		targetCharacter = possibleTarget;

		if (targetCharacter != null)
		{
			return;
		}

		targetCharacter = isAutoPlayEnabled ? GetClosestEnemy() : GetMoreAdvancedAdversaryInRange();
	}

	public virtual void SearchForTargetArena()
	{
		CharacterEntity possibleTarget = null;
		float minDist = maxMovementSpeedValue;

		// The arena search skips the visibility and catch-up checks, and its fallback is always
		// the closest enemy.
		foreach (CharacterEntity character in attackerCharacters)
		{
			if (!CanTarget(character))
			{
				continue;
			}

			if (!character.IsInInteractRange(this))
			{
				continue;
			}

			float squareDistance = (character.position2D - position2D).sqrMagnitude;
			if (possibleTarget != null && squareDistance > minDist)
			{
				continue;
			}

			possibleTarget = character;
			minDist = squareDistance;
		}

		targetCharacter = possibleTarget;

		if (targetCharacter != null)
		{
			return;
		}

		targetCharacter = GetClosestEnemy();
	}

	public bool CanTarget(CharacterEntity target)
	{
		// Rejects targets that are null, dead, untargetable or drones, fliers when the hero can't
		// hit them, targets failing IsOnMap(35f), and, in the arena, targets off the path
		// colliders.
		if (target == null || target.deadFlag)
		{
			return false;
		}
		if (target.isUntargetable)
		{
			return false;
		}
		if (target is DroneEntity)
		{
			return false;
		}
		if (!canAttackFliers && target.isFlier)
		{
			return false;
		}
		if (!target.IsOnMap(35f))
		{
			return false;
		}
		if (isInArena && !DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(target.position2D))
		{
			return false;
		}
		return true;
	}

	public bool CanReachTarget(CharacterEntity target)
	{
		// True for a target slower than 70% of the hero's speed (below 70 for a hero at 100), for
		// a target with zero velocity, or for a target heading toward the hero (dot product below
		// -0.2). Otherwise false.
		if (target.movementSpeed < 0.7f * movementSpeed)
		{ // target should be way slower than me
			return true;
		}
		if (target.velocity == Vector3.zero)
		{ // target is not actually moving
			return true;
		}
		Vector2 dif = target.position2D - position2D;
		if (Vector2.Dot(target.velocity.normalized.GetPosition2D(), dif.normalized) < -0.2f)
		{ // target is not going away
			return true;
		}
		return false;
	}

	public override bool IsInVisibilityRange(CharacterEntity _character)
	{
		if (isInArena)
		{
			return IsInVisibilityRangeArena(_character);
		}
		else
		{
			if (_character == null || _character.deadFlag)
			{
				Log.Error("Trying to target a character that is already dead ...");
				return false;
			}

			if (!base.IsInVisibilityRange(_character))
			{
				return false;
			}

			// Outside the arena, visibility is measured from _targetPosition rather than the
			// current position: with a range of 200 and a target radius of 20, the target must be
			// within 220 of that spot.
			float distance = visibilityRange + _character.entityRadius;
			if ((_character.position2D - _targetPosition).sqrMagnitude > distance * distance)
			{
				return false;
			}
			return true;
		}
	}

	public bool IsInVisibilityRangeArena(CharacterEntity target)
	{
		if (target == null || target.deadFlag)
		{
			Log.Error("Trying to target a character that is already dead ...");
			return false;
		}

		// The arena check uses only the base visibility test.
		if (!base.IsInVisibilityRange(target))
		{
			return false;
		}

		return true;
	}

	#endregion

	protected CharacterEntity GetMoreAdvancedAdversaryInRange()
	{
		// Starting at -1 lets the first candidate with any non-negative progress win. The highest
		// walkModule.progressPercentage is chosen, and a tie goes to the later entity.
		float furtherProgress = -1f;
		CharacterEntity possibleTarget = null;
		foreach (Entity e in rangeDetector.entitiesInRange)
		{
			// Only EnemyEntity instances in the detector are considered.
			EnemyEntity possibleTargetEnemy = e as EnemyEntity;
			if (possibleTargetEnemy == null)
			{
				continue;
			}
			if (!CanTarget(possibleTargetEnemy))
			{
				continue;
			}
			if (!this.IsAdversary(possibleTargetEnemy))
			{
				continue;
			}
			if (!IsInVisibilityRange(possibleTargetEnemy))
			{
				continue;
			}
			if (!CanReachTarget(possibleTargetEnemy))
			{
				continue;
			}
			if (furtherProgress > possibleTargetEnemy.walkModule.progressPercentage)
			{
				continue;
			}
			furtherProgress = possibleTargetEnemy.walkModule.progressPercentage;
			possibleTarget = possibleTargetEnemy;
		}
		return possibleTarget;
	}

	protected CharacterEntity GetClosestEnemy()
	{
		List<Entity> entities = rangeDetector.entitiesInRange;
		if (entities == null || entities.Count == 0)
		{
			return null;
		}

		CharacterEntity possibleTarget = null;
		float minDist = maxMovementSpeedValue;
		foreach (Entity e in entities)
		{
			EnemyEntity possibleTargetEnemy = e as EnemyEntity;
			// A non-enemy entity becomes null here and is rejected by CanTarget.
			if (!CanTarget(possibleTargetEnemy))
			{
				continue;
			}
			if (!this.IsAdversary(possibleTargetEnemy))
			{
				continue;
			}
			if (!IsInVisibilityRange(possibleTargetEnemy))
			{
				continue;
			}
			if (!CanReachTarget(possibleTargetEnemy))
			{
				continue;
			}
			// If we already found a target with less distance, ignore this one
			float squareDistance = (possibleTargetEnemy.position2D - position2D).sqrMagnitude;
			if (possibleTarget != null && squareDistance > minDist)
			{
				continue;
			}
			possibleTarget = possibleTargetEnemy;
			minDist = squareDistance;
		}
		return possibleTarget;
	}

	#region Death
	protected override void FinishDeadState()
	{
		if (DisposableSingleton<MiniGameManager>.instance == null)
		{
			return;
		}
		// Places the dead-hero marker at the death position; ConfigureCoroutine removes it when
		// this champion is configured again.
		DisposableSingleton<MiniGameManager>.instance.PlaceDefaultDeadHeroPrefab(championInstance, position2D.GetEntityPosition3D());
	}
	#endregion

	#region AutoPlay
	protected override void ConfigureRangeDetector()
	{
		base.ConfigureRangeDetector();
		// After base setup, the detector is resized to visibilityRange, which follows the autoplay
		// flag.
		UpdateDetectionRange();
	}

	public override void UpdateDetectionRange()
	{
		if (rangeDetector == null)
		{
			return;
		}

		rangeDetector.Configure(visibilityRange, false, false);
	}

	public static void ToggleAutoPlay()
	{
		SetAutoPlay(!isAutoPlayEnabled);
	}

	/// <summary>
	/// Updates every hero's detector radius. A hero without a tapped destination either stops where
	/// it is (when over a path collider) or retargets to the next path point on a collider. Its
	/// target timer is then reset so a new search runs on the next refresh.
	/// </summary>
	public static void SetAutoPlay(bool enabled)
	{
		isAutoPlayEnabled = enabled;

		foreach (HeroEntity hero in DisposableSingleton<EntityFactory>.instance.heroes)
		{
			hero.UpdateDetectionRange();

			if (!hero.hasTargetPosition)
			{
				if (DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(hero.position2D))
				{
					// go exactly where we are, we stopped
					hero._targetPosition = hero.position2D;
					hero.currentPath = null;
					hero.PlayAnimation(BaseAssetController.AnimationId.idle);
				}
				else if (hero.currentPath != null && hero.currentPath.Count > 0)
				{
					// go to the next reachable path position
					hero.SetTargetNextAvailablePathPoint();
				}
				else
				{
					Log.Warning("hero: cannot set new target position...should not happen so check!");
				}
				hero.lastTimeTargetUpdated = 0f;
			}
		}

		DisposableSingleton<UIManager>.instance.UpdateAutoPlayButton();
	}
	#endregion

	/// <summary>
	/// Called only with a non-empty path. It samples along the path every 35 units and at each
	/// waypoint, stops at the first point over a path collider, cuts the path there and makes its
	/// end the new target position. Example: from (0,0) toward (100,0), samples fall at 35 and 70;
	/// if 70 collides, the path becomes [(70,0)]. If nothing collides, the path is unchanged and
	/// the last waypoint becomes the target.
	/// </summary>
	private void SetTargetNextAvailablePathPoint()
	{
		float samplingStep = PATH_UPTADE_THRESHOLD_DISTANCE - 5f;
		float distance = 0f;
		Vector2 lastPoint = position2D;
		bool foundOptimizedPath = false;
		int lastPositionIndex = 0;
		for (lastPositionIndex = 0; lastPositionIndex < currentPath.Count; ++lastPositionIndex)
		{
			Vector2 dir = (currentPath[lastPositionIndex] - lastPoint).normalized;
			float totalDistance = (currentPath[lastPositionIndex] - lastPoint).magnitude + distance;
			// Samples fall strictly inside the segment; the waypoint itself is checked after the
			// loop.
			while (distance + samplingStep < totalDistance)
			{
				distance += samplingStep;
				lastPoint += samplingStep * dir;
				if (DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(lastPoint))
				{
					foundOptimizedPath = true;
					break;
				}
			}
			if (foundOptimizedPath) break;

			// Adds the remainder of the segment so that distance stays the total length travelled
			// along the path.
			distance += (currentPath[lastPositionIndex] - lastPoint).magnitude;
			lastPoint = currentPath[lastPositionIndex];

			if (DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(lastPoint))
			{
				foundOptimizedPath = true;
				break;
			}
		}
		if (foundOptimizedPath)
		{
			currentPath.RemoveRange(lastPositionIndex, currentPath.Count - lastPositionIndex);
			currentPath.Add(lastPoint);
		}
		_targetPosition = currentPath[currentPath.Count - 1];
	}

	#region Gizmos
	/// <summary>
	/// Draws a blue sphere at the hero and a gray line from its position through each remaining
	/// waypoint.
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, 2f);

		if (currentPath == null || currentPath.Count == 0)
			return;

		List<Vector2> pointsToDraw = new List<Vector2>();
		pointsToDraw.Add(position2D);
		pointsToDraw.AddRange(currentPath);

		Gizmos.color = Color.gray;
		for (int u = 0; u < pointsToDraw.Count - 1; ++u)
		{
			Gizmos.DrawLine(pointsToDraw[u].GetEntityPosition3D(), pointsToDraw[u + 1].GetEntityPosition3D());
		}
	}
	#endregion
}
