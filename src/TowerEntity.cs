/*
 * Player tower that sits on a BuildableSpot and takes its stats, asset, sounds and skill from its
 * current TowerDM. ConfigureCoroutine is the entry point: it sets the DM and lists the upgrades
 * whose required tower id matches. It then runs SetDMCoroutine for stats, build reports, init and
 * skill, and swaps the decoration, keeping isBusy set throughout. OccupySpot binds the spot once
 * and orients the tower. Upgrade and sell flows then use the spot's isBusy flag to wait for their
 * halo effects. Pre-built towers get their sell and upgrade rules from spot or arena setup. Their
 * alternative price and pre-built status last until an upgrade completes.
 */
using BridaFen.Common.Singleton;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerEntity : InteracterEntity, IBuilding
{
    public delegate void UpgradeHandler(int level);

    /// <summary>
    /// Raised after each upgrade with the new upgrade level.
    /// </summary>
    public event UpgradeHandler onUpgrade;

    /// <summary>
    /// TowerDMs from availableTowersToBuild whose required_TowerId equals the current DM id.
    /// GetUpgrades rebuilds the list in place.
    /// </summary>
    private List<TowerDM> _upgrades = new List<TowerDM>();

    public TowerInstance towerInstance;

    private TowerDM _towerDM;

    /// <summary>
    /// Number of upgrades reported so far through onUpgrade; the first report is 1.
    /// </summary>
    private int upgradeLvl;

    /// <summary>
    /// Set once payment succeeds and cleared after the new asset is configured. Upgrade refuses to
    /// start while it is set.
    /// </summary>
    public bool isUpgrading;

    [HideInInspector]
    public ArenaEventTimedTowerEntityComponent arenaTimedTowerComponent;

    private BuildableSpot _occupiedSpot;

    private float _accuracy;

    private float _armorPenetration;

    private float _shieldPenetration;

    /// <summary>
    /// -1 means no override, so sellPrice falls back to towerDM.sellPrice.
    /// </summary>
    private int _alternativeSellPrice = -1;

    private bool _canSell = true;

    private bool _canUpgrade = true;

    private float _detectionRange;

    private float _attackSpeed;

    private int _attackDamage;

    /// <summary>
    /// Cleared by the first completed upgrade, while _originatedFromPreBuilt stays set. That keeps
    /// later upgrades recorded in upgradedTowerSpots.
    /// </summary>
    private bool _wasPreBuilt;

    private bool _originatedFromPreBuilt;

    private List<SkillDM> _allSkillsDM;

    public bool isActive
    {
        get
        {
            // Only arena-timed towers can be inactive; all others always report active.
            if (arenaTimedTowerComponent != null)
            {
                return arenaTimedTowerComponent.isActive;
            }
            return true;
        }
    }

    public TowerDM towerDM => _towerDM;

    public List<TowerDM> upgrades => _upgrades;

    public BuildableSpot occupiedSpot => _occupiedSpot;

    public override AttackType attackType => _towerDM.attackType;

    protected override AttackType specialAttackType => AttackType.NONE;

    protected override float normalAttackBulletSpeed => _towerDM.bulletSpeed;

    public override float accuracy => _accuracy;

    public override float armorPenetration => _armorPenetration;

    public override float shieldPenetration => _shieldPenetration;

    public override AttackSoundDM onStartNormalAttackSoundDM
    {
        get
        {
            return towerDM.onStartNormalAttackSoundDM;
        }
    }

    public override AttackSoundDM onStartSpecialAttackSoundDM
    {
        get
        {
            return towerDM.onStartSpecialattackSoundDM;
        }
    }

    public override AttackSoundDM onFireNormalAttackSoundDM
    {
        get
        {
            return towerDM.onFireNormalAttackSoundDM;
        }
    }

    public override AttackSoundDM onFireSpecialAttackSoundDM
    {
        get
        {
            return towerDM.onFireSpecialAttackSoundDM;
        }
    }

    public override AttackSoundDM onHitNormalAttackSoundDM
    {
        get
        {
            return towerDM.onHitNormalattackSoundDM;
        }
    }

    protected override float specialAttackBulletSpeed => 0f;

    public override IInteracterDM interacterDM => towerDM;

    protected override string assetName
    {
        get
        {
            AssetBundleInfo assetInfo;
            // The faction comes from the mission in ESCAPE and from the arena in ARENA. Any other
            // mission type yields an empty asset name.
            switch (DisposableSingleton<MiniGameManager>.instance.missionDM.missionType)
            {
                case MissionType.ESCAPE:
                    {
                        MissionDM missionDM = DisposableSingleton<MiniGameManager>.instance.missionDM;
                        assetInfo = towerDM.GetAssetInfo(missionDM.faction);
                        break;
                    }
                case MissionType.ARENA:
                    {
                        ArenaDM arenaDm = DisposableSingleton<MiniGameManager>.instance.model.arenaDm;
                        assetInfo = towerDM.GetAssetInfo(arenaDm.faction);
                        break;
                    }
                default:
                    return string.Empty;
            }
            return assetInfo.assetName;
        }
    }

    protected override int bundleId
    {
        get
        {
            AssetBundleInfo assetInfo;
            // The same faction lookup as assetName. -2 is returned for other mission types.
            switch (DisposableSingleton<MiniGameManager>.instance.missionDM.missionType)
            {
                case MissionType.ESCAPE:
                    assetInfo = towerDM.GetAssetInfo(DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.missionDm.faction);
                    break;
                case MissionType.ARENA:
                    assetInfo = towerDM.GetAssetInfo(DisposableSingleton<MiniGameManager>.instance.model.arenaDm.faction);
                    break;
                default:
                    return -2;
            }
            return assetInfo.bundleId;
        }
    }

    /// <summary>
    /// Additive bonus first, clamped at zero, then the factor. Example: base 200, bonus -50, factor
    /// 1.2 gives 150 * 1.2 = 180.
    /// </summary>
    public override float detectionRange => Mathf.Max(_detectionRange + attackRangePlusQuantity, 0f) * attackRangeFactor;

    public override float attackSpeed => Math.Max(_attackSpeed + attackSpeedPlusQuantity, 0f) * attackSpeedFactor;

    public override bool useAutoAttack => towerDM.useAutoAttack;

    /// <summary>
    /// Towers have no base critical chance; only bonuses and the factor apply.
    /// </summary>
    public override float criticalChance => Math.Max(criticalChancePlusQuantity, 0f) * criticalChanceFactor;

    public override float criticalDamage => 0f;

    public virtual bool showRangeOnTap => true;

    /// <summary>
    /// Rounded up. Example: 10 + 3 = 13, times factor 1.1 gives 14.3, which becomes 15.
    /// </summary>
    public override int attackDamage => Mathf.CeilToInt(Math.Max(_attackDamage + attackDamagePlusQuantity, 0f) * attackDamageFactor);

    public int sellPrice => (_alternativeSellPrice >= 0) ? _alternativeSellPrice : towerDM.sellPrice;

    public bool canSell => _canSell;

    public bool canUpgrade => _canUpgrade;

    public bool wasPreBuilt => _wasPreBuilt;

    public override List<SkillDM> allSkillsDM
    {
        get
        {
            // Cached after the first successful lookup. This value is cleared when the tower
            // upgrades to another TowerDM.
            if (_allSkillsDM != null)
            {
                return _allSkillsDM;
            }
            // A missing skill id or skill returns null without caching, so the lookup is tried
            // again on the next read.
            if (towerDM == null || string.IsNullOrEmpty(towerDM.skillId))
            {
                return null;
            }
            SkillDM skillDM = ClientDataModel.current.skillsDM.TryGetValue(towerDM.skillId);
            if (skillDM == null)
            {
                return null;
            }
            _allSkillsDM = new List<SkillDM>
            {
                skillDM
            };
            return _allSkillsDM;
        }
    }

    public override CharacterEntity targetCharacter
    {
        get
        {
            return _targetCharacter;
        }
        set
        {
            _targetCharacter = value;
        }
    }

    /// <summary>
    /// Requires _towerInstance.towerDM to be set. Upgrades are gathered before SetDMCoroutine, and
    /// decoration is applied only after init has finished.
    /// </summary>
    public IEnumerator ConfigureCoroutine(TowerInstance _towerInstance)
    {
        isBusy = true;
        towerInstance = _towerInstance;
        team = TEAM.PLAYER;
        _towerDM = _towerInstance.towerDM;
        GetUpgrades();
        yield return StartCoroutine(SetDMCoroutine());
        ChangeDecoration();
        isBusy = false;
    }

    /// <summary>
    /// Acts only when an arena-timed component is attached: such towers can neither be sold nor
    /// upgraded and count as pre-built.
    /// </summary>
    public void ConfigureFromArena()
    {
        if (arenaTimedTowerComponent != null)
        {
            _canSell = false;
            _canUpgrade = false;
            _wasPreBuilt = true;
            _originatedFromPreBuilt = true;
        }
    }

    public void ConfigureFromTowerSpot(PreBuiltEntityDM preBuiltEntityDM)
    {
        if (preBuiltEntityDM != null)
        {
            _alternativeSellPrice = preBuiltEntityDM.sellPrice;
            _canSell = preBuiltEntityDM.sellable;
            // A sellable spot with its own price turns upgrades off. Example: price 50 and
            // sellable gives no upgrade, while price -1 uses the spot's upgradable flag.
            if (canSell && _alternativeSellPrice >= 0)
            {
                _canUpgrade = false;
            }
            else
            {
                _canUpgrade = preBuiltEntityDM.upgradable;
            }
            _wasPreBuilt = true;
            _originatedFromPreBuilt = true;
        }
    }

    public override IEnumerator FaceTowardsCoroutine(InteractTarget target, float deltaTime)
    {
        // Aims at where the target is expected to be after deltaTime rather than at its current
        // position.
        yield return StartCoroutine(assetController.FaceTowardsCoroutine(target.GetEstimatedPosition2D(deltaTime), position2D));
    }

    /// <summary>
    /// Recomputes every base stat from the current DM for the mission's force side. SetDMCoroutine
    /// calls it, so each DM change refreshes all stats.
    /// </summary>
    public virtual void SetVars()
    {
        _attackDamage = towerDM.CalculateBaseDamage(DisposableSingleton<MissionController>.instance.missionDM.forceSide, TowerDM.StatModifier.All);
        _attackSpeed = towerDM.CalculateBaseAttackSpeed(DisposableSingleton<MissionController>.instance.missionDM.forceSide, TowerDM.StatModifier.All);
        _detectionRange = towerDM.CalculateBaseDetectionRange(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
        _accuracy = towerDM.CalculateBaseAccuracy(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
        _armorPenetration = towerDM.CalculateBaseArmorPenetration(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
        _shieldPenetration = towerDM.CalculateBaseShieldPenetration(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
    }

    protected virtual IEnumerator SetDMCoroutine()
    {
        SetVars();
        // Removes the previous DM's skill before init, so an upgrade replaces the skill instead of
        // adding a second one.
        if (activeSkill != null)
        {
            DisposableSingleton<SkillFactory>.instance.RemoveSkill(this, activeSkill.datamodel);
        }
        // Runs on every DM change, upgrades included, so each upgrade of a built tower is reported
        // as a build of the new id. Because _wasPreBuilt is cleared only after an upgrade
        // completes, a pre-built tower's first upgrade is not reported here.
        if (!wasPreBuilt)
        {
            DisposableSingleton<MiniGameManager>.instance.reportGatherer.AddTowerBuild(towerDM.id);
            DisposableSingleton<MiniGameManager>.instance.towerPlacements.Add(new TowerPlacement
            {
                towerId = towerDM.id,
                placementTs = TimeUtility.ServerTs
            });
        }
        yield return StartCoroutine(InitCoroutine());
        if (!string.IsNullOrEmpty(_towerDM.skillId))
        {
            // The new skill is created only after InitCoroutine has finished.
            DisposableSingleton<SkillFactory>.instance.CreateSkill(this, ClientDataModel.current.skillsDM[_towerDM.skillId]);
        }
    }

    protected override void ConfigureRangeDetector()
    {
        base.ConfigureRangeDetector();
        // Moves the range detector down by the entity radius.
        rangeDetector.transform.localPosition = new Vector3(0f, 0f - entityRadius, 0f);
    }

    private void GetUpgrades()
    {
        // Cleared and refilled in place, so holders of the upgrades list see the new options.
        upgrades.Clear();
        foreach (TowerDM availableTowerToBuild in DisposableSingleton<MiniGameManager>.instance.availableTowersToBuild.Values)
        {
            if (availableTowerToBuild.required_TowerId == _towerDM.id)
            {
                upgrades.Add(availableTowerToBuild);
            }
        }
    }

    public void Upgrade(TowerDM upgradeDM, int upgradeCost)
    {
        // Reduces to "tutorial not done and current step is MissionB_ConfirmUpgradeTower1": the
        // IsDone branch of the OR is ruled out by the second test.
        if ((TutorialState.IsDone || TutorialState.currentStep == TutorialState.Step.MissionB_ConfirmUpgradeTower1) && !TutorialState.IsDone)
        {
            TutorialState.Advance();
        }
        // Runs before the isUpgrading check, so selection and range display are cleared even when
        // the upgrade is refused.
        OnUnTap();
        if (isUpgrading)
        {
            Log.Error("Cannot upgrade while upgrading");
        }
        else
        {
            StartCoroutine(UpgradeCoroutine(upgradeDM, upgradeCost));
        }
    }

    public override float GetAttackDamage()
    {
        return attackDamage;
    }

    protected virtual IEnumerator UpgradeCoroutine(TowerDM upgradeDM, int upgradeCost)
    {
        // If payment fails, the coroutine ends with nothing changed.
        if (!DisposableSingleton<Wallet>.instance.Withdraw(upgradeCost))
        {
            yield break;
        }
        PlayTowerUpgradeSound(towerDM);
        isUpgrading = true;
        // From here on, DM-backed properties such as attackType and the sounds read the new DM.
        // Stat fields keep the old values until SetDMCoroutine runs after the halo, and clearing
        // the skill cache makes allSkillsDM look up the new skill.
        _towerDM = upgradeDM;
        _allSkillsDM = null;
        GetUpgrades();
        Log.Debug("isUpgrading true: " + BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance.time + "   " + _towerDM.id);
        // The spot stays busy until the halo callback clears it; the loop below waits for that one
        // frame at a time.
        occupiedSpot.isBusy = true;
        DisposableSingleton<EntityFactory>.instance.CreateHaloEffect(position2D, EntityFactory.EFFECT_TYPE.UPGRADING, delegate
        {
            occupiedSpot.isBusy = false;
        });
        while (occupiedSpot.isBusy)
        {
            yield return null;
        }
        // Saved so the rebuilt asset can be turned back to the previous facing.
        Vector2 oldDirection = assetController.lastFacedDirection;
        yield return StartCoroutine(SetDMCoroutine());
        Log.Debug("New tower type: {0}, attackType: {1}, dm:{2}", _towerDM.towerType, _towerDM.attackType, _towerDM);
        if (this.onUpgrade != null)
        {
            // Pre-increment: the first upgrade reports 1. upgradeLvl only changes inside this
            // check.
            this.onUpgrade(++upgradeLvl);
        }
        AsyncResult<GameObject> cr = ConfigureRenderAsset();
        yield return StartCoroutine(cr.WaitForCompletition());
        if (!cr.error)
        {
            Transform rangeDetectorTransform = base.transform.FindChild("Transformer/Colliders/RangeDetector");
            RangeDetector component = rangeDetectorTransform.GetComponent<RangeDetector>();
            // The detector is reconfigured because the new stats may change detectionRange.
            component.Configure(detectionRange, showRange: false, showRangeOnTap: false);
            ConfigureMainCollider();
            assetController.FaceTowards(position2D + oldDirection, position2D);
            ChangeDecoration();
            isUpgrading = false;
            UpdateNextAttackTime();
            isBusy = false;
            // Appends the new tower id to the list kept under the spot's GameObject name. Example:
            // a spot holding ["a"] becomes ["a", "b"]. An unseen spot starts with just the new id.
            if (_originatedFromPreBuilt)
            {
                if (DisposableSingleton<MiniGameManager>.instance.upgradedTowerSpots.ContainsKey(occupiedSpot.gameObject.name))
                {
                    UpgradedTowerSpots upgradedTowerSpots = DisposableSingleton<MiniGameManager>.instance.upgradedTowerSpots[occupiedSpot.gameObject.name];
                    List<string> list = new List<string>(upgradedTowerSpots.towers);
                    list.Add(_towerDM.id);
                    upgradedTowerSpots.towers = list.ToArray();
                    DisposableSingleton<MiniGameManager>.instance.upgradedTowerSpots[occupiedSpot.gameObject.name] = upgradedTowerSpots;
                }
                else
                {
                    UpgradedTowerSpots upgradedTowerSpots2 = new UpgradedTowerSpots();
                    List<string> list2 = new List<string>();
                    list2.Add(_towerDM.id);
                    upgradedTowerSpots2.towers = list2.ToArray();
                    DisposableSingleton<MiniGameManager>.instance.upgradedTowerSpots.Add(occupiedSpot.gameObject.name, upgradedTowerSpots2);
                }
            }
            Log.Debug("isUpgrading false: " + BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance.time);
            // From now on sellPrice uses the DM price, and later DM changes report builds.
            _wasPreBuilt = false;
            _alternativeSellPrice = -1;
        }
    }

    public override void OnTap()
    {
        Log.Debug("TowerEntity.OnTap() dm:{0}", towerDM.id);
        // While the tutorial runs, only towerPoint1 at step MissionA_TapTowerSlot1 opens normally.
        // towerPoint0 at MissionB_TapTowerSlot1 advances the tutorial and then opens. Every other
        // tap is blocked.
        if (!TutorialState.IsDone && !(TutorialState.currentStep == TutorialState.Step.MissionA_TapTowerSlot1 && occupiedSpot.gameObject.name == "towerPoint1"))
        {
            if (TutorialState.currentStep == TutorialState.Step.MissionB_TapTowerSlot1 && occupiedSpot.gameObject.name == "towerPoint0")
            {
                TutorialState.Advance();
            }
            else
            {
                Log.Debug("TowerOnTap: blocked for tutorial");
                return;
            }
        }
        // Selects this tower, centres the camera on it, shows the spot menu and, unless
        // showRangeOnTap is overridden to false, draws the range in red.
        DisposableSingleton<InputManager>.instance.SelectBuilding(this);
        DisposableSingleton<Director>.instance.LookAtPosition(base.transform.position, true, true, -1f);
        DisposableSingleton<BuildableSpotDisplayFactory>.instance.CreateBuildableSpotDisplay(occupiedSpot);
        if (showRangeOnTap)
        {
            rangeDetector.ShowRangeIndicator(detectionRange, Color.red);
        }
    }

    public override void OnUnTap()
    {
        Log.Debug("TowerEntity.OnUnTap()");
        // The selection is cleared only when it is this tower, so untapping one tower does not
        // deselect another.
        if (DisposableSingleton<InputManager>.instance.selectedBuilding as TowerEntity == this)
        {
            DisposableSingleton<InputManager>.instance.selectedBuilding = null;
        }
        DisposableSingleton<BuildableSpotDisplayFactory>.instance.RemoveActualBuildableSpotDisplay();
        rangeDetector.DestroyRangeIndicator();
        occupiedSpot.HideRangeIndicator();
    }

    protected virtual void OnTowerPlaced()
    {
        // OccupySpot calls this after binding the spot. The tower is turned toward the spot's
        // local up direction.
        if (entityPrefabBehaviour == null)
        {
            Log.Error("TowerEntity.OnTowerPlaced entityPrefabBehaviour is null");
            return;
        }
        Vector2 spotDirection = VectorUtils.GetPosition2D(occupiedSpot.transform.TransformDirection(Vector3.up));
        FaceTowards(position2D + spotDirection);
        if (arenaTimedTowerComponent != null)
        {
            assetController.ConfigureArenaMode(entityPrefabBehaviour.particlesContainer);
            // Arena towers start inactive, and their state then follows the component's events.
            HandleonTowerStateChange(isActive: false);
            arenaTimedTowerComponent.onTowerStateChange += HandleonTowerStateChange;
        }
    }

    protected virtual void HandleonTowerStateChange(bool isActive)
    {
        assetController.SetArenaModeActive(isActive);
    }

    public void OccupySpot(BuildableSpot spot)
    {
        // A tower binds to a spot once; a second call is logged and ignored.
        if (_occupiedSpot != null)
        {
            Log.Error("TowerEntity.OccupySpot...tower is already occuping a spot.");
            return;
        }
        _occupiedSpot = spot;
        spot.Occupy(this);
        OnTowerPlaced();
    }

    public override bool IsAvailableToInteract()
    {
        return true;
    }

    public override bool IsInInteractRange(CharacterEntity targetCharacter)
    {
        if (attackType == AttackType.MELEE)
        {
            return base.IsInInteractRange(targetCharacter);
        }
        // Estimates bullet flight time with a 10% margin, then tests the target's predicted
        // position against the range. Example: distance 300 at bullet speed 400 gives 1.1 * 0.75 =
        // 0.825 s. Squared lengths avoid a square root. Melee towers use the base check.
        float f = 1.1f * (targetCharacter.transform.position - base.transform.position).magnitude / towerDM.bulletSpeed;
        float y = (targetCharacter.GetEstimatedPosition3D(f) - base.transform.position).sqrMagnitude;
        return y <= detectionRange * detectionRange;
    }

    /// <summary>
    /// Pays out sellPrice, records the sale, then marks the spot busy and destroys this component.
    /// The halo callback frees the spot and destroys the GameObject.
    /// </summary>
    public virtual void OnSell()
    {
        PlayTowerSellSound(towerDM);
        Log.Debug("Selling Price : {0}", sellPrice);
        DisposableSingleton<Wallet>.instance.Deposit(sellPrice);
        DisposableSingleton<MiniGameManager>.instance.coinsAddedTowerSell += sellPrice;
        DisposableSingleton<MiniGameManager>.instance.reportGatherer.OnSellTower(this);
        // Pre-built towers are logged by spot name instead of by tower id and time.
        if (!wasPreBuilt)
        {
            DisposableSingleton<MiniGameManager>.instance.towerSales.Add(new TowerPlacement
            {
                towerId = towerDM.id,
                placementTs = TimeUtility.ServerTs
            });
        }
        else
        {
            DisposableSingleton<MiniGameManager>.instance.soldTowerSpotIds.Add(occupiedSpot.gameObject.name);
        }
        OnUnTap();
        occupiedSpot.isBusy = true;
        // The GameObject and spot are copied to locals so the callback does not go through this
        // component, which Destroy removes at the end of the frame.
        GameObject go = base.gameObject;
        BuildableSpot spot = occupiedSpot;
        UnityEngine.Object.Destroy(this);
        DisposableSingleton<EntityFactory>.instance.CreateHaloEffect(position2D, EntityFactory.EFFECT_TYPE.SELLING, delegate
        {
            spot.isBusy = false;
            spot.Unoccupy();
            UnityEngine.Object.Destroy(go);
        });
    }

    /// <summary>
    /// Plays the tower's own general sound when its id is set and found in the sound table;
    /// otherwise plays InputManager's default upgrade sound.
    /// </summary>
    private void PlayTowerUpgradeSound(TowerDM towerDm)
    {
        bool flag = false;
        if (string.IsNullOrEmpty(towerDm.upgradeSfxGeneralSoundId))
        {
            flag = true;
        }
        else
        {
            GeneralSoundDM generalSoundDM = ClientDataModel.current.generalSoundsDM.TryGetValue(towerDm.upgradeSfxGeneralSoundId);
            if (generalSoundDM != null)
            {
                BridaFen.Common.Singleton.Singleton<AudioFactory>.instance.LoadAndPLayAudio(new SoundAssetDM
                {
                    soundAssetName = generalSoundDM.assetName,
                    soundAssetBundleId = generalSoundDM.bundleId
                });
            }
            else
            {
                flag = true;
            }
        }
        if (flag)
        {
            BridaFen.Common.Singleton.Singleton<AudioManager>.instance.PlaySfx(DisposableSingleton<InputManager>.instance.defaultTowerUpgradeSound);
        }
    }

    /// <summary>
    /// Same fallback rule as the upgrade sound, using the sell sound ids.
    /// </summary>
    private void PlayTowerSellSound(TowerDM towerDm)
    {
        bool flag = false;
        if (string.IsNullOrEmpty(towerDm.sellSfxGeneralSoundId))
        {
            flag = true;
        }
        else
        {
            GeneralSoundDM generalSoundDM = ClientDataModel.current.generalSoundsDM.TryGetValue(towerDm.sellSfxGeneralSoundId);
            if (generalSoundDM != null)
            {
                BridaFen.Common.Singleton.Singleton<AudioFactory>.instance.LoadAndPLayAudio(new SoundAssetDM
                {
                    soundAssetName = generalSoundDM.assetName,
                    soundAssetBundleId = generalSoundDM.bundleId
                });
            }
            else
            {
                flag = true;
            }
        }
        if (flag)
        {
            BridaFen.Common.Singleton.Singleton<AudioManager>.instance.PlaySfx(DisposableSingleton<InputManager>.instance.defaultTowerSellSound);
        }
    }

    protected virtual void ChangeDecoration()
    {
        // Applies only outside arena events, and only to a Turret3DAssetController whose
        // decoration proxy exists but has no prefab yet. This way the decoration is loaded just
        // once.
        if (!DisposableSingleton<MiniGameManager>.instance.IsPlayingEventOfType(SWTDEventType.ARENA) && assetController is Turret3DAssetController && !(((Turret3DAssetController)assetController).decorationProxy == null) && !(((Turret3DAssetController)assetController).decorationProxy.Prefab != null))
        {
            AssetBundleInfo towerDecorationAssetBundleinfo = DisposableSingleton<MiniGameManager>.instance.GetTowerDecorationAssetBundleinfo();
            StartCoroutine(((Turret3DAssetController)assetController).decorationProxy.ChangeAssetCoroutine(towerDecorationAssetBundleinfo.assetName, towerDecorationAssetBundleinfo.bundleId));
        }
    }

    /// <summary>
    /// Sound and halo of an upgrade, holding the spot busy until the halo ends, without changing
    /// the DM or stats.
    /// </summary>
    private void PlayTowerLevelUpgradeEffect()
    {
        PlayTowerUpgradeSound(towerDM);
        occupiedSpot.isBusy = true;
        DisposableSingleton<EntityFactory>.instance.CreateHaloEffect(position2D, EntityFactory.EFFECT_TYPE.UPGRADING, delegate
        {
            occupiedSpot.isBusy = false;
        });
    }

    /// <summary>
    /// Pushes the current computed detectionRange to the detector, for example after range bonuses
    /// or factors change.
    /// </summary>
    public override void UpdateDetectionRange()
    {
        rangeDetector.Configure(detectionRange, showRange: false, showRangeOnTap: false);
    }
}
