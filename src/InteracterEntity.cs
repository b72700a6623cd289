/*
 * Base class for any entity that can attack or use skills. It builds its normal, special and
 * animation actions during initialization, then runs each interaction through one coroutine that
 * waits until the entity is not busy, turns it toward the target and executes the action. The
 * isBusy flag and the next-attack time are shared between that coroutine, Attack and canAttack.
 * Every stat derived here combines a flat bonus with a multiplier. Static helpers settle which
 * teams are adversaries and map accuracy against dodge to a hit chance.
 */
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public abstract class InteracterEntity : Entity
{
    /// <summary>
    /// Data model passed on to AttackParams as the caster's data when an attack is calculated.
    /// </summary>
    public abstract IInteracterDM interacterDM { get; }

    // Attack action
    public AttackAction attackAction;
    public AttackAction specialAttackAction;
    public AnimationAction animationAction;

    public abstract AttackType attackType { get; }
	
	/// <summary>
	/// Set by InteractCoroutine for the whole facing and execution phase; while true, canAttack is
	/// false and any new interaction coroutine waits.
	/// </summary>
	public bool isBusy = false;

	/// <summary>
	/// Chooses which action currentAttackAction returns, so it decides whether Attack uses the
	/// normal or the special action.
	/// </summary>
	[HideInInspector]
	public bool usingSpecialAttackAction = false;

	/// <summary>
	/// Read once in InitCoroutine to choose the class of specialAttackAction; any value not handled
	/// in its switch leaves that action null.
	/// </summary>
	protected abstract AttackType specialAttackType { get; }
	protected abstract float normalAttackBulletSpeed { get; }
	protected abstract float specialAttackBulletSpeed { get; }
	
	public abstract AttackSoundDM onStartNormalAttackSoundDM { get; }
	public abstract AttackSoundDM onStartSpecialAttackSoundDM { get; }
	public abstract AttackSoundDM onFireNormalAttackSoundDM { get; }
	public abstract AttackSoundDM onFireSpecialAttackSoundDM { get; }
	public abstract AttackSoundDM onHitNormalAttackSoundDM { get; }

	public abstract float criticalChance { get; }
	public abstract float criticalDamage { get; }
	public abstract float accuracy { get; }
	public abstract float shieldPenetration { get; }
	public abstract float armorPenetration { get; }
    public abstract float detectionRange { get; }
    public abstract int attackDamage { get; }
    public abstract float attackSpeed { get; }
    public abstract bool useAutoAttack { get; }
    public abstract CharacterEntity targetCharacter { get; set; }
    public abstract void UpdateDetectionRange();
    public abstract List<SkillDM> allSkillsDM { get; }

    /// <summary>
    /// Returns specialAttackAction while usingSpecialAttackAction is true, even if that action is
    /// null.
    /// </summary>
    public AttackAction currentAttackAction 
	{
		get{
			if(usingSpecialAttackAction)
			{
				return specialAttackAction;
			}

			return attackAction;
		}
	}
    
    /// <summary>
    /// Both conditions must hold: the mini-game clock has reached the cooldown set by
    /// UpdateNextAttackTime, and no interaction is running.
    /// </summary>
    public virtual bool canAttack 
    {
        get 
        {
            return MiniGameRealTime.instance.time >= nextAttackTime && !isBusy;
        }
    }

    public abstract bool IsAvailableToInteract();

    protected float nextAttackTime { get { return _nextAttackTime; } }

	public CharacterParticles characterParticles
	{
		get
		{
			return assetController.characterParticles;
		}
	}

	[HideInInspector]
	public List<InteractAction> actionList = new List<InteractAction>();

	[HideInInspector]
	public List<Status> statusList = new List<Status>();

    /// <summary>
    /// Starts at 0 and is reset to the current mini-game time in InitCoroutine, so an entity can
    /// attack as soon as it is initialized.
    /// </summary>
    private float _nextAttackTime = 0f;

    [HideInInspector]
    protected RangeDetector _rangeDetector;
    public RangeDetector rangeDetector { get { return _rangeDetector; } }

    protected CharacterEntity _targetCharacter;

    // Passive stats mods
    public float attackDamageFactor { get; set; }
    public float attackSpeedFactor { get; set; }
    public float attackRangeFactor { get; set; }
    public float entityRadiusFactor { get; set; }
    public float armorFactor { get; set; }
    public float dodgeFactor { get; set; }
    public float criticalChanceFactor { get; set; }
    

    // * %
    public InteracterEntity ()
    {
        // Multipliers start at 1 so they have no effect until changed; the additive PlusQuantity
        // properties below keep their default of 0.
        attackDamageFactor = 1.0f;
        attackSpeedFactor = 1.0f;
        attackRangeFactor = 1.0f;
        movementSpeedFactor = 1.0f;
        armorFactor = 1.0f;
        dodgeFactor = 1.0f;
        criticalChanceFactor = 1.0f;
        entityRadiusFactor = 1.0f;
    }

    // + 
    public float attackDamagePlusQuantity { get; set; }
    public float attackSpeedPlusQuantity { get; set; }
    public float attackRangePlusQuantity { get; set; }
    public float entityRadiusPlusQuantity { get; set; }
    public float movementSpeedPlusQuantity { get; set; }
    public float armorPlusQuantity { get; set; }
    public float dodgePlusQuantity { get; set; }
    public float criticalChancePlusQuantity { get; set; }
    public float treasureFindPlusQuantity { get; set; }

    /// <summary>
    /// Raised only through TriggerOnAttack, never from Attack itself.
    /// </summary>
    public delegate void AttackHandler();
    public event AttackHandler onAttack;

    /// <summary>
    /// Raised through FireEventOnDeath, which passes this entity to each subscriber.
    /// </summary>
    public delegate void DeathHandler(InteracterEntity entity);
    public event DeathHandler onDeath;

    /// <summary>
    /// Melee and artillery attackers cannot target fliers; GetClosestAdversaryInRange uses this to
    /// skip flying characters.
    /// </summary>
    public bool canAttackFliers { 
        get 
        { 
            return attackType == AttackType.RANGE || attackType == AttackType.PULSE || attackType == AttackType.RAY; 
        }
    }

    public virtual bool isSilenced { get { return false; } }

    public override float entityRadius 
    {
        get 
        { 
            // The flat bonus is added first and the sum is clamped at zero before the factor is
            // applied. Example: base 1, bonus 0.5, factor 2 gives 3; base 1 with bonus -2 gives 0
            // for any factor.
            return Mathf.Max(base.entityRadius + entityRadiusPlusQuantity, 0.0f) * entityRadiusFactor; 
        }
    }

    private float _movementSpeedFactor;

    public virtual float movementSpeedFactor { 
        get  
        { 
            return _movementSpeedFactor; 
        } 
        set 
        { 
            _movementSpeedFactor = value; 
        } 
    }

    public virtual bool skillsInterruptsAnimation {
        get { return false; }
    }

    Skill _activeSkill;
    /// <summary>
    /// Found once and then cached. GetComponentInChildren without the true argument skips inactive
    /// objects, so only an active Skill is found. If none is found the cache stays null and the
    /// search runs again on the next read.
    /// </summary>
    public Skill activeSkill {
        get {
            if (_activeSkill != null) {
                return _activeSkill;
            }

            if (entityPrefabBehaviour != null && entityPrefabBehaviour.skills != null) {
                _activeSkill = entityPrefabBehaviour.skills.GetComponentInChildren<Skill>();
                return _activeSkill;
            }

            Log.Warning("Warning: Unable to fetch skills for entity {0}. entityPrefabBehavior.skills is null", name);
            return null;
        }
    }

    Skill[] _allSkillsComponents;
    /// <summary>
    /// Cached like activeSkill, but the search passes true, so inactive Skill components are
    /// included.
    /// </summary>
    public virtual Skill[] allSkillComponents {
        get {
            if (_allSkillsComponents != null) {
                return _allSkillsComponents;
            }

            if (entityPrefabBehaviour != null && entityPrefabBehaviour.skills != null) {
                _allSkillsComponents = entityPrefabBehaviour.skills.GetComponentsInChildren<Skill>(true);
                return _allSkillsComponents;
            }

            Log.Warning("Unable to fetch skills for entity {0}. entityPrefabBehaviour.skills is null", name);
            return null;
        }
    }
    
    protected override IEnumerator InitCoroutine()
    {
        // Unity's overloaded null check reports a destroyed object; the check is repeated after
        // the base coroutine because that coroutine can span frames.
        if (this == null)
        {
            Log.Warning("InteracterEntity.InitCoroutine... null reference 1");
            yield break;
        }

        yield return StartCoroutine(base.InitCoroutine());

        if (this == null)
        {
            Log.Warning("InteracterEntity.InitCoroutine... null reference 2");
            yield break;
        }

        // Without the factory no actions are built, the next-attack time keeps its value and the
        // range detector is not configured.
        if (DisposableSingleton<InteractActionFactory>.instance == null)
        {
            yield break;
        }
        
		// Destroy any action left from an earlier initialization before attaching a new one, so
		// re-initializing does not stack components.
		if(attackAction != null)
		{
			Destroy(attackAction);
			attackAction = null;
		}

		// Maps the attack type to the concrete action class; a type not listed here leaves
		// attackAction null.
		switch (attackType)
		{
			case AttackType.MELEE:
				attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<AttackAction>(this) as AttackAction;
				break;
			case AttackType.RANGE:
				attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RangeAttackAction>(this) as AttackAction;
				break;
			case AttackType.ARTILLERY:
				attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<ArtilleryAttackAction>(this) as AttackAction;
				break;
			case AttackType.PULSE:
				attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<PulseAttackAction>(this) as AttackAction;
				break;
            case AttackType.RAY:
                attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RayAttackAction>(this) as AttackAction;
                break;
        }
		
		// Bullet speed is applied after creation; InteractCoroutine later reads it to decide how
		// long the entity takes to face the target.
		if(attackAction != null)
		{
			attackAction.bulletSpeed = normalAttackBulletSpeed;
		}
		
		// Special attack action
		if(specialAttackAction != null)
		{
			Destroy(specialAttackAction);
			specialAttackAction = null;
		}
		
		// Same mapping as for the normal attack, driven by specialAttackType and given its own
		// bullet speed below.
		switch (specialAttackType) {
			case AttackType.MELEE:
				specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<AttackAction>(this) as AttackAction;
				break;
			case AttackType.RANGE:
				specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RangeAttackAction>(this) as AttackAction;
				break;
			case AttackType.ARTILLERY:
				specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<ArtilleryAttackAction>(this) as AttackAction;
				break;
			case AttackType.PULSE:
				specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<PulseAttackAction>(this) as AttackAction;
				break;
			case AttackType.RAY:
				specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RayAttackAction>(this) as AttackAction;
				break;
        }
		
		if(specialAttackAction != null)
		{
			specialAttackAction.bulletSpeed = specialAttackBulletSpeed;
		}
		
		// Animation
		if(animationAction != null)
		{
			Destroy(animationAction);
			animationAction = null;
		}
		
		// The animation action is always rebuilt, whatever the attack types are.
		animationAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<AnimationAction>(this) as AnimationAction;

        _nextAttackTime = MiniGameRealTime.instance.time;
        // Runs last, after the detection range and team are available.
        ConfigureRangeDetector();
    }

    /// <summary>
    /// The null check is needed because an event with no subscribers is null.
    /// </summary>
    protected void FireEventOnDeath()
    {
        if (onDeath != null)
		{	
            onDeath(this);
        }
    }

    /// <summary>
    /// Looks for the detector by its path under the entity's transform; enemies get an enemy
    /// detector and every other team gets a plain one.
    /// </summary>
    protected virtual void ConfigureRangeDetector()
    {
        var rangeDetectorTransform = transform.FindChild("Transformer/Colliders/RangeDetector");

        if (rangeDetectorTransform != null) {
            _rangeDetector = rangeDetectorTransform.GetComponent<RangeDetector>();
        }
        rangeDetector.Configure(detectionRange, isFriendlyDetector: false, isEnemyDetector: team == TEAM.ENEMY);
    }

    protected void UpdateNextAttackTime()
    {
        // Cooldown is the reciprocal of attack speed. Example: attackSpeed 2 at time 10 gives
        // 10.5. A zero attackSpeed makes the float division return infinity, so canAttack stays
        // false.
        _nextAttackTime = MiniGameRealTime.instance.time + 1.0f / attackSpeed;
    }


    #region Interact
    
    /// <summary>
    /// Drops the request once the mission is finished or no MissionController exists; otherwise
    /// wraps the character in a target and starts the interaction coroutine.
    /// </summary>
    void InteractWithTarget (CharacterEntity _target, InteractAction iaction, InteractExecution interactExecution, bool forceInteract) 
    {
        if (DisposableSingleton<MissionController>.instance == null 
            || DisposableSingleton<MissionController>.instance.missionFinished == true) 
        {
            return;
        }

        var target = new CharacterTarget() { target = _target };
        StartCoroutine(InteractCoroutine(target, iaction, interactExecution, forceInteract));
    }
    void InteractWithTarget (Vector2 _target, InteractAction iaction, InteractExecution interactExecution, bool forceInteract) 
    {
        
        if (DisposableSingleton<MissionController>.instance == null 
            || DisposableSingleton<MissionController>.instance.missionFinished == true) 
        {
            return;
        }
        var target = new PositionTarget() { target = _target };
        StartCoroutine(InteractCoroutine(target, iaction, interactExecution, forceInteract));
    }

    /// <summary>
    /// Runs a skill with no target. _cb is handed to the execution object, and _initCb runs as soon
    /// as the entity stops being busy, even if the action then cannot interact.
    /// </summary>
    public void EnqueueSkill(InteractAction iaction, System.Action _cb, System.Action _initCb, bool forceInteract) {
        if (DisposableSingleton<MissionController>.instance == null 
            || DisposableSingleton<MissionController>.instance.missionFinished == true) 
        {
            return;
        }
        var interactExecution = new CallbackInteractExecution() { cb = _cb };
        var target = new NoTarget();
        StartCoroutine(InteractCoroutine(target, iaction, interactExecution, forceInteract, _initCb));
    }
    
	/// <summary>
	/// Both overloads wrap the skill in a manual-skill execution; they differ only in the kind of
	/// target that is built.
	/// </summary>
	public void UseSkillsOnTarget (CharacterEntity targetCharacter, InteractAction iaction, Skill _skill, bool forceInteract)
	{		
        var interaction = new ManualSkillInteractExecution() { skill = _skill };
        InteractWithTarget(targetCharacter, iaction, interaction, forceInteract);
	}

	public void UseSkillsOnTarget (Vector2 targetPosition2D, InteractAction iaction, Skill _skills, bool forceInteract)
	{
        var interaction = new ManualSkillInteractExecution() { skill = _skills };
		InteractWithTarget(targetPosition2D, iaction, interaction, forceInteract);
	}
    
	public AttackParams CalculateAttackParams ()
	{
		// Damage before the critical roll comes from the subclass's GetAttackDamage.
		float attackDamage = GetAttackDamage();
		
		bool criticalTest = false;
		// Random.value is drawn once per call. A critical multiplies damage by 1 plus
		// criticalDamage; for example, 100 damage with criticalDamage 0.5 becomes 150. A chance of
		// 0 never crits.
		if (Random.value < criticalChance) 
		{
			criticalTest = true;
			attackDamage *= (1 + criticalDamage);
		}
		
		return new AttackParams()
		{
			damage = attackDamage,
			isCritical = criticalTest,
			executioner = this,
            casterAttackerDM = interacterDM,
            armorPenetration = armorPenetration,
            shieldPenetration = shieldPenetration,
            accuracy = accuracy
		};
	}
    public abstract float GetAttackDamage();

    /// <summary>
    /// A normal attack always uses forceInteract false, so it waits quietly while the entity is
    /// busy.
    /// </summary>
    public virtual void AttackCharacter(CharacterEntity target, InteractAction iaction) 
    {
        var interaction = new AttackInteractExecution();
        InteractWithTarget(target, iaction, interaction, forceInteract: false);
    }

    protected virtual IEnumerator InteractCoroutine (InteractTarget target, InteractAction iaction, InteractExecution interaction, bool forceInteract, System.Action initCb = null) 
    {
        // Polls once per frame until the running interaction clears isBusy. With forceInteract,
        // the idle animation is forced on every frame of the wait.
        while (isBusy)
        {
            if (forceInteract) 
            {
                PlayAnimation(BaseAssetController.AnimationId.idle, maxDuration: System.Single.MaxValue, forceAnimation: true);
            }

            yield return null;
        }

        if (initCb != null) 
        {
            initCb();
        }

        if(iaction == null)
        {
            Log.Error ("InteractiveEntity. InteractCoroutine => Missing iaction");
            yield break;
        }
        
        // Checked before the entity is marked busy, so a failed check leaves the entity free and
        // nothing is executed.
        if (iaction.CanInteract (target))
        {
            isBusy = true;
            
            float deltaTime = 0.0f;
            if (iaction.bulletSpeed > 0)
            {
                // Facing time scales with how long a bullet takes to travel, plus 0.3 s. Example:
                // distance 6 at bulletSpeed 20 gives 0.6 s; melee actions with speed 0 keep 0.
                deltaTime = (target.GetPosition2D () - this.position2D).magnitude / iaction.bulletSpeed + 0.3f;
            }
            
            yield return StartCoroutine(FaceTowardsCoroutine(target, deltaTime));
            
            // Checked again because the target may have changed or left range while the entity
            // turned.
            if(iaction.CanInteract(target))
            {
                yield return StartCoroutine(iaction.ExecuteCoroutine(target, interaction));
            }

            // Cleared only after the execution coroutine finishes, so waiting interactions run one
            // at a time.
            isBusy = false;
        }

        yield return null;
    }

   
    public abstract IEnumerator FaceTowardsCoroutine(InteractTarget target, float deltaTime);
    
    /// <summary>
    /// Auto-attackers make a plain attack on the target; others cast the active skill with the same
    /// action.
    /// </summary>
    public virtual void Attack()
    {
        if (this.useAutoAttack)
        { 
            this.AttackCharacter(this.targetCharacter, this.currentAttackAction);
        }
        else 
        {
            UseSkillsOnTarget(this.targetCharacter, this.currentAttackAction, this.activeSkill, forceInteract: false);
        }

        // The cooldown starts when the request is made, not when the queued coroutine actually
        // executes.
        UpdateNextAttackTime();
    }
	
	public void FaceTowards(Vector2 targetPosition2D)
	{
        assetController.FaceTowards(targetPosition2D, position2D);
	}


    #endregion Interact
	
	public void PlayAnimation(BaseAssetController.AnimationId animationId, System.Action<bool> animationFinishedCb = null, 
        SWAnimationEvent eventInfo = null, float maxDuration = float.MaxValue, bool forceAnimation = false)
	{
        // Heroes turn toward a point one unit below themselves for any skill animation; enemies do
        // so only when shouldChangeDirection is set.
        if ((this is HeroEntity) && animationId == BaseAssetController.AnimationId.skill && assetController != null)
        {
            assetController.FaceTowards(position2D - Vector2.up, position2D);
        }
        else if ((this is EnemyEntity) && animationId == BaseAssetController.AnimationId.skill 
            && (this as EnemyEntity).shouldChangeDirection && assetController != null)
        {
            assetController.FaceTowards(position2D - Vector2.up, position2D);
        }

        if (assetController != null)
			assetController.PlayAnimation (animationId, animationFinishedCb, eventInfo, maxDuration, forceAnimation);
		else
			Log.Warning  (this, "Asset controller not initialized yet");
	}

    /// <summary>
    /// Visibility means being in the range detector's current set; with no detector nothing is
    /// visible.
    /// </summary>
    public virtual bool IsInVisibilityRange(CharacterEntity targetCharacter)
    {
        if (rangeDetector != null) {
            return rangeDetector.entitiesInRange.Contains(targetCharacter);
        }

        return false;
    }

    public virtual bool IsInInteractRange(CharacterEntity targetCharacter)
    {
        // Non-melee attackers can interact with anything they can see; only melee uses the
        // distance test below.
        if (attackType != AttackType.MELEE) {
            return IsInVisibilityRange(targetCharacter);
        }

        var center = centerPosition2D;
        var characterCenter = targetCharacter.centerPosition2D;

        var distance = (characterCenter - center).sqrMagnitude;
        // Melee reach is the sum of both radii plus 20 percent. Squared distances are compared so
        // no square root is needed; radii 1 and 0.5 allow a distance of 1.8.
        var atkMaxDistance = (entityRadius + targetCharacter.entityRadius)*1.2f;

        return distance <= (atkMaxDistance * atkMaxDistance);
    }

    public Vector3 GetRangeAttackSpawnPoint ()
    {
		return assetController.GetRangeAttackSpawnPoint();
    }

    /// <summary>
    /// Scans the detector's set and skips non-characters, dead characters, non-adversaries and
    /// fliers it cannot hit. Returns null when nothing qualifies.
    /// </summary>
    protected virtual CharacterEntity GetClosestAdversaryInRange()
    {
        float minSqrDistance = float.MaxValue;
        CharacterEntity _targetCharacter = null;

        foreach (Entity entity in rangeDetector.entitiesInRange)
        {
            var targetCharacter = entity as CharacterEntity;

            if (targetCharacter == null || targetCharacter.deadFlag)
            {
                continue;
            }

            if (!IsAdversary(targetCharacter))
            {
                continue;
            }

            if (!canAttackFliers && targetCharacter.isFlier)
            {
                continue;
            }

            var sqrDistance = (targetCharacter.position2D - position2D).sqrMagnitude;
            // Uses strict greater-than, so when two candidates are equally close the later one in
            // the set wins.
            if (sqrDistance > minSqrDistance)
            {
                continue;
            }

            minSqrDistance = sqrDistance;
            _targetCharacter = targetCharacter;
        }
        
        return _targetCharacter;
    }

    public bool IsAdversary(Entity entity)
    {
        return IsAdversary(this, entity);
    }

    public static bool IsAdversary(Entity character, Entity target)
    {
        return IsAdversary(character.team, target.team);
    }

    /// <summary>
    /// Only a PLAYER and ENEMY pair, in either order, is adversarial; same-team pairs and any other
    /// team give false.
    /// </summary>
    public static bool IsAdversary(Entity.TEAM characterTeam, Entity.TEAM targetTeam)
    {
        if (characterTeam == TEAM.PLAYER && targetTeam == TEAM.ENEMY)
        {
            return true;
        }

        if (characterTeam == TEAM.ENEMY && targetTeam == TEAM.PLAYER)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The null check is needed because an event with no subscribers is null.
    /// </summary>
    public void TriggerOnAttack()
    {
        if (onAttack != null) {
            onAttack();
        }
    }

    public float GetHitChance(CharacterEntity target)
    {
        return GetHitChance(accuracy, target);
    }

    /**
     * Get the pure chances of accuracy/dodge, a number between 0 and 1.
     */
    public static float GetHitChance(float _accuracy, CharacterEntity target) 
    {
        float hitChance = 0;
        // The ratio (accuracy - dodge) / (accuracy + dodge) lies in -1..1 when both values are
        // non-negative. When both are zero the ratio stays 0, which maps to the midpoint.
        float accuracyPlusDodge = _accuracy + target.dodge;
        
        if (accuracyPlusDodge != 0) {
            hitChance = (_accuracy - target.dodge) / accuracyPlusDodge;
        }    

        var hitChanceMin = ClientDataModel.current.entitiesControlVarsDM.minHitChance;
        var hitChanceMax = ClientDataModel.current.entitiesControlVarsDM.maxHitChance;

        // Maps the ratio linearly from -1..1 onto the configured min..max. Example: accuracy 80
        // and dodge 20 give 0.6, so the result is min + 0.8 × (max - min).
        return hitChanceMin + (hitChance + 1) / 2 * (hitChanceMax - hitChanceMin);
    }

    /// <summary>
    /// True only when some skill has an HP-based trigger whose first amount is at most zero and
    /// whose effects include creating an enemy entity. A silenced entity never counts.
    /// </summary>
    public bool SpawnsEnemyOnDeath()
    {
        if (isSilenced)
        {
            return false;
        }

        if (allSkillsDM == null || allSkillsDM.Count == 0)
        {
            return false;
        }

        for (int i = 0, lenI = allSkillsDM.Count; i < lenI; i++)
        {
            var skillDM = allSkillsDM[i];

            if (skillDM == null || skillDM.trigger == null)
            {
                continue;
            }

            if (skillDM.trigger.amountDMs == null || skillDM.trigger.amountDMs.Count == 0)
            {
                continue;
            }

            if (skillDM.trigger.skillTriggerType != SkillTriggerType.HP_BASED)
            {
                continue;
            }

            // Only the first amount entry is checked; a positive threshold does not count as a
            // death trigger.
            if (skillDM.trigger.amountDMs[0].value > 0)
            {
                continue;
            }

            if (skillDM.effectList == null)
            {
                continue;
            }

            bool spawnsEnemyOnDeath = skillDM.effectList.Find(e => e.effectType == EffectType.CREATE_ENEMY_ENTITY) != null;

            if (spawnsEnemyOnDeath)
            {
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// Built by CalculateAttackParams, which never sets isDamageFromSkill, so that flag keeps its
/// default of false there.
/// </summary>
public class AttackParams
{
    public float damage;
    public float armorPenetration;
    public float shieldPenetration;
    public float accuracy;

    public bool isCritical;
    public bool isDamageFromSkill;

    public IInteracterDM casterAttackerDM;
    /// <summary>
    /// The entity that made the attack; CalculateAttackParams sets it to itself.
    /// </summary>
    public InteracterEntity executioner;
}
