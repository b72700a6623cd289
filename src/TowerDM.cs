/*
 * Describes one tower type as a Thrift-serializable data record and derives its in-game stats from
 * it. Read and Write map each member to a numbered Thrift field. Optional members go through
 * properties whose setters raise a matching flag in __isset, and Write emits those members only
 * when flagged. The Calculate methods start from the tower's own value, or from its spawn entity's
 * value for GUARDIAN towers, then add perk and relic increases from the current user profile.
 * Ranking methods compare boosted damage times speed against the class's TowerRankingConfigDM, and
 * localized text is looked up by keys built from id or towerClass.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;
using ExtensionsUtils;
using BridaFen.Common.Singleton;

[System.Serializable]
public class TowerDM : TAbstractBase, TBase, IInteracterDM, ILocalizedName
{
	/// <summary>
	/// Caches for the lazily resolved sound records. Each is filled from
	/// ClientDataModel.current.attackSoundsDM by its matching property the first time the lookup
	/// gives a non-null result, and is then reused. A later change to the sound id does not refresh
	/// the cache.
	/// </summary>
	private AttackSoundDM _onStartNormAlattackSoundDM;
	private AttackSoundDM _onStartSpecialattackSoundDM;
	private AttackSoundDM _onFireNormAlattackSoundDM;
	private AttackSoundDM _onHitNormalattackSoundDM;
	private AttackSoundDM _onFireSpecialAttackSoundDM;
	/// <summary>
	/// Backing fields for the optional Thrift members. Assign them only through the properties
	/// below: assigning these fields directly skips the __isset flag, and Write would then omit the
	/// value.
	/// </summary>
	private string _spawnEntityId;
	private int _spawnAmount;
	private float _spawnDelay;
	private string _required_TowerId;
	private string _skillId;
	private bool _useAutoAttack;
	private string _attackSfx;
	private string _spawnSfx;
	private TowerClass _towerClass;
	private string _onStartNormal_attackSoundId;
	private string _onStartSpecial_attackSoundId;
	private string _onFireNormal_attackSoundId;
	private string _onFireSpecial_attackSoundId;
	private string _onHitNormal_attackSoundId;
	private float _delayBetweenShots;
	private string _buildSfxGeneralSoundId;
	private string _upgradeSfxGeneralSoundId;
	private string _sellSfxGeneralSoundId;


	
	/// <summary>
	/// Required members. Write emits each of these unconditionally and they have no __isset flag.
	/// </summary>
	public string id;
	public TowerType towerType;
	public int damage;
	public float detectionRange;
	public float attackSpeed;
	public int buildCost;
	public int sellPrice;
	public float entityRadius;  
	public AttackType attackType;
	public int targetsAmount;
	public float bulletSpeed;
	public float shieldPenetration;
	public float armorPenetration;  
	public string icon;  // Tower icon sprite name.

	/// <summary>
	/// Bundle id and asset name pairs, one pair per faction. GetAssetInfo picks one pair by
	/// Faction.
	/// </summary>
	public int republicBundleId;
	public string republicAssetName;

	public int separatistsBundleId;
	public string separatistsAssetName;

	public int rebelsBundleId;
	public string rebelsAssetName;

	public int empireBundleId;
	public string empireAssetName;
	public float accuracy;
	
	/// <summary>
	/// Leaves every member at its default value and every __isset flag false.
	/// </summary>
	public TowerDM()
	{
	}
	
	/// <summary>
	/// Sets only the required public members. Optional members such as towerClass and spawnEntityId
	/// stay unset, so their __isset flags remain false and Write skips them until they are assigned
	/// through their properties.
	/// </summary>
	public TowerDM(string id, TowerType towerType, int damage, float detectionRange, float attackSpeed, int buildCost, int sellPrice, float entityRadius, AttackType attackType, int targetsAmount, float bulletSpeed, float shieldPenetration, float armorPenetration, string icon, int republicBundleId, string republicAssetName, int separatistsBundleId, string separatistsAssetName, int rebelsBundleId, string rebelsAssetName, int empireBundleId, string empireAssetName, float accuracy) : this()
	{
		this.id = id;
		this.towerType = towerType;
		this.damage = damage;
		this.detectionRange = detectionRange;
		this.attackSpeed = attackSpeed;
		this.buildCost = buildCost;
		this.sellPrice = sellPrice;
		this.entityRadius = entityRadius;
		this.attackType = attackType;
		this.targetsAmount = targetsAmount;
		this.bulletSpeed = bulletSpeed;
		this.shieldPenetration = shieldPenetration;
		this.armorPenetration = armorPenetration;
		this.icon = icon;

		this.republicBundleId = republicBundleId;
		this.republicAssetName = republicAssetName;

		this.separatistsBundleId = separatistsBundleId;
		this.separatistsAssetName = separatistsAssetName;

		this.rebelsBundleId = rebelsBundleId;
		this.rebelsAssetName =rebelsAssetName;

		this.empireBundleId = empireBundleId;
		this.empireAssetName = empireAssetName;


		this.accuracy = accuracy;
	}

	/// <summary>
	/// Gets the combined increase value from a list of champions
	/// </summary>
	/// <returns>The increase percentage.</returns>
	public float GetIncreasePercentage(List<ChampionInstance> champions)
	{
		// Sums each champion's percentage. An empty list returns 0, and a null list throws in the
		// foreach. Example: champions giving 102.5 and 98 sum to 200.5, so the result is absolute
		// ranks added together, not increases over the base rank.
		float totalValue = 0f;
		foreach(ChampionInstance champion in champions)
		{
			totalValue += GetIncreasePercentage(champion);
		}
		return totalValue;
	}

	/// <summary>
	/// Gets the increase % the champion equipped with this tower card will grant over the base rank
	/// </summary>
	/// <returns>The increase percentage.</returns>
	public float GetIncreasePercentage(ChampionInstance champion)
	{
		// The ranking configuration is keyed by towerClass, so all towers of one class share it.
		// When the lookup yields null, the method returns 0 instead of a rank.
		TowerRankingConfigDM towerConfig = ClientDataModel.current.towerRankingsDM.TryGetValue(towerClass);
		if(towerConfig == null)
		{
			return 0f;
		}

		var profile = UserProfileManager.instance.userProfile;
		// Perk increases are computed from the configuration's damage and attack speed, not from
		// this instance's damage and attackSpeed fields. The champion is passed to the profile
		// lookup so its perks take part.
		float currentAttackDamage = towerConfig.damage + profile.GetPerksIncreaseValueForTower(towerConfig.damage, towerClass, PerkStatType.TOWER_ATTACK_DAMAGE, champion);
		float currentAttackSpeed = towerConfig.attackSpeed + profile.GetPerksIncreaseValueForTower(towerConfig.attackSpeed, towerClass, PerkStatType.TOWER_ATTACK_SPEED, champion);

		// Delegates to the three-argument overload, which scales baseRank by boosted DPS over
		// baseDps.
		return GetIncreasePercentage(towerConfig, currentAttackDamage, currentAttackSpeed);
	}

	/// <summary>
	/// Gets the delta value between the base rank and the current rank boosted by a champion
	/// </summary>
	/// <returns>The increase delta.</returns>
	public float GetIncreaseDelta(ChampionInstance champion)
	{
		TowerRankingConfigDM towerConfig = ClientDataModel.current.towerRankingsDM.TryGetValue(towerClass);
		if(towerConfig == null)
		{
			return 0f;
		}

		// GetIncreasePercentage repeats the same configuration lookup by towerClass before
		// computing the current rank.
		float currentValue = GetIncreasePercentage(champion);
		float delta = currentValue - towerConfig.baseRank;
		// Deltas under 0.01 in magnitude snap to 0, so tiny differences report as exactly 0.
		// Example: baseRank 100 with current 100.005 gives 0, while current 102.5 gives 2.5.
		return (Mathf.Abs(delta) < 0.01f) ? 0f : delta;
	}

	/// <summary>
	/// Gets the increase % the champion equipped with this tower card will grant over the base rank by a champion of a each rarity
	/// </summary>
	/// <returns>The increase percentage.</returns>
	public float GetIncreasePercentage(ChampionInstance champion, ChampionRarityDM championRarityDM)
	{
		TowerRankingConfigDM towerConfig = ClientDataModel.current.towerRankingsDM.TryGetValue(towerClass);
		if(towerConfig == null)
		{
			return 0f;
		}
		var profile = UserProfileManager.instance.userProfile;
		// Same calculation as the single-champion overload, except the rarity is also passed to
		// each perk lookup.
		float currentAttackDamage = towerConfig.damage + profile.GetPerksIncreaseValueForTower(towerConfig.damage, towerClass, PerkStatType.TOWER_ATTACK_DAMAGE, champion,championRarityDM);
		float currentAttackSpeed = towerConfig.attackSpeed + profile.GetPerksIncreaseValueForTower(towerConfig.attackSpeed, towerClass, PerkStatType.TOWER_ATTACK_SPEED, champion,championRarityDM);
		
		return GetIncreasePercentage(towerConfig, currentAttackDamage, currentAttackSpeed);
	}
	
	/// <summary>
	/// Gets the delta value between the base rank and the current rank boosted by a champion of a specific rarity
	/// </summary>
	/// <returns>The increase delta.</returns>
	public float GetIncreaseDelta(ChampionInstance champion, ChampionRarityDM championRarityDM)
	{
		TowerRankingConfigDM towerConfig = ClientDataModel.current.towerRankingsDM.TryGetValue(towerClass);
		if(towerConfig == null)
		{
			return 0f;
		}

		float currentValue = GetIncreasePercentage(champion, championRarityDM);
		float delta = currentValue - towerConfig.baseRank;
		// Unlike the single-argument GetIncreaseDelta, this returns the raw difference and does
		// not snap small values to 0.
		return delta;
	}
	
	public float GetIncreasePercentage(TowerRankingConfigDM towerConfig, float currentAttackDamage, float currentAttackSpeed)
	{
		// Scales baseRank by the ratio of boosted DPS (damage times attack speed) to baseDps, then
		// passes the result through TruncateUsingFloor(2). Example: damage 20, speed 1.5, baseRank
		// 100 and baseDps 30 give 20*1.5*100/30 = 100. That equals baseRank, so the delta is 0.
		// The division is float, so a baseDps of 0 produces Infinity or NaN there rather than
		// throwing.
		return (currentAttackDamage * currentAttackSpeed * towerConfig.baseRank / towerConfig.baseDps).TruncateUsingFloor(2);
	}

	public string name
	{
		get
		{
			// Name, description and speed text share one pattern: id plus a suffix. Each tower id
			// therefore needs _name, _description and _speed entries in the localization table.
			return AppLocalization.instance.Get(this.id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(this.id + "_description");
		}
	}

	/// <summary>
	/// Gets the speed text. It is specific for the speed of the tower and not for the 'AttackSpeed' of the statistics
	/// </summary>
	/// <value>The speed text.</value>
	public string speedText
	{
		get
		{
			return AppLocalization.instance.Get(this.id + "_speed");
		}
	}

	public string interacterId
	{
		get
		{
			return id;
		}
	}

	public string baseName
	{
		get
		{
			// Keyed by the towerClass enum name rather than by id, so every tower of one class
			// shows the same base name and base description.
			return AppLocalization.instance.Get(this.towerClass.ToString() + "_base_name");
		}
	}

	public string baseDescription
	{
		get
		{
			return AppLocalization.instance.Get(this.towerClass.ToString() + "_base_description");
		}
	}

	public string towerClassName
	{
		get
		{
			// String concatenation calls ToString on the enum. GUARDIAN, for example, yields the
			// key TowerClass_GUARDIAN.
			return AppLocalization.instance.Get("TowerClass_" + towerClass);
		}
	}

	public void AddKill (string enemyId, bool isSpawn)
	{
		// No kill is recorded when no MiniGameManager instance exists.
		if (DisposableSingleton<MiniGameManager>.instance == null) {
			return;
		}
		// Only towerClass is passed, not id, so the manager cannot tell apart towers of the same
		// class.
		DisposableSingleton<MiniGameManager>.instance.AddTowerKill (towerClass, enemyId, isSpawn);
	}

	public AssetBundleInfo GetAssetInfo(Faction faction)
	{
		// Created before the switch so that an unknown faction still returns an object, after an
		// error is logged. That object keeps whatever AssetBundleInfo's constructor leaves in it.
		AssetBundleInfo info = new AssetBundleInfo();
		switch(faction)
		{
			case Faction.EMPIRE:
				info.assetName = empireAssetName;
				info.bundleId = empireBundleId;
				break;
			case Faction.REBELS:
				info.assetName = rebelsAssetName;
				info.bundleId = rebelsBundleId;
				break;
			case Faction.REPUBLIC:
				info.assetName = republicAssetName;
				info.bundleId = republicBundleId;
				break;
			case Faction.SEPARATISTS:
				info.assetName = separatistsAssetName;
				info.bundleId = separatistsBundleId;
				break;
			default:
				Log.Error("Unknown faction! faction: " + faction.ToString());
			    break;
		}
		
		return info;
	}

	public AttackSoundDM onStartNormalAttackSoundDM
	{
		get
		{
			// The result is cached only when non-null. A null sound id gives null without touching
			// attackSoundsDM, and the check repeats on every call until a sound is found.
			if (_onStartNormAlattackSoundDM == null)
			{
				_onStartNormAlattackSoundDM = onStartNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onStartNormal_attackSoundId];
			}
			return _onStartNormAlattackSoundDM;
		}
	}

	/// <summary>
	/// This getter and the three after it follow the same cache-on-first-non-null rule, each with
	/// its own id and cache field.
	/// </summary>
	public AttackSoundDM onStartSpecialattackSoundDM
	{
		get
		{
			if (_onStartSpecialattackSoundDM == null)
			{
				_onStartSpecialattackSoundDM = onStartSpecial_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onStartSpecial_attackSoundId];
			}
			return _onStartSpecialattackSoundDM;
		}
	}

	public AttackSoundDM onFireNormalAttackSoundDM
	{
		get
		{
			if (_onFireNormAlattackSoundDM == null)
			{
				_onFireNormAlattackSoundDM = onFireNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onFireNormal_attackSoundId];
			}
			return _onFireNormAlattackSoundDM;
		}
	}

	public AttackSoundDM onHitNormalattackSoundDM
	{
		get
		{
			if (_onHitNormalattackSoundDM == null)
			{
				_onHitNormalattackSoundDM = onHitNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onHitNormal_attackSoundId];
			}
			return _onHitNormalattackSoundDM;
		}
	}
	
	public AttackSoundDM onFireSpecialAttackSoundDM
	{
		get
		{
			if (_onFireSpecialAttackSoundDM == null)
			{
				_onFireSpecialAttackSoundDM = onFireSpecial_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onFireSpecial_attackSoundId];
			}
			return _onFireSpecialAttackSoundDM;
		}
	}

	public override string ToString()
	{
		return string.Format ("[TowerDM: id:{0}]", id);
	}

	[System.FlagsAttribute]
	public enum StatModifier : int
	{
		Base = 1 << 0,
		Perks = 1 << 1,
		Relics = 1 << 2,
		TowerDetailsConfig = Base | Perks,
		All = -1
	}

	public int CalculateBaseDamage (ForceSide forceSide, StatModifier modifiers = StatModifier.All)
	{
		// Without the Base flag the base stays 0. Perks and relics are still asked for their
		// increase, computed on that 0 base.
		float baseDamage = 0f;
		if(modifiers.Has(StatModifier.Base))
		{
			// GUARDIAN towers take their base from the spawn entity, which relies on spawnEntityId
			// naming an entry in spawnsDM.
			if(towerClass == TowerClass.GUARDIAN)
			{
				SpawnEntityDM spawn = ClientDataModel.current.spawnsDM[this.spawnEntityId];
				baseDamage = spawn.minDamage;
			}
			else
			{
				baseDamage = this.damage;
			}
		}
		
		// The profile is fetched from UserProfileManager on each call, so results follow whichever
		// profile is current at call time.
		var profile = UserProfileManager.instance.userProfile;
		float perkDamage = modifiers.Has(StatModifier.Perks) ? profile.GetPerksIncreaseValueForTower(baseDamage, towerClass, PerkStatType.TOWER_ATTACK_DAMAGE, forceSide) : 0f;
		float relicDamage = modifiers.Has(StatModifier.Relics) ? profile.GetRelicsIncreaseValueForTower(baseDamage, towerClass, RelicModifierType.DAMAGE, forceSide) : 0f;

		// Rounds up after summing. Example: base 10, perk 2.5 and relics 1 give CeilToInt(13.5) =
		// 14.
		return Mathf.CeilToInt(baseDamage + perkDamage + relicDamage);
	}
	
	/// <summary>
	/// Same structure as CalculateBaseDamage, but it uses ASPEED relics and returns the unrounded
	/// float.
	/// </summary>
	public float CalculateBaseAttackSpeed (ForceSide forceSide, StatModifier modifiers = StatModifier.All)
	{
		float baseAttackSpeed = 0f;
		if(modifiers.Has(StatModifier.Base))
		{
			if(towerClass == TowerClass.GUARDIAN)
			{
				SpawnEntityDM spawn = ClientDataModel.current.spawnsDM[this.spawnEntityId];
				baseAttackSpeed = spawn.attackSpeed;
			}
			else
			{
				baseAttackSpeed = this.attackSpeed;
			}
		}
		
		var profile = UserProfileManager.instance.userProfile;
		float perkAttackSpeed = modifiers.Has(StatModifier.Perks) ? profile.GetPerksIncreaseValueForTower(baseAttackSpeed, towerClass, PerkStatType.TOWER_ATTACK_SPEED, forceSide) : 0f;
		float relicAttackSpeed = modifiers.Has(StatModifier.Relics) ? profile.GetRelicsIncreaseValueForTower(baseAttackSpeed, towerClass, RelicModifierType.ASPEED, forceSide) : 0f;
		
		return baseAttackSpeed + perkAttackSpeed + relicAttackSpeed;
	}

	public float CalculateBaseDetectionRange (ForceSide forceSide)
	{
		var profile = UserProfileManager.instance.userProfile;
		// Uses this.detectionRange for every class, GUARDIAN included, and adds only perks, no
		// relics.
		float perkRange = profile.GetPerksIncreaseValueForTower(this.detectionRange, towerClass, PerkStatType.TOWER_DETECTION_RANGE, forceSide);

		return this.detectionRange + perkRange;
	}
	
	public int CalculateBaseBuildCost (ForceSide forceSide)
	{
		var profile = UserProfileManager.instance.userProfile;
		// The perk value here is a decrease, so it is subtracted from the cost.
		float perkCost = profile.GetPerksIncreaseValueForTower((float)this.buildCost, towerClass, PerkStatType.TOWER_BUILD_COST_DECREASE, forceSide);

		// Clamped at 0 before rounding up. Example: buildCost 100 with perkCost 12.5 gives
		// CeilToInt(87.5) = 88, while perkCost 150 gives 0.
		return Mathf.CeilToInt(Mathf.Max(this.buildCost - perkCost, 0));
	}
	
	public int CalculateBaseSpawnsAmount (ForceSide forceSide)
	{
		// Starts from spawnAmount as stored, with no GUARDIAN branch and no relics.
		float baseAmount = this.spawnAmount;
		
		var profile = UserProfileManager.instance.userProfile;
		float perkAmount = profile.GetPerksIncreaseValueForTower(baseAmount, towerClass, PerkStatType.TOWER_SPAWNS_AMOUNT, forceSide);
		
		// Example: spawnAmount 3 with a 0.5 perk increase gives CeilToInt(3.5) = 4.
		return Mathf.CeilToInt(baseAmount + perkAmount);
	}

	public int CalculateBaseTargetsAmount (ForceSide forceSide)
	{
		float baseAmount = this.targetsAmount;
		
		var profile = UserProfileManager.instance.userProfile;
		float perkAmount = profile.GetPerksIncreaseValueForTower(baseAmount, towerClass, PerkStatType.TOWER_TARGETS_AMOUNT, forceSide);
		
		// Same rounding as the spawns amount, applied to targetsAmount plus its perk increase.
		return Mathf.CeilToInt(baseAmount + perkAmount);
	}

	public int CalculateBaseSpawnHP (ForceSide forceSide)
	{
		// Only GUARDIAN towers have a base value. For other classes the base is 0, and the result
		// is whatever the relic and perk lookups return for 0.
		float baseHealth = 0f;
		if(towerClass == TowerClass.GUARDIAN)
		{
			SpawnEntityDM spawn = ClientDataModel.current.spawnsDM[this.spawnEntityId];
			baseHealth = spawn.minBaseHP;
		}
		
		var profile = UserProfileManager.instance.userProfile;
		float relicAmount = profile.GetRelicsIncreaseValueForTower(baseHealth, towerClass, RelicModifierType.HP, forceSide);
		float perkAmount = profile.GetPerksIncreaseValueForTower(baseHealth, towerClass, PerkStatType.TOWER_SPAWNS_MAX_HP, forceSide);
		
		// Both increases are computed from the same base, so their order does not affect the sum.
		return Mathf.CeilToInt(baseHealth + relicAmount + perkAmount);
	}
	
	public float CalculateBaseSpawnDelay (ForceSide forceSide)
	{
		float baseDelay = this.spawnDelay;
		
		var profile = UserProfileManager.instance.userProfile;
		float perkDelay = profile.GetPerksIncreaseValueForTower(baseDelay, towerClass, PerkStatType.TOWER_SPAWN_DELAY_SECS, forceSide);
		
		// The perk reduces the delay and no floor is applied. A reduction larger than spawnDelay
		// gives a negative result.
		return baseDelay - perkDelay;
	}

	public float CalculateBaseAccuracy (ForceSide forceSide)
	{
		// GUARDIAN towers read accuracy from their spawn entity. The result is neither rounded nor
		// clamped.
		float baseAmount = 0f;
		if(towerClass == TowerClass.GUARDIAN)
		{
			SpawnEntityDM spawn = ClientDataModel.current.spawnsDM[this.spawnEntityId];
			baseAmount = spawn.accuracy;
		}
		else
		{
			baseAmount = this.accuracy;
		}

		var profile = UserProfileManager.instance.userProfile;
		float perkAmount = profile.GetPerksIncreaseValueForTower(baseAmount, towerClass, PerkStatType.TOWER_ATTACK_ACCURACY, forceSide);
		
		return baseAmount + perkAmount;
	}

	public float CalculateBaseShieldPenetration (ForceSide forceSide)
	{
		float basePen = 0f;
		if(towerClass == TowerClass.GUARDIAN)
		{
			SpawnEntityDM spawn = ClientDataModel.current.spawnsDM[this.spawnEntityId];
			basePen = spawn.shieldPenetration;
		}
		else
		{
			basePen = this.shieldPenetration;
		}
		
		var profile = UserProfileManager.instance.userProfile;
		float perkPenetration = profile.GetPerksIncreaseValueForTower(basePen, towerClass, PerkStatType.TOWER_ATTACK_SHIELD_PENETRATION, forceSide);
		
		// Clamped to the range 0 to 1. Example: base 0.8 plus perk 0.3 gives 1.
		return Mathf.Clamp01(basePen + perkPenetration);
	}

	public float CalculateBaseArmorPenetration (ForceSide forceSide)
	{
		float basePen = 0f;
		if(towerClass == TowerClass.GUARDIAN)
		{
			SpawnEntityDM spawn = ClientDataModel.current.spawnsDM[this.spawnEntityId];
			basePen = spawn.armorPenetration;
		}
		else
		{
			basePen = this.armorPenetration;
		}

		var profile = UserProfileManager.instance.userProfile;
		float perkPenetration = profile.GetPerksIncreaseValueForTower(basePen, towerClass, PerkStatType.TOWER_ATTACK_ARMOR_PENETRATION, forceSide);
		
		// Same clamp as shield penetration. For example, a total of -0.1 gives 0.
		return Mathf.Clamp01(basePen + perkPenetration);
	}

	[System.Serializable]
	public struct Isset {
		public bool spawnEntityId;
		public bool spawnAmount;
		public bool spawnDelay;
		public bool required_TowerId;
		public bool skillId;
		public bool useAutoAttack;
		public bool attackSfx;
		public bool spawnSfx;
		public bool towerClass;
		public bool onStartNormal_attackSoundId;
		public bool onStartSpecial_attackSoundId;
		public bool onFireNormal_attackSoundId;
		public bool onFireSpecial_attackSoundId;
		public bool onHitNormal_attackSoundId;
		public bool delayBetweenShots;
		public bool buildSfxGeneralSoundId;
		public bool upgradeSfxGeneralSoundId;
		public bool sellSfxGeneralSoundId;
	}
	public Isset __isset;
	
	/// <summary>
	/// Each setter flags the member before storing it, so even assigning null or a default value
	/// marks it as set. Write still skips optional strings that are null.
	/// </summary>
	public string spawnEntityId { get{return _spawnEntityId;} set {__isset.spawnEntityId = true; _spawnEntityId = value;} }
	public int spawnAmount { get{return _spawnAmount;} set {__isset.spawnAmount = true; _spawnAmount = value;} }
	public float spawnDelay { get{return _spawnDelay;} set {__isset.spawnDelay = true; _spawnDelay = value;} }
	public string required_TowerId { get{return _required_TowerId;} set {__isset.required_TowerId = true; _required_TowerId = value;} }
	public string skillId { get{return _skillId;} set {__isset.skillId = true; _skillId = value;} }
	public bool useAutoAttack { get{return _useAutoAttack;} set {__isset.useAutoAttack = true; _useAutoAttack = value;} }
	public string attackSfx { get{return _attackSfx;} set {__isset.attackSfx = true; _attackSfx = value;} }
	public string spawnSfx { get{return _spawnSfx;} set {__isset.spawnSfx = true; _spawnSfx = value;} }
	public TowerClass towerClass { get{return _towerClass;} set {__isset.towerClass = true; _towerClass = value;} }
	public string onStartNormal_attackSoundId { get{return _onStartNormal_attackSoundId;} set {__isset.onStartNormal_attackSoundId = true; _onStartNormal_attackSoundId = value;} }
	public string onStartSpecial_attackSoundId { get{return _onStartSpecial_attackSoundId;} set {__isset.onStartSpecial_attackSoundId = true; _onStartSpecial_attackSoundId = value;} }
	public string onFireNormal_attackSoundId { get{return _onFireNormal_attackSoundId;} set {__isset.onFireNormal_attackSoundId = true; _onFireNormal_attackSoundId = value;} }
	public string onFireSpecial_attackSoundId { get{return _onFireSpecial_attackSoundId;} set {__isset.onFireSpecial_attackSoundId = true; _onFireSpecial_attackSoundId = value;} }
	public string onHitNormal_attackSoundId { get{return _onHitNormal_attackSoundId;} set {__isset.onHitNormal_attackSoundId = true; _onHitNormal_attackSoundId = value;} }
	public float delayBetweenShots { get{return _delayBetweenShots;} set {__isset.delayBetweenShots = true; _delayBetweenShots = value;} }
	public string buildSfxGeneralSoundId { get{return _buildSfxGeneralSoundId;} set {__isset.buildSfxGeneralSoundId = true; _buildSfxGeneralSoundId = value;} }
	public string upgradeSfxGeneralSoundId { get{return _upgradeSfxGeneralSoundId;} set {__isset.upgradeSfxGeneralSoundId = true; _upgradeSfxGeneralSoundId = value;} }
	public string sellSfxGeneralSoundId { get{return _sellSfxGeneralSoundId;} set {__isset.sellSfxGeneralSoundId = true; _sellSfxGeneralSoundId = value;} }
	
	public void Read (TProtocol iprot)
	{
	TField field;
		// Reads fields in any order until a Stop field arrives. A known ID with an unexpected wire
		// type is skipped rather than failing.
		iprot.ReadStructBegin();

		while(true)
		{
			field = iprot.ReadFieldBegin();

			// Stop ends the struct; WriteFieldStop in Write produces this marker.
			if (field.Type == TType.Stop)
			{ 
				break;
			}
			// IDs 4, 13, 15 to 17 and 23 have no case and fall to the default skip, along with any
			// other unknown ID. Unrecognized fields are consumed and reading continues.
			switch (field.ID)
			{
				case 1:
				if (field.Type == TType.String) {
					id = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 2:
				if (field.Type == TType.I32) {
					// The cast accepts any int, including values that no TowerType member names.
					towerType = (TowerType)iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 3:
				if (field.Type == TType.I32) {
					damage = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 5:
				if (field.Type == TType.Double) {
					// Doubles on the wire are narrowed to float, so precision beyond float is
					// lost.
					detectionRange = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 6:
				if (field.Type == TType.Double) {
					attackSpeed = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 7:
				if (field.Type == TType.String) {
					// Assigned through the property, so __isset.spawnEntityId becomes true and
					// Write will later emit field 7.
					spawnEntityId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 8:
				if (field.Type == TType.I32) {
					spawnAmount = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 9:
				if (field.Type == TType.Double) {
					spawnDelay = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 10:
				if (field.Type == TType.String) {
					required_TowerId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 11:
				if (field.Type == TType.I32) {
					buildCost = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 12:
				if (field.Type == TType.I32) {
					sellPrice = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 14:
				if (field.Type == TType.Double) {
					entityRadius = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 18:
					if (field.Type == TType.I32) {
						attackType = (AttackType)iprot.ReadI32();
					} else {
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				
				case 19:
				if (field.Type == TType.String) {
					skillId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
				
				case 20:
				if (field.Type == TType.Bool) {
					useAutoAttack = iprot.ReadBool();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 21:
				if (field.Type == TType.I32) {
					targetsAmount = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 22:
				if (field.Type == TType.Double) {
					bulletSpeed = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 24:
				if (field.Type == TType.Double) {
					shieldPenetration = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 25:
				if (field.Type == TType.Double) {
					armorPenetration = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
				
				case 26:
				if (field.Type == TType.String) {
					attackSfx = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 27:
				if (field.Type == TType.String) {
					spawnSfx = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 28:
				if (field.Type == TType.String) {
					icon = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
				
				case 29:
				if (field.Type == TType.I32) {
					// Setting towerClass through its property raises the flag that Write needs in
					// order to emit field 29.
					towerClass = (TowerClass)iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 30:
				if (field.Type == TType.I32) {
					republicBundleId  = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
				
				case 31:
				if (field.Type == TType.String) {
					republicAssetName  = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 32:
				if (field.Type == TType.I32) {
					separatistsBundleId  = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 33:
				if (field.Type == TType.String) {
					separatistsAssetName  = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 34:
				if (field.Type == TType.I32) {
					rebelsBundleId  = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 35:
				if (field.Type == TType.String) {
					rebelsAssetName  = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 36:
				if (field.Type == TType.I32) {
					empireBundleId  = iprot.ReadI32();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 37:
				if (field.Type == TType.String) {
					empireAssetName  = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 38:
				if (field.Type == TType.String) {
					onStartNormal_attackSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 39:
				if (field.Type == TType.String) {
					onStartSpecial_attackSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 40:
				if (field.Type == TType.String) {
					onFireNormal_attackSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 41:
				if (field.Type == TType.String) {
					onFireSpecial_attackSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 42:
				if (field.Type == TType.String) {
					onHitNormal_attackSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 43:
				if (field.Type == TType.Double) {
					delayBetweenShots = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 44:
				if (field.Type == TType.String) {
					buildSfxGeneralSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 45:
				if (field.Type == TType.String) {
					upgradeSfxGeneralSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 46:
				if (field.Type == TType.String) {
					sellSfxGeneralSoundId = iprot.ReadString();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				case 47:
				if (field.Type == TType.Double) {
					accuracy = (float)iprot.ReadDouble();
				} else { 
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;

				default: 
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			// ReadFieldEnd also runs for skipped fields, keeping the protocol's field begin and
			// end calls paired.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot) {
		// Writes fields in ascending ID order. One TField instance is reused, with its name, type
		// and ID overwritten before each write.
		TStruct struc = new TStruct("TowerDM");
		oprot.WriteStructBegin(struc);

		TField field = new TField();
		field.Name = "id";
		field.Type = TType.String;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		// Required strings such as id are written without a null check.
		oprot.WriteString(id);
		oprot.WriteFieldEnd();

		field.Name = "towerType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)towerType);
		oprot.WriteFieldEnd();
		
		field.Name = "damage";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(damage);
		oprot.WriteFieldEnd();

		field.Name = "detectionRange";
		field.Type = TType.Double;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		// Float members are widened to double for the wire, matching the narrowing in Read.
		oprot.WriteDouble(detectionRange);
		oprot.WriteFieldEnd();

		field.Name = "attackSpeed";
		field.Type = TType.Double;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(attackSpeed);
		oprot.WriteFieldEnd();

		// An optional string needs both a non-null value and its flag. Optional value members need
		// only the flag.
		if (spawnEntityId != null && __isset.spawnEntityId) {
			field.Name = "spawnEntityId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(spawnEntityId);
			oprot.WriteFieldEnd();
		}

		// A flagged spawnAmount of 0 is still written.
		if (__isset.spawnAmount) {
			field.Name = "spawnAmount";
			field.Type = TType.I32;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(spawnAmount);
			oprot.WriteFieldEnd();
		}

		if (__isset.spawnDelay) {
			field.Name = "spawnDelay";
			field.Type = TType.Double;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(spawnDelay);
			oprot.WriteFieldEnd();
		}

		if (required_TowerId != null && __isset.required_TowerId) {
			field.Name = "required_TowerId";
			field.Type = TType.String;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(required_TowerId);
			oprot.WriteFieldEnd();
		}

		field.Name = "buildCost";
		field.Type = TType.I32;
		field.ID = 11;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(buildCost);
		oprot.WriteFieldEnd();

		field.Name = "sellPrice";
		field.Type = TType.I32;
		field.ID = 12;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(sellPrice);
		oprot.WriteFieldEnd();

		field.Name = "entityRadius";
		field.Type = TType.Double;
		field.ID = 14;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(entityRadius);
		oprot.WriteFieldEnd();

		field.Name = "attackType";
		field.Type = TType.I32;
		field.ID = 18;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)attackType);
		oprot.WriteFieldEnd();

		if (skillId != null && __isset.skillId) {
			field.Name = "skillId";
			field.Type = TType.String;
			field.ID = 19;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillId);
			oprot.WriteFieldEnd();
		}
		
		// A bool has no null case, so false is written whenever the flag is set.
		if (__isset.useAutoAttack) {
			field.Name = "useAutoAttack";
			field.Type = TType.Bool;
			field.ID = 20;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(useAutoAttack);
			oprot.WriteFieldEnd();
		}

		field.Name = "targetsAmount";
		field.Type = TType.I32;
		field.ID = 21;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(targetsAmount);
		oprot.WriteFieldEnd();

		field.Name = "bulletSpeed";
		field.Type = TType.Double;
		field.ID = 22;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(bulletSpeed);
		oprot.WriteFieldEnd();

		field.Name = "shieldPenetration";
		field.Type = TType.Double;
		field.ID = 24;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(shieldPenetration);
		oprot.WriteFieldEnd();

		field.Name = "armorPenetration";
		field.Type = TType.Double;
		field.ID = 25;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(armorPenetration);
		oprot.WriteFieldEnd();

		if (attackSfx != null && __isset.attackSfx) {
			field.Name = "attackSfx";
			field.Type = TType.String;
			field.ID = 26;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(attackSfx);
			oprot.WriteFieldEnd();
		}
		
		if (spawnSfx != null && __isset.spawnSfx) {
			field.Name = "spawnSfx";
			field.Type = TType.String;
			field.ID = 27;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(spawnSfx);
			oprot.WriteFieldEnd();
		}
		
		field.Name = "icon";
		field.Type = TType.String;
		field.ID = 28;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(icon);
		oprot.WriteFieldEnd();
		
		// An unflagged towerClass is not written, and Read then leaves the enum at its default,
		// which the ranking, localization and Calculate code all use.
		if (__isset.towerClass) {
			field.Name = "towerClass";
			field.Type = TType.I32;
			field.ID = 29;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)towerClass);
			oprot.WriteFieldEnd();
		}

		field.Name = "republicBundleId";
		field.Type = TType.I32;
		field.ID = 30;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(republicBundleId);
		oprot.WriteFieldEnd();

		field.Name = "republicAssetName";
		field.Type = TType.String;
		field.ID = 31;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(republicAssetName);
		oprot.WriteFieldEnd();

		field.Name = "separatistsBundleId";
		field.Type = TType.I32;
		field.ID = 32;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(separatistsBundleId);
		oprot.WriteFieldEnd();

		field.Name = "separatistsAssetName";
		field.Type = TType.String;
		field.ID = 33;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(separatistsAssetName);
		oprot.WriteFieldEnd();

		field.Name = "rebelsBundleId";
		field.Type = TType.I32;
		field.ID = 34;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(rebelsBundleId);
		oprot.WriteFieldEnd();

		field.Name = "rebelsAssetName";
		field.Type = TType.String;
		field.ID = 35;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(rebelsAssetName);
		oprot.WriteFieldEnd();

		field.Name = "empireBundleId";
		field.Type = TType.I32;
		field.ID = 36;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(empireBundleId);
		oprot.WriteFieldEnd();

		field.Name = "empireAssetName";
		field.Type = TType.String;
		field.ID = 37;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(empireAssetName);
		oprot.WriteFieldEnd();

		if (onStartNormal_attackSoundId != null && __isset.onStartNormal_attackSoundId) {
			field.Name = "onStartNormal_attackSoundId";
			field.Type = TType.String;
			field.ID = 38;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(onStartNormal_attackSoundId);
			oprot.WriteFieldEnd();
		}
		
		if (onStartSpecial_attackSoundId != null && __isset.onStartSpecial_attackSoundId) {
			field.Name = "onStartSpecial_attackSoundId";
			field.Type = TType.String;
			field.ID = 39;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(onStartSpecial_attackSoundId);
			oprot.WriteFieldEnd();
		}
		
		if (onFireNormal_attackSoundId != null && __isset.onFireNormal_attackSoundId) {
			field.Name = "onFireNormal_attackSoundId";
			field.Type = TType.String;
			field.ID = 40;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(onFireNormal_attackSoundId);
			oprot.WriteFieldEnd();
		}
		
		if (onFireSpecial_attackSoundId != null && __isset.onFireSpecial_attackSoundId) {
			field.Name = "onFireSpecial_attackSoundId";
			field.Type = TType.String;
			field.ID = 41;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(onFireSpecial_attackSoundId);
			oprot.WriteFieldEnd();
		}
		
		if (onHitNormal_attackSoundId != null && __isset.onHitNormal_attackSoundId) {
			field.Name = "onHitNormal_attackSoundId";
			field.Type = TType.String;
			field.ID = 42;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(onHitNormal_attackSoundId);
			oprot.WriteFieldEnd();
		}
		
		if (__isset.delayBetweenShots) {
			field.Name = "delayBetweenShots";
			field.Type = TType.Double;
			field.ID = 43;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(delayBetweenShots);
			oprot.WriteFieldEnd();
		}
		
		if (buildSfxGeneralSoundId != null && __isset.buildSfxGeneralSoundId) {
			field.Name = "buildSfxGeneralSoundId";
			field.Type = TType.String;
			field.ID = 44;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(buildSfxGeneralSoundId);
			oprot.WriteFieldEnd();
		}
		
		if (upgradeSfxGeneralSoundId != null && __isset.upgradeSfxGeneralSoundId) {
			field.Name = "upgradeSfxGeneralSoundId";
			field.Type = TType.String;
			field.ID = 45;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(upgradeSfxGeneralSoundId);
			oprot.WriteFieldEnd();
		}
		
		if (sellSfxGeneralSoundId != null && __isset.sellSfxGeneralSoundId) {
			field.Name = "sellSfxGeneralSoundId";
			field.Type = TType.String;
			field.ID = 46;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(sellSfxGeneralSoundId);
			oprot.WriteFieldEnd();
		}

		field.Name = "accuracy";
		field.Type = TType.Double;
		field.ID = 47;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(accuracy);
		oprot.WriteFieldEnd();

		// This Stop marker is what ends the loop in Read.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}	
}
