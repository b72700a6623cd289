// Stand-in for the game's server: the maker of the data model the game ships in StreamingAssets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

/// <summary>
/// Makes the data model in its plainest working form, the one the game ships: datamodel.bytes (the
/// Thrift binary of a ClientDataModel) and datamodel.config (the Thrift binary of its ConnectDataModel:
/// version, hash = lowercase hex MD5 of datamodel.bytes, asset URL). Every table the model has is
/// there, most of them empty; the rows are those the game's start and its first screens read.
/// Run again whenever a data class changes: dotnet run --project stubs/GameServer -- --make-data StreamingAssets
/// </summary>
public static class DataModelMaker
{
	/// <summary>
	/// The data model's version; raise it when the content changes, so that installed games unbundle it again.
	/// </summary>
	public const int Version = 1;

	/// <summary>
	/// Writes datamodel.bytes and datamodel.config into folder.
	/// </summary>
	public static void Make(string folder)
	{
		byte[] bytes = ThriftUtility.SerializeBinary(Build());
		ConnectDataModel config = new ConnectDataModel();
		config.version = Version;
		config.hash = Md5(bytes);
		config.assetUrl = string.Empty;
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, DataModelFile.DataModelFileName), bytes);
		File.WriteAllBytes(Path.Combine(folder, DataModelFile.ConfigFileName), ThriftUtility.SerializeBinary(config));
	}

	public static string Md5(byte[] bytes)
	{
		return Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
	}

	/// <summary>
	/// The data model.
	/// </summary>
	public static ClientDataModel Build()
	{
		ClientDataModel dm = Filled(new ClientDataModel());
		dm.infoDM = new DataModelInfo();
		Config(dm);
		Progression(dm);
		Towers(dm);
		Champions(dm);
		return dm;
	}

	static void Config(ClientDataModel dm)
	{
		dm.generalConfigDM = Filled(new GeneralConfigDM
		{
			maxPlayerRank = MaxRank,
			maxHardCurrency = 99999,
			maxRelicsAmount = 100,
			minNameLength = 3,
			maxNameLength = 12,
			missionEnergyReplenishRate = 6 * 60 * 1000,
			maxAutoRefillEnergy = 30,
			maxPurchasableEnergy = 100,
			heroSecondSlotPrice = 100,
			heroThirdSlotPrice = 300,
			taskUnlockPlayerRank = 3,
			additionalWaveSpeedUpTime = 5,
			defaultSpawnMaxDistanceFromCaster = 2,
			inboxRefreshInterval = 300,
			promoBannerRotationDelay = 5,
			maxRateThisAppIntents = 3,
			facebookResendDelayTime = 24 * 60 * 60 * 1000L,
			ftupDurationInHours = 72
		});
		dm.entitiesControlVarsDM = new EntitiesControlVarsDM
		{
			heroesMaxLevel = 10,
			towersMaxLevel = 10,
			towerLevelCap = 10,
			enemiesMaxLevel = 10,
			enemiesHpCurveMod = 1,
			enemiesDamageCurveMod = 1,
			spawnsMaxLevel = 10,
			spawnsHpCurveMod = 1,
			spawnsDamageCurveMod = 1,
			minHitChance = 0.1f,
			maxHitChance = 1,
			defaultAccuracy = 1,
			heroDisengageTime = 1,
			spawnDisengageTime = 1,
			championsBaseMaxLuck = 100
		};
		dm.missionsControlVarsDM = Filled(new MissionsControlVarsDM
		{
			maxDifficultyLevel = 3,
			maxCoinsPerEarlyWave = 50,
			wavePreviewDuration = 3,
			noticeSubwaveNotificationDuration = 2,
			missionRaidRefreshCurrencyAmount = 10,
			missionRaidPeriodInHours = 24,
			requiredPlayerRankForRaid = 5,
			requiredPlayerRankForMultipleRaid = 8,
			ticketsUsedPerMultipleRaid = 5
		});
	}

	const int MaxRank = 10;

	/// <summary>
	/// Player ranks and champion levels, keyed "1".."n" with the cumulative XP each needs.
	/// </summary>
	static void Progression(ClientDataModel dm)
	{
		for (int rank = 1; rank <= MaxRank; rank++)
		{
			Add(dm.playerRankRequirementsDM, rank.ToString(), new PlayerRankRequirementDM
			{
				cumulativePlayerRankXP = 100 * (rank - 1) * rank / 2,
				delta = 100 * rank,
				maxEnergyCap = 30 + rank
			});
		}
		for (int level = 1; level <= dm.entitiesControlVarsDM.heroesMaxLevel; level++)
		{
			Add(dm.championsXPRequirementsDM, level.ToString(), new ChampionXPRequirementDM
			{
				cumulativeXP = 50 * (level - 1) * level / 2,
				deltaXP = 50 * level
			});
		}
	}

	/// <summary>
	/// A base tower for each tower class and one upgrade of it.
	/// </summary>
	static void Towers(ClientDataModel dm)
	{
		foreach (TowerClass towerClass in Enum.GetValues(typeof(TowerClass)))
		{
			string id = "T_" + towerClass;
			for (int level = 1; level <= 2; level++)
			{
				TowerDM tower = Filled(new TowerDM
				{
					id = id + level,
					towerType = towerClass == TowerClass.SPAWNER ? TowerType.SPAWNER : TowerType.RANGED,
					towerClass = towerClass,
					damage = 10 * level,
					detectionRange = 3,
					attackSpeed = 1,
					buildCost = 70 * level,
					sellPrice = 35 * level,
					entityRadius = 0.5f,
					attackType = towerClass == TowerClass.ARTILLERY ? AttackType.ARTILLERY : AttackType.RANGE,
					targetsAmount = 1,
					bulletSpeed = 10,
					accuracy = 1,
					icon = "tower_" + towerClass.ToString().ToLowerInvariant()
				});
				if (level > 1)
				{
					tower.required_TowerId = id + (level - 1);
				}
				dm.towersDM[tower.id] = tower;
			}
		}
	}

	/// <summary>
	/// The champions the tutorial hard-codes (HL0001 on the light side, HD0001 on the dark side), each
	/// with two rarities, a perk and a skill.
	/// </summary>
	static void Champions(ClientDataModel dm)
	{
		Add(dm.ammountsDM, "A_HEAL", new AmountDM { id = "A_HEAL", value = 20, amountType = AmountType.QUANTITY, reference = AmountReference.SELF });
		Add(dm.effectsDM, "E_HEAL", new EffectDM { id = "E_HEAL", effectType = EffectType.HEAL, accuracy = 1, amountIds = new[] { "A_HEAL" } });
		Add(dm.skillTriggersDM, "ST_MANUAL", new SkillTriggerDM { id = "ST_MANUAL", skillTriggerType = SkillTriggerType.MANUAL });
		Add(dm.skillScopesDM, "SS_SELF", new SkillScopeDM { id = "SS_SELF", skillScopeType = SkillScopeType.SELF, skillScopeTeam = SkillScopeTeam.SELF_TEAM });
		Add(dm.skillsDM, "S_HEAL", new SkillDM { id = "S_HEAL", skillApplyMethod = SkillApplyMethod.AUTO, cooldown = 10, effectIds = new[] { "E_HEAL" }, skillTriggerId = "ST_MANUAL", skillScopeId = "SS_SELF" });
		Add(dm.perksDM, "P_ARMOR", new PerkDM { id = "P_ARMOR", reqChampionLevel = 1, reqPlayerRank = 1, reqItems = new[] { new CurrencyAmount { currencyId = KnownCurrency.softCurrency.ToString(), amount = 100 } } });

		Champion(dm, "HL0001", ForceSide.LIGHT_SIDE, Faction.REBELS, ChampionClass.WARRIOR);
		Champion(dm, "HD0001", ForceSide.DARK_SIDE, Faction.EMPIRE, ChampionClass.SCOUNDREL);
	}

	static void Champion(ClientDataModel dm, string id, ForceSide side, Faction faction, ChampionClass championClass)
	{
		string[] rarities = { id + "_R1", id + "_R2" };
		for (int i = 0; i < rarities.Length; i++)
		{
			Add(dm.championRaritiesDM, rarities[i], new ChampionRarityDM
			{
				id = rarities[i],
				rarityLevel = i + 1,
				baseMaxLevel = 5 * (i + 1),
				badgesCost = 10 * (i + 1),
				minDamage = 10 * (i + 1),
				minHP = 100 * (i + 1),
				skillId = "S_HEAL",
				perkIds = new[] { "P_ARMOR" }
			});
		}
		string badge = id + "_BADGE";
		Add(dm.currenciesDM, badge, new CurrencyDM { id = badge });
		Add(dm.championsDM, id, new ChampionDM
		{
			id = id,
			forceSide = side,
			faction = faction,
			championClass = championClass,
			armor = 0.1f,
			attackSpeed = 1,
			criticalChance = 0.05f,
			criticalDamage = 2,
			movementSpeed = 2,
			respawnTime = 10,
			detectionRange = 3,
			entityRadius = 0.5f,
			attackType = AttackType.MELEE,
			special_AttackType = AttackType.RANGE,
			normalAttackBulletSpeed = 10,
			specialAttackBulletSpeed = 10,
			accuracy = 1,
			assetName = "Champions/" + id + ".prefab",
			portraitAssetName = id + "_portrait",
			championRarityIds = rarities,
			badge_currencyId = badge,
			starting_championRarityId = rarities[0],
			affinity_TowerClass = TowerClass.RANGE
		});
	}

	/// <summary>
	/// Adds a row to a table, with its empty lists filled.
	/// </summary>
	static void Add<T>(Dictionary<string, T> table, string id, T row)
	{
		table[id] = Filled(row);
	}

	/// <summary>
	/// Gives every null table, list or array of a data class (public fields and settable properties)
	/// an empty one, so the class writes and the game's lookups find nothing rather than fail.
	/// </summary>
	static T Filled<T>(T dm)
	{
		foreach (FieldInfo field in dm.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (IsCollection(field.FieldType) && field.GetValue(dm) == null)
			{
				field.SetValue(dm, Empty(field.FieldType));
			}
		}
		foreach (PropertyInfo property in dm.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
		{
			if (IsCollection(property.PropertyType) && property.CanRead && property.CanWrite && property.GetSetMethod() != null
				&& property.GetIndexParameters().Length == 0 && property.GetValue(dm, null) == null)
			{
				property.SetValue(dm, Empty(property.PropertyType), null);
			}
		}
		return dm;
	}

	static bool IsCollection(Type type)
	{
		return type.IsArray || type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Dictionary<,>) || type.GetGenericTypeDefinition() == typeof(List<>));
	}

	static object Empty(Type type)
	{
		return type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type);
	}
}
