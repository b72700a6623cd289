/*
 * Enemy character whose stats come from enemyDM. Hp and damage are fixed once per spawn from level
 * curves, and the other stats are adjusted by the plus and factor modifiers. ConfigureCoroutine
 * fills in the data, arena points and optional spline walker while isBusy holds. SetBehaviour must
 * follow it, because the behaviour's Configure reads enemyDM. Each frame Update hands control to
 * that behaviour, which pauses while InteractCoroutine holds isBusy during an attack. Arena-only
 * members such as Retreat, SetRetreatTimer and the alternate range need the behaviour to be an
 * ArenaEnemyBehaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class EnemyEntity : CharacterEntity
{
    public const float MAP_MARGIN = 35f;

    public EnemyDM enemyDM;
    public int level;

    public SplineWalkingModule walkModule;
    protected BaseEnemyBehaviour behaviour;

    public bool createdFromSkill { get; private set; }
    public string missionWaveId { get; private set; }
    public string missionSubWaveId { get; private set; }
    public int coinDropPlusQuantity { get; set; }
    public float coinDropFactor { get; set; }

    /// <summary>
    /// Squared detection range, cached so visibility checks compare squared distances.
    /// ConfigureCoroutine and UpdateDetectionRange refresh it.
    /// </summary>
    float sqrDetect;

    public bool lifeDiscounted;
    public bool isFirstOfSubwave;
    
    protected override string assetName
    {
        get
        {
            return enemyDM.assetName;
        }
    }

    protected override int bundleId
    {
        get
        {
            return enemyDM.bundleId;
        }
    }

    public override AttackType attackType
    {
        get
        {
            return enemyDM.attackType;
        }
    }

    protected override AttackType specialAttackType
    {
        get
        {
            return enemyDM.special_AttackType;
        }
    }

    protected override float normalAttackBulletSpeed
    {
        get
        {
            return enemyDM.normalAttackBulletSpeed;
        }
    }

    public override float accuracy
    {
        get
        {
            return enemyDM.accuracy;
        }
    }

    public override float armorPenetration
    {
        get
        {
            return enemyDM.armorPenetration;
        }
    }

    public override float shieldPenetration
    {
        get
        {
            return enemyDM.shieldPenetration;
        }
    }

    public override AttackSoundDM onStartNormalAttackSoundDM
    {
        get
        {
            return enemyDM.onStartNormalAttackSoundDM;
        }
    }

    public override AttackSoundDM onStartSpecialAttackSoundDM
    {
        get
        {
            return enemyDM.onStartSpecialattackSoundDM;
        }
    }

    public override AttackSoundDM onFireNormalAttackSoundDM
    {
        get
        {
            return enemyDM.onFireNormalAttackSoundDM;
        }
    }

    public override AttackSoundDM onFireSpecialAttackSoundDM
    {
        get
        {
            return enemyDM.onFireSpecialAttackSoundDM;
        }
    }

    public override AttackSoundDM onHitNormalAttackSoundDM
    {
        get
        {
            return enemyDM.onHitNormalattackSoundDM;
        }
    }

    protected override float specialAttackBulletSpeed
    {
        get
        {
            return enemyDM.specialAttackBulletSpeed;
        }
    }

    public override IInteracterDM interacterDM
    {
        get
        {
            return enemyDM;
        }
    }

    public override float detectionRange
    {
        get
        {
            // A negative sum is floored at 0 before the factor is applied. Example: 200 - 50 =
            // 150, times 1.2 gives 180.
            return Mathf.Max(enemyDM.detectionRange + attackRangePlusQuantity, 0) * attackRangeFactor;
        }
    }

    public override float movementSpeed
    {
        get
        {
            // The 0.5 lower clamp keeps every enemy moving, even when the modifiers reduce the
            // base speed to 0.
            return Mathf.Clamp(Math.Max(enemyDM.movementSpeed + movementSpeedPlusQuantity, 0) * movementSpeedFactor, 0.5f, maxMovementSpeedValue);
        }
    }

    public override float attackSpeed
    {
        get
        {
            return Math.Max(enemyDM.attackSpeed + attackSpeedPlusQuantity, 0) * attackSpeedFactor;
        }
    }

    public override bool isFlier
    {
        get
        {
            return enemyDM.isFlier;
        }
    }

    public override float hpRegenerationRate
    {
        get
        { 
            return 0f;
        }
    }

    public override float armor
    {
        get
        {
            return enemyDM.armor;
        } 
    }

    public override int shield
    {
        get
        {
            return enemyDM.shield;
        } 
    }

    public override float dodge
    { 
        get
        {
            return enemyDM.dodge;
        } 
    }

    public override float criticalChance
    {
        get
        { 
            return 0f;
        }
    }

    public override float criticalDamage
    {
        get
        { 
            return 0f;
        }
    }

    public int coinDrop
    {
        get
        {
            // coinDropFactor is 0 until ConfigureCoroutine sets it to 1. Example: a base of 10
            // plus 2 is 12; times 1.5 that is 18 after rounding.
            return Mathf.RoundToInt(Mathf.Max(enemyDM.coinDrop + coinDropPlusQuantity, 0) * coinDropFactor);
        }
    }

    public override bool useAutoAttack
    {
        get
        {
            return enemyDM.useAutoAttack;
        }
    }

    public EnemyType enemyType
    {
        get
        {
            return enemyDM.enemyType;
        }
    }

    public override bool skillsInterruptsAnimation {
        get {
            return true;
        }
    }

    /// <summary>
    /// Computed once in ConfigureCoroutine from the level curve; unlike attackDamage, maxHp applies
    /// no plus or factor modifiers.
    /// </summary>
    int _maxHp;
    public override int maxHp
    {
        get
        {
    
            return _maxHp;
        }
    }

    int _attackDamage;
    public override int attackDamage
    {
        get
        {
            // Example: a base of 40 plus 5 is 45; times 1.1 that is 49.5, rounded up to 50. A
            // negative sum becomes 0.
            float damage = _attackDamage;
            damage = Math.Max(damage + attackDamagePlusQuantity, 0) * attackDamageFactor;
            return (int)(Math.Ceiling(damage));
        }
    }
    
    public override float targetingPriority
    {
        get
        {
            // Needs walkModule to be set. Progress along the spline is added to the inherited
            // priority, so enemies further along rank higher.
            return walkModule.progressPercentage + base.targetingPriority;
        }
    }

    public bool shouldChangeDirection
    {
        get
        {
            // Returns false before SetBehaviour has been called.
            return behaviour != null ? behaviour.shouldChangeDirection : false;
        }
    }

    List<SkillDM> _allSkills;
    public override List<SkillDM> allSkillsDM
    {
        get
        {
            // Built on first read and then reused. When the enemy has no skill ids, the result is
            // null each time and nothing is cached.
            if (_allSkills != null)
            {
                return _allSkills;
            }

            if (enemyDM.skillIds == null || enemyDM.skillIds.Length == 0)
            {
                return null;
            }

            _allSkills = new List<SkillDM>();
            for (int i = 0, count = enemyDM.skillIds.Length; i < count; i++)
            {
                // Skill ids that are missing from skillsDM are skipped, so the list can be shorter
                // than skillIds.
                SkillDM skillDM = ClientDataModel.current.skillsDM.TryGetValue(enemyDM.skillIds[i]);
                if (skillDM == null)
                {
                    continue;
                }
                _allSkills.Add(skillDM);
            }

            return _allSkills;
        }
    }

    int _cachedArenaEventPoints;
    public int arenaEventPoints
    {
        get
        {
            // The cached points are scaled by the manager's multipliers and rounded up; example: 7
            // points times 1.5 gives 10.5, which becomes 11.
            return Mathf.CeilToInt(_cachedArenaEventPoints * DisposableSingleton<MiniGameManager>.instance.multipliers);
        }
    }

    int enemyTimer;
    ArenaEnemyFrenzyPointsDM _enemyFrenzyPointsDM;
    public int frenzyPoints
    {
        get
        {
            // The frenzy data is looked up only when an arena event is running during
            // configuration; otherwise every read logs a warning and returns 0.
            if(_enemyFrenzyPointsDM != null)
            {
                // Timed frenzy is chosen only when enemyTimer is positive; SetRetreatTimer sets
                // it.
                return enemyTimer > 0 ? _enemyFrenzyPointsDM.timedFrenzy : _enemyFrenzyPointsDM.normalFrenzy;
            }
            else
            {
                Log.Warning("ArenaEnemyFrenzyPointsDM not found for enemy id {0}. Check the datamodel!", enemyDM.id);
                return 0;
            }
        }
    }

    bool _hasRetreatTimer;
    public bool hasRetreatTimer
    {
        get
        {
            return _hasRetreatTimer;
        }
    }

    /// <summary>
    /// isBusy stays true for the whole setup, so the behaviour does nothing until it ends. enemyDM
    /// must be assigned before detectionRange is read on the next lines.
    /// </summary>
    public virtual IEnumerator ConfigureCoroutine(EntityFactory.CreateEnemyParams enemyParams)
    {
        isBusy = true;
        enemyDM = enemyParams.enemyDM;
        level = enemyParams.level;

        sqrDetect = detectionRange * detectionRange;
        team = TEAM.ENEMY;

        isFirstOfSubwave = enemyParams.isFirstOfSubwave;
        missionWaveId = enemyParams.missionWaveId;
        missionSubWaveId = enemyParams.missionSubWaveId;

        createdFromSkill = enemyParams.createdFromSkill;

        ClientDataModel dm = ClientDataModel.current;

        // Hp and damage are each interpolated between the data model's min and max for this level,
        // using the enemies' max level and curve modifiers.
        _maxHp = UserProfile.CalculateCurveValueInt(enemyDM.minBaseHP, enemyDM.maxBaseHP, dm.entitiesControlVarsDM.enemiesMaxLevel, level, dm.entitiesControlVarsDM.enemiesHpCurveMod);
        _attackDamage = UserProfile.CalculateCurveValueInt(enemyDM.minDamage, enemyDM.maxDamage, dm.entitiesControlVarsDM.enemiesMaxLevel, level, dm.entitiesControlVarsDM.enemiesDamageCurveMod);

        MiniGameManager manager = DisposableSingleton<MiniGameManager>.instance;
        // Event points, frenzy data and the movement speed modifier apply only while an arena
        // event is being played.
        if (manager != null && manager.IsPlayingEventOfType(SWTDEventType.ARENA))
        {
            if (dm.arenaEnemyEventPointsDM != null)
            {
                ArenaEnemyEventPointsDM enemyPointsDM;
                if (dm.arenaEnemyEventPointsDM.TryGetValue(enemyDM.id, out enemyPointsDM))
                {
                    _cachedArenaEventPoints = UserProfile.CalculateCurveValueInt(enemyPointsDM.minEP, enemyPointsDM.maxEP, dm.arenaControlVarsDM.enemiesMaxLevel, level, dm.arenaControlVarsDM.enemiesEventPointsCurveMod);
                }
                else
                {
                    Log.Info("Enemy id: {0} not found in arenaEnemyEventPointsDM ", enemyDM.id);
                }
            }

            dm.arenaEnemyFrenzyPointsDM.TryGetValue(enemyDM.id, out _enemyFrenzyPointsDM);

            ArenaEntitiesMovementSpeedModDM movSpeed;
            if (dm.entitiesMovementSpeedModsDM.TryGetValue(enemyDM.id, out movSpeed))
            {
                // The modifier is multiplied into movementSpeedFactor, so it combines with any
                // other factor already present.
                movementSpeedFactor *= movSpeed.movementSpeedMod;
            }
        }
        
        coinDropFactor = 1f;

        yield return StartCoroutine(InitCoroutine());

        if (createdFromSkill)
        {
            // Counts skill-created enemies per enemy id in the manager. The dictionary is created
            // on the first such spawn, and each id starts at 1.
            if (DisposableSingleton<MiniGameManager>.instance.spawnedEnemies != null && DisposableSingleton<MiniGameManager>.instance.spawnedEnemies.ContainsKey(enemyDM.id))
            {
                DisposableSingleton<MiniGameManager>.instance.spawnedEnemies[enemyDM.id]++;
            }
            else
            {
                if (DisposableSingleton<MiniGameManager>.instance.spawnedEnemies == null)
                {
                    DisposableSingleton<MiniGameManager>.instance.spawnedEnemies = new Dictionary<string, int>();
                }
                DisposableSingleton<MiniGameManager>.instance.spawnedEnemies[enemyDM.id] = 1;
            }
        }
        
        // A spline walker is attached only when a path is given; otherwise walkModule is left as
        // it is.
        if (enemyParams.path != null)
        {
            SplineWalkingModule tdwalk = gameObject.AddComponent<SplineWalkingModule>();
            tdwalk.target = this;
            tdwalk.path = enemyParams.path;
            tdwalk.Init(isFirstOfSubwave);
            walkModule = tdwalk;
        }

        isBusy = false;
    }

    protected override void ConfigureRangeDetector()
    {
        if (assetController is Character3DAssetController)
        {
            Character3DAssetController cac = assetController as Character3DAssetController;

            if (cac.rangeDetectorColliders != null)
            {
                // If the child is found, its RangeDetector is cached before it is configured with
                // the model's range colliders.
                Transform rangeDetectorT = transform.FindChild("Transformer/Colliders/RangeDetector");
                if (rangeDetectorT != null)
                {
                    _rangeDetector = rangeDetectorT.GetComponent<RangeDetector>();
                }
                rangeDetector.Configure(cac.rangeDetectorColliders, true);
            }
        }
    }

    public void SetBehaviour(BaseEnemyBehaviour _behaviour)
    {
        // Configure reads enemyDM.behaviourType, so this must run after ConfigureCoroutine has set
        // enemyDM.
        behaviour = _behaviour;
        behaviour.Configure(this);
    }

    protected override IEnumerator InteractCoroutine(InteractTarget target, InteractAction iaction, InteractExecution interaction, bool forceInteract, Action initCb = null)
    {
        // Waits frame by frame until the entity is free. A forced interaction plays idle while it
        // waits.
        while (isBusy)
        {
            if (forceInteract)
            {        
                PlayAnimation(BaseAssetController.AnimationId.idle,  null, null, maxMovementSpeedValue, true);
            }
            yield return null;
        }

        if (initCb != null)
        {
            initCb();
        }

        if (iaction == null)
        {
            Log.Error("InteractiveEntity. InteractCoroutine => Missing iaction");
            yield break;
        }

        bool canInteract = iaction.CanInteract(target);
        if (canInteract)
        {
            // Marks the entity busy so the behaviour stops updating while it turns and attacks.
            isBusy = true;

            if (behaviour.shouldChangeDirection)
            {
                float deltaTime = 0;
                // Turning leads the target by the bullet's travel time; example: 300 units at a
                // bullet speed of 600 gives 0.5 s. A bullet speed of 0 means no lead.
                if (iaction.bulletSpeed > 0)
                {
                    deltaTime = (target.GetPosition2D() - position2D).magnitude / iaction.bulletSpeed;
                }

                yield return StartCoroutine(FaceTowardsCoroutine(target, deltaTime));
                // The check is repeated because the target may have moved or become invalid during
                // the turn.
                canInteract = iaction.CanInteract(target);
            }

            if (canInteract)
            {
                yield return StartCoroutine(iaction.ExecuteCoroutine(target, interaction));
            }

            isBusy = false;
        }

        yield return null;
    }

    public override bool IsInVisibilityRange(CharacterEntity targetCharacter)
    {
        ArenaEnemyBehaviour myBehaviour = behaviour as ArenaEnemyBehaviour;
        // The sniper range fully replaces the normal test, including the detection range.
        if(myBehaviour != null && myBehaviour.hasAlternateRange)
        {
            return myBehaviour.IsInAlternateRange(targetCharacter);
        }
        else
        {
            bool visibility = base.IsInVisibilityRange(targetCharacter);

            // Falls back to the cached squared detection range when the inherited visibility check
            // fails.
            if (!visibility)
            {
                float sqrDist = (targetCharacter.centerPosition2D - centerPosition2D).sqrMagnitude;
                visibility = sqrDist <= sqrDetect;
            }
            return visibility;
        }
    }

    protected virtual void Update()
    {
        // Stops all enemy AI once the mission controller is gone or the mission has finished.
        if (DisposableSingleton<MissionController>.instance == null || DisposableSingleton<MissionController>.instance.missionFinished)
        {
            return;
        }

        if (behaviour != null)
        {
            behaviour.UpdateBehaviour();
        }

    }

    public void Retreat()
    {
        ArenaEnemyBehaviour myBehaviour = behaviour as ArenaEnemyBehaviour;
        if (myBehaviour == null)
        {
            Log.Error("behaviour does not implement Retreat()");
            return;
        }
        myBehaviour.Retreat();
    }

    /// <summary>
    /// _hasRetreatTimer is set even when the behaviour is not an arena one and the rest is skipped.
    /// </summary>
    public void SetRetreatTimer(float retreatTimer)
    {
        _hasRetreatTimer = true;
        ArenaEnemyBehaviour myBehaviour = behaviour as ArenaEnemyBehaviour;
        if (myBehaviour == null)
        {
            Log.Error("behaviour does not implement SetRetreatTimer()");
            return;
        }
        ArenaEnemyEventPointsDM enemyPointsDM;
        if (ClientDataModel.current.arenaEnemyEventPointsDM.TryGetValue(enemyDM.id, out enemyPointsDM))
        {
            // Timed enemies are worth more. Example: 10 points times 1.25 gives 12.5, rounded up
            // to 13.
            _cachedArenaEventPoints = Mathf.CeilToInt(_cachedArenaEventPoints * enemyPointsDM.timedMultiplier);
        }
        myBehaviour.SetRetreatTimer(retreatTimer);
        // Rounded up so a fractional time such as 4.2 becomes 5. A time of 0 or below gives an
        // enemyTimer of 0, which keeps normal frenzy, and the behaviour starts no timer.
        enemyTimer = Mathf.CeilToInt(retreatTimer);

        // Adds a timer display to the enemy and starts its countdown from the same time.
        CharacterDisplay cd = CharacterDisplayFactory.instance.CreateGenericCharacterDisplay(this, CharacterDisplayItem.ItemType.TIMER);
        RetreatTimerController rtc = cd.GetComponentInChildren<RetreatTimerController>();

        if (rtc == null)
        {
            Log.Error("RetreatTimerController is null");
            return;
        }

        rtc.Configure(retreatTimer);
    }

    public void UpdateWalking(bool shouldUpdateRotation = true)
    {
        // After the mission ends, walking stops and idle is played.
        if (DisposableSingleton<MissionController>.instance.missionFinished)
        {
            PlayAnimation(BaseAssetController.AnimationId.idle,  null, null, maxMovementSpeedValue, false);
            return;
        }

        if (walkModule != null)
        {
            walkModule.UpdateWalking(shouldUpdateRotation);
        }
        else
        {
             Log.Warning("UpdateWalking: null walk module");
        }
    }

    protected override void RegisterDeath(AttackParams attackParams)
    {
        // Credits the kill to the attacker's data, marking whether this enemy was created by a
        // skill.
        if (attackParams != null)
        {
            if (attackParams.casterAttackerDM != null)
            {
                attackParams.casterAttackerDM.AddKill(enemyDM.id, createdFromSkill);
            }
            else
            {
                Log.Error("RegisterDeath null casterAttackerDM");
            }
        }
        else
        {
            Log.Error("RegisterDeath: null attackParams");
        }

        if (attackParams != null && attackParams.executioner != null)
        {
            // Skill kills give no cooldown reduction. A non-skill kill by a hero cuts that hero's
            // cooldown by this enemy's energyCdr as a flat quantity.
            if (attackParams.isDamageFromSkill)
            {
                return;
            }

            if (attackParams.executioner is HeroEntity)
            {
                HeroEntity heroKiller = attackParams.executioner as HeroEntity;
                if (UIManager.instance != null)
                {
                    UIManager.instance.ApplyCooldownReduction(heroKiller, enemyDM.energyCdr, AmountType.QUANTITY);
                }
            }
        }
    }

    protected override void Remove()
    {
        base.Remove();

        // During the tutorial, three steps advance when an enemy is removed and the factory's
        // enemy counter, read after base.Remove, is 0.
        if (!TutorialState.IsDone)
        {
            if (TutorialState.currentStep == TutorialState.Step.MissionA_FirstWave && EntityFactory.instance.enemiesCounter == 0)
            {
                TutorialState.Advance();
            }
            else if (TutorialState.currentStep == TutorialState.Step.MissionA_StartSecondWave && EntityFactory.instance.enemiesCounter == 0)
            {
                TutorialState.Advance();
            }
            else if (TutorialState.currentStep == TutorialState.Step.MissionB_FirstWave && EntityFactory.instance.enemiesCounter == 0)
            {
                TutorialState.Advance();
            }
        }


    }

    public override bool IsInInteractRange(CharacterEntity targetCharacter)
    {
        // Ranged enemies can interact with anything they can see; melee enemies use the inherited
        // range test.
        if (this.attackType != AttackType.MELEE)
        {
            return IsInVisibilityRange(targetCharacter);
        }
        else
        {
            return base.IsInInteractRange(targetCharacter);
        }
    }
    public override void UpdateDetectionRange()
    {
        // Call this after the range modifiers change, because sqrDetect is otherwise left at its
        // earlier value.
        sqrDetect = detectionRange * detectionRange;
    }

}
