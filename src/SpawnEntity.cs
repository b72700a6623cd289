/*
 * Runs a summoned character whose team, stats and skill come from its caster and its data models.
 * ConfigureCoroutine sets team, tower data, level and spawn data before SetVars derives base
 * stats, and the property getters combine those with additive and multiplicative modifiers. Each
 * frame, Update heals, follows a moving caster when required, keeps or picks a target (favouring
 * enemies with fewer attackers) and attacks or walks toward it, or otherwise returns to its guard
 * position. isBusy halts that frame logic during configuration, upgrades and the first walk out;
 * UpgradeCoroutine swaps the data model and rebuilds the asset and colliders.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using BridaFen.Common;

public class SpawnEntity : CharacterEntity {

  public const float ATTACK_MAX_VERTICAL_OFFSET = 6f;

  public int level {
    get; private set;
  }

  public float lifeTimeSeconds {
    get; private set;
  }

  public SpawnEntityDM spawnDM;
  public TowerDM towerDM;

  /// <summary>
  /// The caster fields should be set before ConfigureCoroutine runs, since the team comes from the
  /// reference if present, or else from casterEntityType.
  /// </summary>
  public InteracterEntity casterEntityReference;
  public IInteracterDM casterEntityDM;
  public EntityType casterEntityType;

  /// <summary>
  /// Base stats filled by SetVars; the getters below add the modifier quantities and then apply the
  /// modifier factors.
  /// </summary>
  private float _accuracy;
  private float _armorPenetration;
  private float _shieldPenetration;

  private float _maxHP;
  private float _attackDamage;
  private float _attackSpeed;

  public override AttackType attackType {
    get { return spawnDM.attackType; }
  }

  protected override AttackType specialAttackType {
    get { return spawnDM.special_AttackType; }
  }

  protected override float normalAttackBulletSpeed {
    get { return spawnDM.normalAttackBulletSpeed; }
  }

  public override float accuracy {
    get { return _accuracy; }
  }

  public override float armorPenetration {
    get { return _armorPenetration; }
  }

  public override float shieldPenetration {
    get { return _shieldPenetration; }
  }

  public override AttackSoundDM onStartNormalAttackSoundDM {
    get { return spawnDM.onStartNormalAttackSoundDM; }
  }

  public override AttackSoundDM onStartSpecialAttackSoundDM {
    get { return spawnDM.onStartSpecialattackSoundDM; }
  }

  public override AttackSoundDM onFireNormalAttackSoundDM {
    get { return spawnDM.onFireNormalAttackSoundDM; }
  }

  public override AttackSoundDM onFireSpecialAttackSoundDM {
    get { return spawnDM.onFireSpecialAttackSoundDM; }
  }

  public override AttackSoundDM onHitNormalAttackSoundDM {
    get { return spawnDM.onHitNormalattackSoundDM; }
  }

  protected override float specialAttackBulletSpeed {
    get { return spawnDM.specialAttackBulletSpeed; }
  }

  public override IInteracterDM interacterDM {
    get { return casterEntityDM; }
  }

  /// <summary>
  /// The additive part is floored at zero before scaling: base 5 with a modifier of -7 gives 0,
  /// whatever the factor is.
  /// </summary>
  public override float detectionRange {
    get {
      return Mathf.Max(spawnDM.detectionRange + attackRangePlusQuantity, 0) * attackRangeFactor;
    }
  }

  protected override string assetName {
    get { return spawnDM.GetAssetInfo(GetFaction()).assetName; }
  }

  protected override int bundleId {
    get { return spawnDM.GetAssetInfo(GetFaction()).bundleId; }
  }

  /// <summary>
  /// Falls back to REBELS when there is no MiniGameManager instance or it has no mission.
  /// </summary>
  private Faction GetFaction() {
    MissionDM mission = null;
    if (DisposableSingleton<MiniGameManager>.instance != null) {
      mission = DisposableSingleton<MiniGameManager>.instance.missionDM;
    }
    return (mission == null) ? Faction.REBELS : mission.faction;
  }

  /// <summary>
  /// Floored at 1 before scaling and rounded up: base 100, +10 and factor 1.05 give 115.5, so 116.
  /// </summary>
  public override int maxHp {
    get { return Mathf.CeilToInt(Mathf.Max(_maxHP + maxHpPlusQuantity, 1) * maxHpFactor); }
  }

  /// <summary>
  /// Same shape as maxHp, but floored at 0, so damage can drop to zero.
  /// </summary>
  public override int attackDamage {
    get { return Mathf.CeilToInt(Mathf.Max(_attackDamage + attackDamagePlusQuantity, 0) * attackDamageFactor); }
  }

  public override float attackSpeed {
    get { return Mathf.Max(_attackSpeed + attackSpeedPlusQuantity, 0) * attackSpeedFactor; }
  }

  /// <summary>
  /// The result is clamped to at least 0.5, so even a zero factor leaves the spawn moving.
  /// </summary>
  public override float movementSpeed {
    get {
      float mov = spawnDM.movementSpeed;
      mov = Mathf.Max(mov + movementSpeedPlusQuantity, 0) * movementSpeedFactor;
      return Mathf.Clamp(mov, 0.5f, maxMovementSpeedValue);
    }
  }

  public override float hpRegenerationRate {
    get { return spawnDM.hpRegenerationRate; }
  }

  public override float armor {
    get { return spawnDM.armor; }
  }

  public override int shield {
    get { return spawnDM.shield; }
  }

  public override float dodge {
    get { return spawnDM.dodge; }
  }

  public override float criticalChance {
    get { return spawnDM.criticalChance; }
  }

  public override float criticalDamage {
    get { return spawnDM.criticalDamage; }
  }

  public override Collider tapCollider {
    get { return mainCollider; }
  }

  public override bool useAutoAttack {
    get {
      return true;
    }
  }

  public override float disengageTime {
    get {
      return ClientDataModel.current.entitiesControlVarsDM.spawnDisengageTime;
    }
  }

  private List<SkillDM> _allSkills;
  /// <summary>
  /// Builds a one-skill list on first use and caches it. A missing skill id or a failed lookup
  /// returns null without caching, so the lookup is tried again on the next call; UpgradeCoroutine
  /// clears the cache.
  /// </summary>
  public override List<SkillDM> allSkillsDM {
    get {
      if (_allSkills != null) {
        return _allSkills;
      }
      if (spawnDM == null || string.IsNullOrEmpty(spawnDM.skillId)) {
        return null;
      }
      SkillDM skillDM = ClientDataModel.current.skillsDM.TryGetValue(spawnDM.skillId);
      if (skillDM == null) {
        return null;
      }
      _allSkills = new List<SkillDM>();
      _allSkills.Add(skillDM);
      return _allSkills;
    }
  }

  /// <summary>
  /// Set by OnGuardPositionChanged; while true, Update skips targeting until the spawn stands
  /// exactly on guardPosition.
  /// </summary>
  private bool needstoReturnToGuardPos = false;
  /// <summary>
  /// Set only by the two-argument SetGuardPosition; it decides whether the range detector is pinned
  /// to guardCenterPosition.
  /// </summary>
  private bool isTowerSpawn = false;

  private Vector2 _guardPosition;
  public Vector2 guardPosition {
    get { return _guardPosition; }
  }

  /// <summary>
  /// Anchor for the range detector and the reference point for facing once the spawn is back on
  /// guard.
  /// </summary>
  private Vector2 guardCenterPosition;

  protected virtual SpawnRelocationType spawnRelocationType {
    get { return spawnDM.spawnRelocationType; }
  }

  /// <summary>
  /// The order matters: level, spawnDM and towerDM must be assigned before SetVars reads them, team
  /// must be set before the skill copies it, and isBusy keeps Update idle until the asset and
  /// colliders exist.
  /// </summary>
  public IEnumerator ConfigureCoroutine(SpawnEntityDM _spawnDM, int _level, float lifeTime, TowerDM _towerDM) {

    //Set team from caster definition
    team = GetTeamFromCasterDefinition();

    //Set the towerDM
    towerDM = _towerDM;

    //Set busy as we are on configuration stage
    isBusy = true;

    //The level of this spawn
    level = _level;

    //Retain the total lifetime of the spawn
    this.lifeTimeSeconds = lifeTime;

    //Assign the spawnDM we will be using to create this Spawn
    spawnDM = _spawnDM;

    //Setumos las variables bases que dependerán de la DM en este caso
    SetVars();

    //Initializamos el modelo 3D, range detector y colliders
    yield return StartCoroutine(InitCoroutine());

    //Initilializamos los skills si existen
    if (!string.IsNullOrEmpty(spawnDM.skillId)) {
      // The skill is created with this spawn as its caster and takes the team resolved above.
      Skill skill = DisposableSingleton<SkillFactory>.instance.CreateSkill(this, ClientDataModel.current.skillsDM[spawnDM.skillId]);
      skill.casterTeam = team;
    }
      
    //Cuando los spawn son provenientes de una habilidad del jugador el lifetime viene seteado así el generado se autodestruye
    //si el spawn pertenece a un enemigo, el lifeTime siempre es manejado por el enmigo y al morir se desenlinkea
    if (lifeTime > 0f) {
      // A lifetime of zero or less starts no timer, so the spawn lives until killed.
      StartCoroutine(SelfDestroyCoroutine(lifeTimeSeconds));
    }
        
    //El status de busy es reseteado
    isBusy = false;

  }

  /// <summary>
  /// Casters whose type is not listed here leave the team at NONE.
  /// </summary>
  private Entity.TEAM GetTeamFromCasterDefinition() {
    Entity.TEAM result = Entity.TEAM.NONE;
    if (casterEntityReference != null) {
      result = casterEntityReference.team;
    } else {
      switch (casterEntityType) {
        case EntityType.Hero:
        case EntityType.Tower:
        case EntityType.Debris:
        case EntityType.Consumable:
        case EntityType.HeroSpawn:
        case EntityType.TowerSpawn:
        case EntityType.ConsumableSpawn:
          result = Entity.TEAM.PLAYER;
          break;
        case EntityType.Enemy:
        case EntityType.EnemySpawn:
          result = Entity.TEAM.ENEMY;
        break;
      }
    }
    return result;
  }

  private IEnumerator SelfDestroyCoroutine(float time) {
    yield return StartCoroutine(MiniGameRealTime.instance.Wait(time));

    //Here I am checking IsDead as it is possible that Extensions would not have destroy this entity yet
    //That's why we are checking if the object is null and if it has been dead or not
    if (this != null && !deadFlag) {
      Die();
    }
  }

  /// <summary>
  /// Compares squared distances, so the configured maximum is squared first: a maximum of 4 becomes
  /// 16, and a caster at distance 5 (25 squared) moves the guard position onto the caster. Only the
  /// one-argument SetGuardPosition is used, so the range detector stays where it was.
  /// </summary>
  private void CheckForCurrentCasterPosition() {
    float maxSqrDistanceFromCaster = ClientDataModel.current.generalConfigDM.defaultSpawnMaxDistanceFromCaster;
    maxSqrDistanceFromCaster *= maxSqrDistanceFromCaster;
    switch (casterEntityType) {
      case EntityType.Hero:
      case EntityType.Enemy:
      case EntityType.HeroSpawn:
      case EntityType.EnemySpawn:
      case EntityType.TowerSpawn:
        if (casterEntityReference != null) {
          Vector2 casterPosition2D = casterEntityReference.position2D;
          float currentSupportSqrDistanceFromCaster = (casterPosition2D - guardPosition).sqrMagnitude;
          if (currentSupportSqrDistanceFromCaster > maxSqrDistanceFromCaster) {
            SetGuardPosition(casterPosition2D);
            OnGuardPositionChanged();
          }
        }
        break;
    }
  }
    
  /// <summary>
  /// Leaves the previous stats untouched when there is no MissionController. Tower spawns scale
  /// with the mission's forceSide; other spawns read HP and damage off a level curve between the
  /// spawn data's minimum and maximum.
  /// </summary>
  public void SetVars() {
       
    if (DisposableSingleton<MissionController>.instance == null) {
      return;
    }

    if (towerDM != null) {
     
      _maxHP = towerDM.CalculateBaseSpawnHP(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
      _attackDamage = towerDM.CalculateBaseDamage(DisposableSingleton<MissionController>.instance.missionDM.forceSide, TowerDM.StatModifier.All);
      _attackSpeed = towerDM.CalculateBaseAttackSpeed(DisposableSingleton<MissionController>.instance.missionDM.forceSide, TowerDM.StatModifier.All);

      _accuracy = towerDM.CalculateBaseAccuracy(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
      _armorPenetration = towerDM.CalculateBaseArmorPenetration(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
      _shieldPenetration = towerDM.CalculateBaseShieldPenetration(DisposableSingleton<MissionController>.instance.missionDM.forceSide);

    } else {

      _maxHP = UserProfile.CalculateCurveValueInt(spawnDM.minBaseHP, spawnDM.maxBaseHP, ClientDataModel.current.entitiesControlVarsDM.spawnsMaxLevel, level, ClientDataModel.current.entitiesControlVarsDM.spawnsHpCurveMod);
      _attackDamage = UserProfile.CalculateCurveValueInt(spawnDM.minDamage, spawnDM.maxDamage, ClientDataModel.current.entitiesControlVarsDM.spawnsMaxLevel, level, ClientDataModel.current.entitiesControlVarsDM.spawnsDamageCurveMod);
      _attackSpeed = spawnDM.attackSpeed;

      _accuracy = spawnDM.accuracy;
      _armorPenetration = spawnDM.armorPenetration;
      _shieldPenetration = spawnDM.shieldPenetration;
    }  
  }

  /// <summary>
  /// Healing runs even while busy; everything after the busy check is skipped during configuration,
  /// upgrades and the first walk out.
  /// </summary>
  protected virtual void Update() {

    if (this == null || deadFlag) {
      return;
    }

    UpdateAutoHeal();

    if (isBusy) {
      return;
    }

    //If spawn follows its caster movements we need to check if we change the position
    if (spawnRelocationType == SpawnRelocationType.FOLLOW_ITS_CASTER) {
      CheckForCurrentCasterPosition();
    }

    UpdateRangeDetectorPosition();

    if (isAbleToTarget && canAttack && !needstoReturnToGuardPos) {

      // May drop or swap the current target before a new one is searched for.
      UpdateCurrentTarget();

      #region Buscamos los enemigos potenciales

      if (targetCharacter == null) {
        targetCharacter = FindTarget();
      }

      if (targetCharacter != null) {
        if (IsInInteractRange(targetCharacter)) {
          Attack();
        } else {
          // STAY_IN_POSITION spawns never walk to a target; they only turn toward it.
          if (spawnRelocationType != SpawnRelocationType.STAY_IN_POSITION) {
            UpdateWalkStraightToPosition(targetCharacter.position2D);
          } else {
            FaceTowards(targetCharacter.position2D);
          }
          // If the step just taken brought the target into range, the spawn idles; the attack
          // happens on a later frame.
          if (IsInInteractRange(targetCharacter)) {
            PlayAnimation(BaseAssetController.AnimationId.idle);
          }
        }
      }

      #endregion

    } else if (!isAbleToTarget && targetCharacter != null) {
      // Reached when targeting is disabled; when only canAttack is false, the target is kept.
      targetCharacter = null;
    }

    // Reaching the guard point needs exact equality with guardPosition. Once there, the point
    // faced is the guard center mirrored through the spawn: a spawn at (2,0) with center (0,0)
    // faces (4,0).
    if (targetCharacter == null) {
      if (position2D != guardPosition) {
        if (spawnRelocationType != SpawnRelocationType.STAY_IN_POSITION) {
          UpdateWalkStraightToPosition(guardPosition);
        }
        if (position2D == guardPosition) {
          FaceTowards(2 * position2D - guardCenterPosition); //Aim to the center of the tower
          PlayAnimation(BaseAssetController.AnimationId.idle);
          needstoReturnToGuardPos = false;
        }
      }
      return;
    }
  }

  /// <summary>
  /// Clearing the target and setting the flag makes Update walk back before it targets again; a
  /// busy spawn is also forced into idle.
  /// </summary>
  public void OnGuardPositionChanged() {
    needstoReturnToGuardPos = true;
    targetCharacter = null;
    if (isBusy) {
      PlayAnimation(BaseAssetController.AnimationId.idle, null, null, maxMovementSpeedValue, true);
    }
  }

  /// <summary>
  /// Prefers the enemy with the fewest attackers, then the nearest by squared distance, skipping
  /// the current target. A candidate with fewer attackers resets the distance cap to
  /// maxMovementSpeedValue. Example with cap 10: A has 2 attackers at 4, then B has 1 attacker at
  /// 9; B resets the cap, 9 is within 10, so B wins.
  /// </summary>
  private CharacterEntity FindTarget() {

    int targetCount = int.MaxValue;
    float targetDistance = maxMovementSpeedValue;
    CharacterEntity result = null;

    foreach (Entity entity in rangeDetector.entitiesInRange) {

      CharacterEntity character = entity as CharacterEntity;

      if (character == null || character.deadFlag) {
        continue;
      }

      if (character.isUntargetable) {
        continue;
      }

      if (character is DroneEntity) {
        continue;
      }

      if (character == targetCharacter) {
        continue;
      }

      if (!IsAdversary(character)) {
        continue;
      }

      if (!character.IsOnMap(35f)) {
        continue;
      }

      if (!canAttackFliers && character.isFlier) {
        continue;
      }

      if (character.attackerCharacters.Count > targetCount) {
        continue;
      }

      if (character.attackerCharacters.Count < targetCount) {
        //Ignoring max movement speed as extension can always have target
        targetDistance = maxMovementSpeedValue;
      }

      targetCount = character.attackerCharacters.Count;

      float currentEntityDistance = (character.position2D - position2D).sqrMagnitude;
      if (currentEntityDistance > targetDistance) {
        continue;
      }
      targetDistance = currentEntityDistance;

      result = character;

    }

    return result;

  }

  /// <summary>
  /// Drops a target that died, became untargetable, left the map or left visibility range. When
  /// others are attacking it too, the spawn switches only if the alternative would have fewer
  /// attackers even after this spawn joins: 3 current against 1 alternative switches (1+1 &lt; 3),
  /// 3 against 2 does not.
  /// </summary>
  private void UpdateCurrentTarget() {

    if (targetCharacter == null) {
      return;
    }

    if (targetCharacter.deadFlag) {
      targetCharacter = null;
      return;
    }

    if (targetCharacter.isUntargetable) {
      targetCharacter = null;
      return;
    }

    if (!targetCharacter.IsOnMap(35f)) {
      targetCharacter = null;
      return;
    }

    if (!IsInVisibilityRange(targetCharacter)) {
      targetCharacter = null;
      return;
    }

    //If I am not the only attacker, check if there is a free character.
    if (targetCharacter.attackerCharacters.Count > 1) {
      CharacterEntity nextTarget = FindTarget();
      if (nextTarget != null && nextTarget.attackerCharacters.Count + 1 < targetCharacter.attackerCharacters.Count) {
        targetCharacter = nextTarget;
      }
    }

  }

  /// <summary>
  /// Sets the guard position + guard collliders, use this for first run(when the entity is instantiated)
  /// so the collider's also get instantiated
  /// </summary>
  public void SetGuardPosition(Vector2 guardPos, Vector2 centerPos) {
    isTowerSpawn = true;
    _guardPosition = guardPos;
    guardCenterPosition = centerPos;
    // Moves the range detector at once, so the first range checks are already centred on the guard
    // center.
    UpdateRangeDetectorPosition();
  }

  /// <summary>
  /// Updates the guard position after the first setting, use this for updating the spawn
  /// position when it's merely moving
  /// </summary>
  public void SetGuardPosition(Vector2 guardPos) {
    _guardPosition = guardPos;
  }

  /// <summary>
  /// Only tower spawns keep their detector on the guard center, so their range is measured from
  /// there and not from where the spawn walks.
  /// </summary>
  public void UpdateRangeDetectorPosition() {
    if (!isTowerSpawn) {
      return;
    }
    if (rangeDetector.transform.position != VectorUtils.GetEntityPosition3D(guardCenterPosition)) {
      rangeDetector.transform.position = VectorUtils.GetEntityPosition3D(guardCenterPosition);
    }
  }

  public void Upgrade(SpawnEntityDM upgradeDM) {
    StartCoroutine(UpgradeCoroutine(upgradeDM));
  }

  /// <summary>
  /// Waits for any other busy work, then stops if the spawn died. The halo effect's callback ends
  /// the wait; facing and animation are saved before the asset is replaced. If the asset fails to
  /// load, the new data and stats stay in place with the old asset.
  /// </summary>
  public IEnumerator UpgradeCoroutine(SpawnEntityDM upgradeDM) {

    while (isBusy) {
      yield return null;
    }

    if (deadFlag) {
      yield break;
    }

    isBusy = true;

    bool waiting = true;

    DisposableSingleton<EntityFactory>.instance.CreateHaloEffect(position2D, EntityFactory.EFFECT_TYPE.SPAWN_UPGRADE, delegate { waiting = false; });

    while (waiting) {
      yield return null;
    }

    Vector2 lastFacedDirection = assetController.lastFacedDirection;
    BaseAssetController.AnimationId currentAnimationId = assetController.currentAnimationId;

    spawnDM = upgradeDM;
    _allSkills = null;

    SetVars();

    #region UPDATE ASSET AND COLLIDER
    AsyncResult<GameObject> result = ConfigureRenderAsset();

    yield return StartCoroutine(result.WaitForCompletition());

    if (result.error) {
      isBusy = false;
      yield break;
    }

    assetController = result.value.GetComponentInChildren<BaseAssetController>();

    //Update range collider
    Transform rangeDetectorTransform = transform.FindChild("Transformer/Colliders/RangeDetector");
    // A local lookup by child path; the detector found there is resized to the new detection
    // range.
    RangeDetector rangeDetector = rangeDetectorTransform.GetComponent<RangeDetector>();
    rangeDetector.Configure(detectionRange);

    //Update main collider
    ConfigureMainCollider();
    #endregion
    #region UPDATE STATES

    FaceTowards(position2D + lastFacedDirection);
    PlayAnimation(currentAnimationId);

    // Heals by the gap to the new maximum: max HP raised to 150 with 90 current gives a heal of
    // 60.
    float deltaHP = maxHp - currentHp;
    if (deltaHP > 0f) {
      ApplyHeal(deltaHP, false);
    }
    #endregion

    isBusy = false;
  }


  /// <summary>
  /// Holds isBusy while walking to the given point and steps again every frame until the position
  /// matches it exactly.
  /// </summary>
  public IEnumerator GoToGuardPositionFirstRun(Vector2 nearestExitPoint) {

    isBusy = true;

    UpdateWalkStraightToPosition(nearestExitPoint);

    while (position2D != nearestExitPoint) {
      yield return null;
      UpdateWalkStraightToPosition(nearestExitPoint);
    }

    isBusy = false;
  }

  /// <summary>
  /// Re-applies detectionRange after its modifiers change.
  /// </summary>
  public override void UpdateDetectionRange() {
    rangeDetector.Configure(detectionRange);
  }

}
