/*
 * Base behaviour for living map characters. It tracks hit points, shield and freeze/silence
 * counters, resolves damage, healing, death and escape, and keeps attacker/target links between
 * characters in step on both sides. Setting targetCharacter updates the other character's
 * attackerCharacters list and raises the pending-first-hit flag that GetAttackDamage reads. Damage
 * flows from ApplyDamageFromInteracterEntity through ApplyDamage to RegisterDeath and Die; Die
 * calls Remove, fires the death event, and then either plays the death animation or destroys the
 * object at once. Subclasses supply the stat values, and LateUpdate keeps velocity current for
 * position estimates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using PigeonCoopToolkit.Navmesh2D;

public abstract class CharacterEntity : InteracterEntity
{
	/// <summary>
	/// Bounds for movement speed. The upper bound is also passed to PlayAnimation as the speed
	/// argument for the idle, run and death animations.
	/// </summary>
	public const float minMovementSpeedValue = 0.5f;
	public const float maxMovementSpeedValue = float.MaxValue;

	public delegate void EscapeHandler(EnemyEntity entity);

	/// <summary>
	/// Raised from Escape only for an enemy that has not yet been counted as escaped.
	/// </summary>
	public event EscapeHandler onEscape;
	/// <summary>
	/// Raised when HP or either max-HP modifier changes. ApplyHeal raises it only if HP actually
	/// changed; ApplyDamage and InstaKill raise it every time they get past their early returns.
	/// </summary>
	public event System.Action<CharacterEntity> onHpModified;

	public bool isInvincible { get; set; }
	public bool isUntargetable { get; set; }
	
	/// <summary>
	/// Set by Remove. Once true, damage is ignored, a second Die only logs, and AddAttacker and
	/// SetAsTargetCharacter refuse this character.
	/// </summary>
	public bool deadFlag;

	/// <summary>
	/// A counter, not a flag: the character counts as frozen while it is above zero, so every
	/// increment needs a matching decrement before isFrozen clears.
	/// </summary>
	public int frozenCounter;
	public bool isFrozen
	{
		get
		{
			return frozenCounter > 0;
		}
	}
	/// <summary>
	/// Same counting rule as frozenCounter, applied to silence.
	/// </summary>
	public int silenceCounter;
	public override bool isSilenced
	{
		get
		{
			return silenceCounter > 0;
		}
	}

	private bool _isAbleToTarget = true;
	public bool isAbleToTarget
	{
		get
		{
			return _isAbleToTarget;
		}
		set
		{
			_isAbleToTarget = value;
		}
	}

	public abstract int maxHp { get; }
	public float currentHp;
	/// <summary>
	/// HP as a fraction of maxHp; 150 of 200 gives 0.75.
	/// </summary>
	public float currentHpNormalized
	{
		get
		{
			return currentHp / maxHp;
		}
	}

	private float _maxHpFactor = 1;
	/// <summary>
	/// Setting either max-HP modifier only stores the value and notifies listeners. maxHp itself is
	/// computed by subclasses.
	/// </summary>
	public float maxHpFactor
	{
		get
		{
			return _maxHpFactor;
		}
		set
		{
			_maxHpFactor = value;

			if (onHpModified != null)
			{
				onHpModified(this);
			}
		}
	}

	private float _maxHpPlusQuantity = 0;
	public float maxHpPlusQuantity
	{
		get
		{
			return _maxHpPlusQuantity;
		}
		set
		{
			_maxHpPlusQuantity = value;
			
			if (onHpModified != null)
			{
				onHpModified(this);
			}
		}
	}

	public abstract float movementSpeed { get; }
	/// <summary>
	/// Fliers get priority 10 and ground characters 0, unless a subclass overrides this.
	/// </summary>
	public virtual float targetingPriority
	{
		get
		{
			return isFlier ? 10 : 0;
		}
	}


	/// <summary>
	/// Per-frame world velocity from UpdateVelocity. It is zero while paused and feeds
	/// movementDirection and the position estimates.
	/// </summary>
	[System.NonSerialized] public Vector3 velocity = Vector3.zero;
	private Vector3 lastPosition = Vector3.zero;

	/// <summary>
	/// Characters whose targetCharacter is this one, maintained by the targetCharacter setter
	/// through AddAttacker and RemoveAttacker.
	/// </summary>
	public List<CharacterEntity> attackerCharacters = new List<CharacterEntity>();

	/// <summary>
	/// Multiplier applied after tower, armor and shield steps; 1.5 makes every hit 50% stronger.
	/// </summary>
	public float damageReceivedFactor = 1f;
	/// <summary>
	/// Shield points left. It is filled from shield in InitCoroutine and drained by ApplyDamage.
	/// </summary>
	protected float _currentShield;

	/// <summary>
	/// Time of the last ApplyDamage call. UpdateAutoHeal waits disengageTime after this before
	/// regenerating.
	/// </summary>
	protected float lastTimeDamageReceived;

	public override float totalHeight
	{
		get
		{
			// Unity's overloaded null check is true once the object is destroyed, so the getter
			// returns 0 instead of reading destroyed components.
			if (this == null)
			{
				return 0;
			}
			return (2 * entityRadius) + distanceFromGround;
		}
	}

	protected CharacterEntity() : base()
	{
	}

	public abstract float hpRegenerationRate { get; }
	public abstract float armor { get; }
	public abstract int shield { get; }
	public abstract float dodge { get; }
	
	public override CharacterEntity targetCharacter
	{
		get
		{
			return _targetCharacter;
		}
		// If the old target does not list this character as an attacker, the setter logs and keeps
		// the old target. If the new target refuses in AddAttacker, the target becomes null. Only
		// a successful change arms hasPendingFirstHit, so the next GetAttackDamage returns a full
		// attackDamage.
		set
		{
			if (_targetCharacter == value)
			{
				return;
			}
			
			if (_targetCharacter != null)
			{
				if (!_targetCharacter.RemoveAttacker(this))
				{
					Log.Error("CharacterEntity: could not remove previous target character when updating it");
					return;
				}
			}
			
			if (value != null)
			{
				if (!value.AddAttacker(this))
				{
					this._targetCharacter = null;
					Log.Error("CharacterEntity: could not add character character as attacker");
					return;
				}
			}
			
			this._targetCharacter = value;
			hasPendingFirstHit = true;
		}
	}

	#region attackDistinct
	/// <summary>
	/// True from a successful target change until the next GetAttackDamage call.
	/// </summary>
	protected bool hasPendingFirstHit;
	/// <summary>
	/// Damage per second; attackDamage 10 at attackSpeed 2 gives 20.
	/// </summary>
	public float dps
	{
		get
		{
			return (this.attackDamage * this.attackSpeed);
		}
	}
	/// <summary>
	/// Time of the last GetAttackDamage call, used to scale follow-up hits by the time that has
	/// passed.
	/// </summary>
	protected float lasHitTime;

	/// <summary>
	/// Only logs and, when the notifier service exists, reports a miss event; no state changes.
	/// </summary>
	public virtual void ManageEvadedAttack(InteracterEntity entity)
	{
		Log.Debug("{0} evaded attack from {1}", name, entity);

		if (DisposableSingleton<AttackEventNotifierService>.instance != null)
			DisposableSingleton<AttackEventNotifierService>.instance.NotifyEvent(this, AttackEventNotifierService.EventType.Miss);
	}

	public float distanceFromGround
	{
		get
		{
			return assetController.distanceFromGround;
		}
	}

	/// <summary>
	/// Seconds after the last damage before auto-heal may resume. It is 0 here, so regeneration can
	/// start on the next frame.
	/// </summary>
	public virtual float disengageTime
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// Adds healAmount and clamps the result to 0..maxHp. Overheal is discarded, and a negative
	/// amount cannot take HP below 0. Auto-heals never reach the heal notifier, which is also gated
	/// on the debug flag.
	/// </summary>
	public void ApplyHeal(float healAmount, bool isAutoHeal = false)
	{
		float previousHp = currentHp;
		currentHp += healAmount;
		currentHp = Mathf.Clamp(currentHp, 0, maxHp);

		if (onHpModified != null && currentHp != previousHp)
		{
			onHpModified(this);
		}

		if (!isAutoHeal)
		{
			if (DebugController.areMiniGameDamageNotifiersActive)
				DisposableSingleton<HpChangeNotifierService>.instance.NotifyHeal(this, healAmount);
		}
	}

	public override float GetAttackDamage()
	{
		// The first hit after a target change deals attackDamage. Later hits deal elapsed seconds
		// times dps, so 1.5 s at dps 20 gives 30. Damage therefore follows the time between calls,
		// not the number of calls.
		float returnValue = this.hasPendingFirstHit == true ? attackDamage : (( MiniGameRealTime.instance.time - this.lasHitTime) * this.dps);

		hasPendingFirstHit = false;
		lasHitTime = MiniGameRealTime.instance.time;
		return returnValue;
	}
	#endregion

	public override float movementSpeedFactor
	{
		set
		{
			// For 3D characters the new factor is copied to the walking animation time scale, and
			// the animator speed is refreshed.
			base.movementSpeedFactor = value;

			if (assetController is Character3DAssetController)
			{
				Character3DAssetController controller = assetController as Character3DAssetController;
				controller.walkingAnimationTimeScale = base.movementSpeedFactor;
				controller.RefreshAnimatorSpeed();
			}
		}
	}

	#region damage
	/// <summary>
	/// Dead or invincible characters ignore the hit without reaching ApplyDamage, so
	/// lastTimeDamageReceived stays unchanged for them.
	/// </summary>
	public virtual void ApplyDamageFromInteracterEntity(AttackParams attackParams)
	{
		if (deadFlag)
		{
			return;
		}

		if (isInvincible)
		{
			return;
		}

		float damageDone = attackParams.damage;
		ApplyDamage(damageDone, attackParams);
	}

	public override bool canAttack
	{
		get
		{
			// Attacks that skip their animation defer to the base rule; all other attacks only
			// need the character not to be busy.
			if (this.currentAttackAction.skipAnimation)
			{
				return base.canAttack;
			}

			return !this.isBusy;
		}
	}

	public void ApplyDamageDebug(float damage) {
		Log.Warning("APPLY DAMAGE WITHOUT ATTACKER!, ONLY USE THIS METHOD FOR DEBUG PURPOSES!");
		ApplyDamage(damage);
	}

	/// <summary>
	/// Resolves one hit and returns the HP actually removed. Without attackParams, the tower
	/// multiplier, armor and shield steps are skipped, and only damageReceivedFactor applies.
	/// </summary>
	private float ApplyDamage(float dmg, AttackParams attackParams = null)
	{
		// Stamped before any early return, so even a blocked hit postpones auto-heal.
		lastTimeDamageReceived = MiniGameRealTime.instance.time;

		// Characters playing their skill animation take no damage, except bosses.
		bool isDamageBlockedByAssetState = assetController.currentAnimationId == BaseAssetController.AnimationId.skill;
		EnemyEntity enemy = this as EnemyEntity;
		if (isDamageBlockedByAssetState && enemy != null && enemy.enemyType == EnemyType.BOSS)
		{
			isDamageBlockedByAssetState = false;
		}

		if (isDamageBlockedByAssetState) {
			return 0f;
		}

		if (attackParams != null)
		{
			dmg *= GetTowerDamageMultiplier(attackParams.casterAttackerDM as TowerDM);
			// Penetration reduces armor: armor 0.3 with penetration 0.5 keeps 1 - 0.15 = 0.85 of
			// the damage, so 100 becomes 85.
			dmg *= 1 - (this.armor * (1 - attackParams.armorPenetration));
			
			// shieldPenetration is the share the shield may absorb, capped by the shield left. For
			// 85 damage at 0.4, 34 is offered; a shield of 20 takes 20, leaving 65 damage and 0
			// shield.
			float remainingDamageAfterShield = dmg * attackParams.shieldPenetration;
			remainingDamageAfterShield = Mathf.Min(remainingDamageAfterShield, this._currentShield);
			
			dmg -= remainingDamageAfterShield;
			this._currentShield -= remainingDamageAfterShield;

			// A hit reduced to zero or less stops here, before damageReceivedFactor, the notifiers
			// and onHpModified.
			if (dmg <= 0)
			{
				return 0;
			}
		}

		dmg *= this.damageReceivedFactor;

		if (attackParams != null &&DebugController.areMiniGameDamageNotifiersActive && DisposableSingleton<HpChangeNotifierService>.instance != null)
			DisposableSingleton<HpChangeNotifierService>.instance.NotifyDamage(this, dmg, attackParams.isCritical);
		if (attackParams != null && attackParams.isCritical && DisposableSingleton<AttackEventNotifierService>.instance != null)
			DisposableSingleton<AttackEventNotifierService>.instance.NotifyEvent(this, AttackEventNotifierService.EventType.Critic);

		
		// A lethal hit is clamped to the remaining HP, so the return value never exceeds what the
		// character had. RegisterDeath runs before Die sets deadFlag.
		if (dmg >= currentHp)
		{
			dmg = currentHp;
			this.currentHp = 0;
			this.RegisterDeath(attackParams);
			Die(true);
		}
		else {
			currentHp -= dmg;
		}
		
		if (onHpModified != null)
		{
			onHpModified(this);
		}
		
		return dmg;
	}
	
	/// <summary>
	/// Looks up the enemy's multiplier for the caster's tower class. Non-tower casters, non-enemy
	/// targets and enemies with an empty or missing list get 1. An enemy whose list lacks the
	/// caster's class gets 0, so that tower's hits deal no damage.
	/// </summary>
	private float GetTowerDamageMultiplier(TowerDM towerDM)
	{
		if (towerDM == null)
		{
			return 1;
		}
		
		EnemyEntity enemy = this as EnemyEntity;
		if (enemy == null)
		{
			return 1;
		}

		if (enemy.enemyDM.towerDamageMultipliers == null || enemy.enemyDM.towerDamageMultipliers.Length == 0)
		{
			return 1;
		}

		float damageMultiplier = 0f;
		foreach (TowerDamageMultiplier tdm in enemy.enemyDM.towerDamageMultipliers) {
			if (tdm.towerDamage_towerClass == towerDM.towerClass) {
				damageMultiplier = tdm.towerDamageMultiplier;
				break;
			}
		}
		return damageMultiplier;
	}

	/// <summary>
	/// Bypasses invincibility, armor and shield and does not check deadFlag first, so calling it on
	/// a dead character reaches Die's logged refusal.
	/// </summary>
	public void InstaKill(AttackParams attackParams)
	{
		currentHp = 0;
		this.RegisterDeath(attackParams);
		Die(true);
		if (onHpModified != null)
		{
			onHpModified(this);
		}
	}

	/// <summary>
	/// Hook called just before Die on a kill, with the killing attack's parameters; null when the
	/// hit came from ApplyDamageDebug.
	/// </summary>
	protected virtual void RegisterDeath(AttackParams attackParams)
	{
	}

	#endregion

	public override Vector2 centerPosition2D
	{
		get
		{
			// Raising by radius plus ground distance puts the point at the body's middle, matching
			// totalHeight as twice the radius plus that distance.
			return position2D + (Vector2.up * (entityRadius + distanceFromGround));
		}
	}

	public override IEnumerator FaceTowardsCoroutine(InteractTarget target, float deltaTime)
	{
		yield return StartCoroutine(assetController.FaceTowardsCoroutine(target.GetPosition2D(), this.position2D));
	}

	protected override IEnumerator InitCoroutine()
	{
		yield return StartCoroutine(base.InitCoroutine());

		// Stats are read only after base initialization has finished. The character then starts at
		// full HP and shield, facing the origin, in the idle animation.
		currentHp = maxHp;
		_currentShield = shield;
		this.FaceTowards(Vector2.zero);

		PlayAnimation(BaseAssetController.AnimationId.idle, null, null, maxMovementSpeedValue);
	}

	/// <summary>
	/// Marks the character dead and detaches it: disables the collider, zeroes HP and shield,
	/// destroys the display, clears its target (which updates that target's attacker list) and
	/// unregisters it from the entity factory if listed. It does not destroy the game object.
	/// </summary>
	protected virtual void Remove()
	{
		this.mainCollider.enabled = false;
		this.currentHp = 0;
		this._currentShield = 0;
		this.deadFlag = true;

		if (characterDisplay != null)
		{
			Destroy(characterDisplay.gameObject);
		}

		this.targetCharacter = null;

		if (DisposableSingleton<EntityFactory>.instance != null && DisposableSingleton<EntityFactory>.instance.entities != null && DisposableSingleton<EntityFactory>.instance.entities.Contains(this))
		{
			DisposableSingleton<EntityFactory>.instance.RemoveEntity(this);
		}
	}

	/// <summary>
	/// The enemy is reported only when onEscape has subscribers and lifeDiscounted is still false.
	/// It is made untargetable and invincible before listeners run. Passing destroy as false skips
	/// both Remove and destruction.
	/// </summary>
	public virtual void Escape(bool destroy = true)
	{
		if (onEscape != null)
		{
			EnemyEntity enemy = this as EnemyEntity;
			if (enemy != null && !enemy.lifeDiscounted)
			{
				DisposableSingleton<EntityFactory>.instance.RemoveEntity(enemy);
				enemy.lifeDiscounted = true;
				enemy.isAbleToTarget = false;
				enemy.isInvincible = true;
				onEscape(enemy);
			}
		}

		if (destroy)
		{
			Remove();
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// The deadFlag guard turns a second call into a logged no-op. Without the animation the object
	/// is finished and destroyed at once; with it, destruction waits for the animation callback.
	/// </summary>
	public virtual void Die(bool playDeathAnimation = true)
	{
		if (deadFlag)
		{
			Log.Error("Trying to die twice ... {0}", name);
			return;
		}

		Remove();
		FireEventOnDeath();
		PlayDeathParticle();

		if (playDeathAnimation)
		{
			PlayDeadAnimation();
		}
		else
		{
			this.FinishDeadState();
			Destroy(this.gameObject);
		}
	}

	protected void PlayDeathParticle()
	{
		if (characterParticles == null)
		{
			Log.Warning(gameObject.name + ": missing death particles");
			return;
		}

		if (characterParticles.deathParticle == null)
		{
			return;
		}

		// Loading is asynchronous. A prefab carrying CharacterDeathParticleOptions configures
		// itself; otherwise it is parented to the mission particle container at the character's
		// cached position.
		BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams
		{
			prefabGameObject = characterParticles.deathParticle		
		}, 
		(prefabProxyResult) => {
			if (prefabProxyResult == null || prefabProxyResult.Prefab == null)
			{
				return;
			}

			CharacterDeathParticleOptions config = prefabProxyResult.Prefab.GetComponent<CharacterDeathParticleOptions>();
			if (config != null)
			{
				config.ExecuteConfig(prefabProxyResult.Prefab);
			}
			else
			{
				prefabProxyResult.Prefab.transform.parent = DisposableSingleton<MissionController>.instance.particlesContainer;
				prefabProxyResult.Prefab.transform.position = this.cachedPosition;	
			}
		});
	}

	protected virtual void PlayDeadAnimation()
	{
		// The callback finishes and destroys the object whether or not the animation completed.
		this.PlayAnimation(BaseAssetController.AnimationId.death, delegate(bool didAnimationFinish)
		{
			this.FinishDeadState();
			Destroy(this.gameObject);
		}, null, maxMovementSpeedValue);
	}

	protected virtual void FinishDeadState()
	{		
	}

	protected bool HasTargetCharacter()
	{
		if (targetCharacter == null || targetCharacter.deadFlag)
		{
			return false;
		}

		return true;
	}

	public bool IsCharacterAnAttacker(CharacterEntity character)
	{
		return attackerCharacters.Find(c => c == character) != null;
	}

	public bool RemoveAttacker(CharacterEntity character)
	{
		if(!attackerCharacters.Contains(character))
		{
			return false;
		}
		
		attackerCharacters.Remove(character);
		return true;
	}

	/// <summary>
	/// Refuses self, null and dead characters. There is no duplicate check, so each successful call
	/// appends another entry.
	/// </summary>
	public bool AddAttacker(CharacterEntity character)
	{
		if (character == this)
		{
			Log.Error("Character.AddAttacker...a character cannot add itself as attacker");
			return false;
		}
		
		if (character == null || character.deadFlag)
		{
			Log.Warning("dead ");
			return false;
		}
		
		attackerCharacters.Add(character);
		return true;
	}


	/// <summary>
	/// Sets a target only when none is held; otherwise it returns false and keeps the current
	/// target.
	/// </summary>
	protected bool SetAsTargetCharacter(CharacterEntity character)
	{
		if (character == null || character.deadFlag)
		{			
			return false;
		}

		if (targetCharacter != null)
		{
			return false;
		}

		targetCharacter = character;
		return true;
	}

	void LateUpdate()
	{
		UpdateVelocity();
	}

	protected void UpdateVelocity()
	{
		// Paused frames report zero velocity and leave lastPosition unchanged.
		if (MiniGameRealTime.instance.isInPause)
		{
			velocity = Vector3.zero;
			return;
		}
		
		// Finite difference over one frame: moving 0.1 units in 0.02 s gives 5 units per second.
		velocity = (transform.position - lastPosition) / MiniGameRealTime.instance.deltaTime;
		lastPosition = transform.position;
	}

	public Vector3 movementDirection
	{
		get
		{
			// Unity normalizes very small vectors to zero, so this is zero when the character
			// stands still.
			return velocity.normalized;
		}
	}

	public void UpdateWalkStraightToPosition(Vector2 destinationPos)
	{
		if (destinationPos == position2D)
		{
			PlayAnimation(BaseAssetController.AnimationId.idle, null, null, maxMovementSpeedValue);
			return;
		}
		
		Vector2 directionVector = destinationPos - position2D;
		float movementForFrame = movementSpeed * MiniGameRealTime.instance.deltaTime * this.movementSpeedFactor;

		// Snaps to the destination when it lies within one frame's step. Speed 5, deltaTime 0.02
		// and factor 1 give a 0.1 step, so a point 0.08 away is reached without overshooting.
		if (directionVector.sqrMagnitude <= movementForFrame * movementForFrame)
		{
			position2D = destinationPos;
			PlayAnimation(BaseAssetController.AnimationId.idle, null, null, maxMovementSpeedValue);
			return;
		}

		FaceTowards(destinationPos);
		PlayAnimation(BaseAssetController.AnimationId.run, null, null, maxMovementSpeedValue);

		position2D += directionVector.normalized * movementForFrame;
	}

	#region AutoHeal

	protected virtual void UpdateAutoHeal()
	{
		if (deadFlag)
		{
			return;
		}

		if (currentHp >= maxHp)
		{
			return;
		}

		// Regeneration waits disengageTime seconds after the last damage.
		if (MiniGameRealTime.instance.time < lastTimeDamageReceived + this.disengageTime)
		{
			return;
		}

		// hpRegenerationRate is a fraction of maxHp per second: 0.02 of 500 over a 0.1 s frame
		// heals 1 HP.
		float autoHealAmount = hpRegenerationRate * maxHp * MiniGameRealTime.instance.deltaTime;
		ApplyHeal(autoHealAmount, isAutoHeal: true);
	}
	#endregion

	public override bool IsAvailableToInteract()
	{
		if (deadFlag)
		{
			return false;
		}
		
		return true;
	}

	public Vector3 GetEstimatedPosition3D(float deltaTime)
	{
		// Linear extrapolation: the current position plus velocity times deltaTime.
		return VectorUtils.GetEntityPosition3D(position2D) + deltaTime * velocity;
	}

	public Vector3 GetEstimatedCenterPosition3D(float deltaTime)
	{
		return GetCenterPosition3D() + deltaTime*velocity;
	}

	/// <summary>
	/// Returns false when there is no navmesh or a node is found at the current position. Otherwise
	/// it tries offsets of 2 units up, down, right and left, in that order, moves to the first one
	/// with a node and returns true. If none has a node, it returns false without moving.
	/// </summary>
	public bool CorrectPosition()
	{
		NavMesh2DBehaviour navMesh2DBehaviour = NavMesh2D.GetNavMeshObject();
		if (navMesh2DBehaviour == null)
		{
			return false;
		}
	
		NavMesh2DNode node = navMesh2DBehaviour.ClosestNodeTo(position2D);
		if (node != null)
		{
			return false;
		}
	
		Vector2 newPos2D = position2D + 2 * Vector2.up;
		node = navMesh2DBehaviour.ClosestNodeTo(newPos2D);
		if (node != null)
		{
			position2D = newPos2D;
			return true;
		}
	
		newPos2D = position2D - 2 * Vector2.up;
		node = navMesh2DBehaviour.ClosestNodeTo(newPos2D);
		if (node != null)
		{
			position2D = newPos2D;
			return true;
		}
	
		newPos2D = position2D + 2 * Vector2.right;
		node = navMesh2DBehaviour.ClosestNodeTo(newPos2D);
		if (node != null)
		{
			position2D = newPos2D;
			return true;
		}
	
		newPos2D = position2D - 2 * Vector2.right;
		node = navMesh2DBehaviour.ClosestNodeTo(newPos2D);
		if (node != null)
		{
			position2D = newPos2D;
			return true;
		}
		return false;
	}
}
