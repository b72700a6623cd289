using System;
using System.Collections.Generic;
using UnityEngine;
using Thrift.Protocol;

/// <summary>
/// A champion the player owns, as the profile holds it: its experience, rarity, luck, level cap
/// and unlocked perks. After a read, PostProcess links it to the data model and SetBaseVars works
/// out its stats; the level follows from the experience through the level table.
/// </summary>
[Serializable]
public class ChampionInstance : TAbstractBase, TBase
{
	private string _id;
	private string _championId;
	private string _rarityId;
	private int _xp;
	private float _luck;
	private int _currentMaxLevel;
	private Dictionary<string, PerkList> _unlockedPerks;
	private long _lastUpdatedTs;

	public Isset __isset;

	public ChampionInstance()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public string championId
	{
		get
		{
			return _championId;
		}
		set
		{
			__isset.championId = true;
			_championId = value;
		}
	}

	public string rarityId
	{
		get
		{
			return _rarityId;
		}
		set
		{
			__isset.rarityId = true;
			_rarityId = value;
		}
	}

	public int xp
	{
		get
		{
			return _xp;
		}
		set
		{
			__isset.xp = true;
			_xp = value;
		}
	}

	public float luck
	{
		get
		{
			return _luck;
		}
		set
		{
			__isset.luck = true;
			_luck = value;
		}
	}

	/// <summary>
	/// The highest level the champion can reach now: its rarity's base cap raised by its unlocked perks.
	/// </summary>
	public int currentMaxLevel
	{
		get
		{
			return _currentMaxLevel;
		}
		set
		{
			__isset.currentMaxLevel = true;
			_currentMaxLevel = value;
		}
	}

	/// <summary>
	/// The unlocked perks, by the id of the rarity whose tree they are in.
	/// </summary>
	public Dictionary<string, PerkList> unlockedPerks
	{
		get
		{
			return _unlockedPerks;
		}
		set
		{
			__isset.unlockedPerks = true;
			_unlockedPerks = value;
		}
	}

	public long lastUpdatedTs
	{
		get
		{
			return _lastUpdatedTs;
		}
		set
		{
			__isset.lastUpdatedTs = true;
			_lastUpdatedTs = value;
		}
	}

	/// <summary>
	/// The champion's definition; PostProcess finds it from championId when it is not set.
	/// </summary>
	public ChampionDM championDM;
	/// <summary>
	/// The champion's current rarity, found from rarityId by PostProcess.
	/// </summary>
	public ChampionRarityDM championRarityDM;
	/// <summary>
	/// The star level of championRarityDM (1 for the lowest rarity).
	/// </summary>
	public int rarityLevel;
	/// <summary>
	/// The rarity a promotion reaches next; null at the top rarity.
	/// </summary>
	public ChampionRarityDM nextChampionRarityDM;
	/// <summary>
	/// The champion's rarities up to the current one, lowest first: their perk trees are open.
	/// </summary>
	public List<ChampionRarityDM> unlockedChampionRaritiesDM;
	/// <summary>
	/// The special skill of the current rarity.
	/// </summary>
	public SkillDM skillDM;
	/// <summary>
	/// The luck tier the champion's luck is in: what the next luck increase gives and costs.
	/// </summary>
	public ChampionLuckIncreaseDM currentLuckIncreaseDM;
	/// <summary>
	/// Whether the champion is busy in a running task; the profile sets it after a read.
	/// </summary>
	public bool isInTask;

	// Stats at the current level, rarity and unlocked perks, set by SetBaseVars.
	public int attack;
	public int hp;
	public float armor;
	public float dodge;
	public float accuracy;
	public float armorPenetration;
	public float criticalChance;
	public float criticalDamage;
	public float detectionRange;
	public float movementSpeed;
	public float hpRegenerationRate;
	public float energyRegenerationRate;
	public float respawnTime;
	public float scrapBonusPercentage;

	/// <summary>
	/// The level the champion's xp reaches in the level table, held at currentMaxLevel: xp beyond
	/// the cap does not level the champion up until a promotion raises it.
	/// </summary>
	public int level
	{
		get
		{
			int xpLevel = UserProgressionUtils.HeroXpToLevel(xp);
			if (currentMaxLevel > 0 && xpLevel > currentMaxLevel)
			{
				return currentMaxLevel;
			}
			return xpLevel;
		}
	}

	/// <summary>
	/// Links the champion to the data model after a read (or after being built by hand): its
	/// definition, rarity, rarity level, next rarity, open perk trees, skill, level cap (the
	/// rarity's base cap raised by unlocked perks) and luck tier. A champion the data model does
	/// not know is logged and left unlinked.
	/// </summary>
	public void PostProcess()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		if (championDM == null && championId != null)
		{
			dataModel.championsDM.TryGetValue(championId, out championDM);
		}
		if (championDM == null)
		{
			Log.Error("ChampionInstance {0}: champion {1} is not in the data model", id, championId);
			return;
		}

		List<ChampionRarityDM> rarities = championDM.championRaritiesDM;

		// The rarity comes from rarityId; an instance built by hand may give only the rarity or
		// its level instead, and one with none starts at the champion's starting rarity.
		ChampionRarityDM rarity = null;
		if (!string.IsNullOrEmpty(rarityId))
		{
			dataModel.championRaritiesDM.TryGetValue(rarityId, out rarity);
		}
		if (rarity == null)
		{
			rarity = championRarityDM;
		}
		if (rarity == null && rarityLevel > 0)
		{
			rarity = rarities.Find(r => r.rarityLevel == rarityLevel);
		}
		if (rarity == null)
		{
			rarity = championDM.startingRarityDM;
		}
		if (rarity == null)
		{
			Log.Error("ChampionInstance {0}: rarity {1} is not in the data model", id, rarityId);
			return;
		}
		championRarityDM = rarity;
		rarityLevel = rarity.rarityLevel;

		unlockedChampionRaritiesDM = new List<ChampionRarityDM>();
		nextChampionRarityDM = null;
		foreach (ChampionRarityDM other in rarities)
		{
			if (other.rarityLevel <= rarityLevel)
			{
				unlockedChampionRaritiesDM.Add(other);
			}
			else if (nextChampionRarityDM == null || other.rarityLevel < nextChampionRarityDM.rarityLevel)
			{
				nextChampionRarityDM = other;
			}
		}
		unlockedChampionRaritiesDM.Sort((a, b) => a.rarityLevel - b.rarityLevel);

		skillDM = null;
		if (!string.IsNullOrEmpty(rarity.skillId))
		{
			dataModel.skillsDM.TryGetValue(rarity.skillId, out skillDM);
		}

		// Perks that raise the cap may be fractional; the sum is floored, as for the full stats.
		currentMaxLevel = Mathf.FloorToInt(rarity.baseMaxLevel + GetPerksIncreaseValue(rarity.baseMaxLevel, PerkStatType.CHAMPION_LVL_CAP_INCREASE));

		// A champion the server sent no luck for starts at the champion's base luck.
		if (!__isset.luck)
		{
			luck = championDM.baseLuck;
		}
		currentLuckIncreaseDM = GetLuckIncreaseDM(luck);
	}

	/// <summary>
	/// Works out the champion's stats at its level: attack and hp from the level tables (see
	/// CalculateBaseDamage), the others from the champion's definition, each raised by the
	/// unlocked perks that modify it. Run PostProcess first.
	/// </summary>
	public void SetBaseVars()
	{
		if (championDM == null)
		{
			Log.Error("ChampionInstance {0}: SetBaseVars without a champion definition", id);
			return;
		}

		int currentLevel = level;
		attack = CalculateBaseDamage(currentLevel);
		hp = CalculateBaseMaxHP(currentLevel);
		armor = WithPerks(championDM.armor, PerkStatType.CHAMPION_ARMOR);
		dodge = WithPerks(championDM.dodge, PerkStatType.CHAMPION_DODGE);
		accuracy = WithPerks(championDM.accuracy, PerkStatType.CHAMPION_ATTACK_ACCURACY);
		armorPenetration = WithPerks(championDM.armorPenetration, PerkStatType.CHAMPION_ATTACK_ARMOR_PENETRATION);
		criticalChance = WithPerks(championDM.criticalChance, PerkStatType.CHAMPION_ATTACK_CRITICAL_CHANCE);
		criticalDamage = WithPerks(championDM.criticalDamage, PerkStatType.CHAMPION_ATTACK_CRITICAL_DAMAGE);
		detectionRange = WithPerks(championDM.detectionRange, PerkStatType.CHAMPION_ATTACK_RANGE);
		movementSpeed = WithPerks(championDM.movementSpeed, PerkStatType.CHAMPION_WALKING_SPEED);
		hpRegenerationRate = WithPerks(championDM.hpRegenerationRate, PerkStatType.CHAMPION_HP_REGENERATION);
		energyRegenerationRate = WithPerks(championDM.energyRegenerationRate, PerkStatType.CHAMPION_ENERGY_REGENERATION);
		respawnTime = WithPerks(championDM.respawnTime, PerkStatType.CHAMPION_RESPAWN_TIME);
		scrapBonusPercentage = WithPerks(championDM.scrapBonusPercentage, PerkStatType.CHAMPION_INITIAL_SCRAPS);
	}

	/// <summary>
	/// The attack at a level: the level's damage (UserProfile.GetHeroStatValueByLevel) raised by
	/// the unlocked attack perks, rounded up. Without a rarity the current attack is returned.
	/// </summary>
	public int CalculateBaseDamage(int atLevel)
	{
		if (championDM == null || championRarityDM == null)
		{
			return attack;
		}
		float value = UserProfile.GetHeroStatValueByLevel(championDM, UserProfile.StatType.Attack, championRarityDM, atLevel);
		return Mathf.CeilToInt(WithPerks(value, PerkStatType.CHAMPION_ATTACK_DAMAGE));
	}

	/// <summary>
	/// The maximum hp at a level, worked out like CalculateBaseDamage.
	/// </summary>
	public int CalculateBaseMaxHP(int atLevel)
	{
		if (championDM == null || championRarityDM == null)
		{
			return hp;
		}
		float value = UserProfile.GetHeroStatValueByLevel(championDM, UserProfile.StatType.Hp, championRarityDM, atLevel);
		return Mathf.CeilToInt(WithPerks(value, PerkStatType.CHAMPION_MAX_HP));
	}

	/// <summary>
	/// True when the champion at the level cap, or at the top of the level table, can not gain a
	/// level from xp.
	/// </summary>
	private bool isLevelCapped
	{
		get
		{
			int currentLevel = level;
			return (currentMaxLevel > 0 && currentLevel >= currentMaxLevel)
				|| currentLevel >= ClientDataModel.current.championsXPRequirementsList.Count;
		}
	}

	/// <summary>
	/// The xp gained inside the current level (xp minus the level's starting xp); 0 once the
	/// champion is capped.
	/// </summary>
	public int CurrentXPtoDisplay()
	{
		if (isLevelCapped)
		{
			return 0;
		}
		return xp - UserProgressionUtils.HeroLevelToXp(level);
	}

	/// <summary>
	/// The xp the current level spans up to the next one; 0 once the champion is capped, which
	/// the xp bars show as full.
	/// </summary>
	public int NextLevelXPtoDisplay()
	{
		if (isLevelCapped)
		{
			return 0;
		}
		int currentLevel = level;
		return UserProgressionUtils.HeroLevelToXp(currentLevel + 1) - UserProgressionUtils.HeroLevelToXp(currentLevel);
	}

	/// <summary>
	/// The level shown beside the cap: the champion's level, never above the cap.
	/// </summary>
	public int MaxLeveltoDisplay()
	{
		int currentLevel = level;
		return currentMaxLevel > 0 ? Mathf.Min(currentLevel, currentMaxLevel) : currentLevel;
	}

	/// <summary>
	/// Whether the perk is unlocked in the tree of the given rarity.
	/// </summary>
	public bool IsPerkUnlocked(PerkDM perkDM, ChampionRarityDM rarityDM)
	{
		if (perkDM == null || rarityDM == null)
		{
			return false;
		}
		return IsPerkUnlocked(perkDM.id, rarityDM.id);
	}

	private bool IsPerkUnlocked(string perkId, string rarityId)
	{
		PerkList perkList;
		if (unlockedPerks == null || rarityId == null || !unlockedPerks.TryGetValue(rarityId, out perkList) || perkList == null || perkList.perks == null)
		{
			return false;
		}
		return Array.IndexOf(perkList.perks, perkId) >= 0;
	}

	/// <summary>
	/// A perk is blocked (can not be unlocked yet) while the champion has not reached its
	/// rarity, or while the perk before it in the rarity's tree is still locked: a tree is
	/// unlocked in order.
	/// </summary>
	public bool isPerkBlocked(PerkDM perkDM, ChampionRarityDM rarityDM)
	{
		if (perkDM == null || rarityDM == null)
		{
			return true;
		}
		if (rarityDM.rarityLevel > rarityLevel)
		{
			return true;
		}
		if (rarityDM.perkIds == null)
		{
			return false;
		}
		int index = Array.IndexOf(rarityDM.perkIds, perkDM.id);
		for (int i = index - 1; i >= 0; i--)
		{
			string previousId = rarityDM.perkIds[i];
			if (string.IsNullOrEmpty(previousId) || previousId == PerkDM.EMPTY_PERK_ID)
			{
				continue;
			}
			return !IsPerkUnlocked(previousId, rarityDM.id);
		}
		return false;
	}

	/// <summary>
	/// The share of the rarity's perks (empty slots left out) that are unlocked, from 0 to 1. A
	/// tree with no perks counts as complete.
	/// </summary>
	public float GetPerkTreeCompletitionProgress(ChampionRarityDM rarityDM)
	{
		if (rarityDM == null || rarityDM.perkIds == null)
		{
			return 0f;
		}
		int total = 0;
		int unlocked = 0;
		foreach (string perkId in rarityDM.perkIds)
		{
			if (string.IsNullOrEmpty(perkId) || perkId == PerkDM.EMPTY_PERK_ID)
			{
				continue;
			}
			total++;
			if (IsPerkUnlocked(perkId, rarityDM.id))
			{
				unlocked++;
			}
		}
		return total == 0 ? 1f : unlocked / (float)total;
	}

	/// <summary>
	/// How many luck increases are left before the champion's luck reaches the cap
	/// (championsBaseMaxLuck), each giving what the luck tier it is bought in gives. For example
	/// from 0.10 with tiers of +0.05 under 0.20 and +0.02 from 0.20, and a cap of 0.24: 0.15,
	/// 0.20, 0.22, 0.24 gives 4.
	/// </summary>
	public int GetNumberOfLuckIncreasesToReachMaxLuck()
	{
		float maxLuck = ClientDataModel.current.entitiesControlVarsDM.championsBaseMaxLuck;
		float currentLuck = luck;
		int count = 0;
		// The small margin keeps float sums such as 0.1 + 0.1 + 0.05 from counting one more step.
		while (currentLuck < maxLuck - 0.0001f)
		{
			ChampionLuckIncreaseDM tier = GetLuckIncreaseDM(currentLuck);
			if (tier == null || tier.luckIncrease <= 0f)
			{
				break;
			}
			currentLuck += tier.luckIncrease;
			count++;
		}
		return count;
	}

	/// <summary>
	/// The luck tier for a luck value: the tier with the highest minLuck at or below it, or null
	/// below the first tier.
	/// </summary>
	private static ChampionLuckIncreaseDM GetLuckIncreaseDM(float luckValue)
	{
		List<ChampionLuckIncreaseDM> tiers = ClientDataModel.current.championLuckIncreaseList;
		ChampionLuckIncreaseDM found = null;
		if (tiers == null)
		{
			return null;
		}
		foreach (ChampionLuckIncreaseDM tier in tiers)
		{
			if (tier.minLuck <= luckValue && (found == null || tier.minLuck >= found.minLuck))
			{
				found = tier;
			}
		}
		return found;
	}

	private float WithPerks(float originalValue, PerkStatType perkStatType)
	{
		return originalValue + GetPerksIncreaseValue(originalValue, perkStatType);
	}

	/// <summary>
	/// What the unlocked perks of the open rarities add to a champion stat: a quantity is added
	/// as is, a percentage is a share of the original value. Percentages add up rather than
	/// compound: 100 with 0.1 and 0.2 gives 30.
	/// </summary>
	private float GetPerksIncreaseValue(float originalValue, PerkStatType perkStatType)
	{
		float result = 0f;
		if (unlockedChampionRaritiesDM == null || unlockedPerks == null)
		{
			return result;
		}
		foreach (ChampionRarityDM rarity in unlockedChampionRaritiesDM)
		{
			if (rarity.perksDM == null)
			{
				continue;
			}
			foreach (PerkDM perk in rarity.perksDM)
			{
				if (perk == null || perk.effects == null || !IsPerkUnlocked(perk, rarity))
				{
					continue;
				}
				foreach (PerkEffectDM effect in perk.effects)
				{
					if (effect.perkStatType != perkStatType)
					{
						continue;
					}
					if (effect.amountType == AmountType.QUANTITY)
					{
						result += effect.value;
					}
					else if (effect.amountType == AmountType.PERCENTAGE)
					{
						result += originalValue * effect.value;
					}
				}
			}
		}
		return result;
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						championId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						rarityId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						xp = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Double)
					{
						luck = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						currentMaxLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.Map)
					{
						TMap _map1 = iprot.ReadMapBegin();
						Dictionary<string, PerkList> _coll5 = new Dictionary<string, PerkList>();
						for (int _i2 = 0; _i2 < _map1.Count; ++_i2)
						{
							string _key3 = iprot.ReadString();
							PerkList _val4 = new PerkList();
							_val4.Read(iprot);
							_coll5[_key3] = _val4;
						}
						iprot.ReadMapEnd();
						unlockedPerks = _coll5;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I64)
					{
						lastUpdatedTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("ChampionInstance");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (championId != null && __isset.championId)
		{
			field.Name = "championId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(championId);
			oprot.WriteFieldEnd();
		}
		if (rarityId != null && __isset.rarityId)
		{
			field.Name = "rarityId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rarityId);
			oprot.WriteFieldEnd();
		}
		if (__isset.xp)
		{
			field.Name = "xp";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(xp);
			oprot.WriteFieldEnd();
		}
		if (__isset.luck)
		{
			field.Name = "luck";
			field.Type = TType.Double;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(luck);
			oprot.WriteFieldEnd();
		}
		if (__isset.currentMaxLevel)
		{
			field.Name = "currentMaxLevel";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(currentMaxLevel);
			oprot.WriteFieldEnd();
		}
		if (unlockedPerks != null && __isset.unlockedPerks)
		{
			field.Name = "unlockedPerks";
			field.Type = TType.Map;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, unlockedPerks.Count));
			foreach (KeyValuePair<string, PerkList> _iter6 in unlockedPerks)
			{
				oprot.WriteString(_iter6.Key);
				_iter6.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (__isset.lastUpdatedTs)
		{
			field.Name = "lastUpdatedTs";
			field.Type = TType.I64;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(lastUpdatedTs);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool championId;
		public bool rarityId;
		public bool xp;
		public bool luck;
		public bool currentMaxLevel;
		public bool unlockedPerks;
		public bool lastUpdatedTs;
	}
}
