// Stand-in for the game's server: the maker of the data model the game ships in StreamingAssets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using LCD.Bank;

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
	public const int Version = 9;

	/// <summary>
	/// Writes datamodel.bytes and datamodel.config into folder.
	/// </summary>
	public static void Make(string folder)
	{
		byte[] bytes = ThriftUtility.SerializeBinary(Build());
		ConnectDataModel config = new ConnectDataModel();
		config.version = Version;
		config.hash = Md5(bytes);
		// No asset server: the game's assets ship with it.
		config.assetUrl = string.Empty;
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, DataModelFile.DataModelFileName), bytes);
		File.WriteAllBytes(Path.Combine(folder, DataModelFile.ConfigFileName), ThriftUtility.SerializeBinary(config));
	}

	static string Md5(byte[] bytes)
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
		Enemies(dm);
		World(dm);
		Currencies(dm);
		Items(dm);
		Store(dm);
		Tasks(dm);
		Event(dm);
		EventPointsAndHelp(dm);
		Achievements(dm);
		Promotions(dm);
		Tutorials(dm);
		Retention(dm);
		Credits(dm);
		Revives(dm);
		PromoBanners(dm);
		Battles(dm);
		Arena(dm);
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
			ftupDurationInHours = 72,
			enableGameCredits = true,
			termsOfUseURL = "https://example.com/terms",
			privacyPolicyURL = "https://example.com/privacy",
			supportURL = "https://example.com/support"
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
			championsBaseMaxLuck = 0.25f
		};
		dm.rewardsGeneralConfigDM = new RewardsGeneralConfigDM { championsXPMultiplier = 1, firstWinMultiplier = 2, firstWinResetLength = 24 };
		dm.eventControlVarsDM = new EventControlVarsDM { missionGateLS = "TUTORIA01", missionGateDS = "TUTORIA02", heroReward = "HL0001", easyChallengeTowerLevelDiff = -1, hardChallengeTowerLevelDiff = 1, specialWaveEPValue = 10 };
		dm.arenaControlVarsDM = new ArenaControlVarsDM { missionGateLS = "TUTORIA01", missionGateDS = "TUTORIA02", arenaTicketCost = 1, arenaInitialScrapsAmount = 200, arenaInitialTimeLimit = 180, arenaSpecialWaveTimeLimit = 60, frenzyPointsToActivate = 50, frenzyDuration = 10, frenzyMultiplierPerKill = 1, minPowerUpDropTime = 20, maxPowerUpDropTime = 40, enemiesMaxLevel = 10, enemiesEventPointsCurveMod = 1 };
		dm.eventSpecialWavesDM = new EventSpecialWaveDM();
		dm.eventArenaSpecialWavesDM = new ArenaEventSpecialWaveDM();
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
			ticketsUsedPerMultipleRaid = 5,
			missionRaid_CurrencyId = "RAID_TICKET",
			missionRaidRefresh_CurrencyId = KnownCurrency.asc.ToString()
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
	/// A base tower for each tower class and one upgrade of it. Ranges, radii and speeds, here and in
	/// the champions and enemies, are in the map's units (a map is about a thousand wide).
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
					detectionRange = 200,
					attackSpeed = 1,
					buildCost = 50 * level,
					sellPrice = 25 * level,
					entityRadius = 20,
					attackType = towerClass == TowerClass.ARTILLERY ? AttackType.ARTILLERY : AttackType.RANGE,
					useAutoAttack = true,
					targetsAmount = 1,
					bulletSpeed = 600,
					accuracy = 1,
					icon = "tower_" + towerClass.ToString().ToLowerInvariant(),
					// Its model on each faction's side.
					republicAssetName = "Towers/" + id + level + "_" + Faction.REPUBLIC + ".prefab",
					separatistsAssetName = "Towers/" + id + level + "_" + Faction.SEPARATISTS + ".prefab",
					rebelsAssetName = "Towers/" + id + level + "_" + Faction.REBELS + ".prefab",
					empireAssetName = "Towers/" + id + level + "_" + Faction.EMPIRE + ".prefab"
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
		// Luck is a share: each raise gives 5 % for 5 badges.
		Add(dm.championsLuckIncreaseDM, "L_1", new ChampionLuckIncreaseDM { minLuck = 0, luckIncrease = 0.05f, cost = 5 });
		Add(dm.perksDM, "P_ARMOR", new PerkDM { id = "P_ARMOR", reqChampionLevel = 1, reqPlayerRank = 1, reqItems = new[] { new CurrencyAmount { currencyId = KnownCurrency.softCurrency.ToString(), amount = 100 } } });

		Champion(dm, "HL0001", ForceSide.LIGHT_SIDE, Faction.REBELS, ChampionClass.WARRIOR, "S_BURN");
		Champion(dm, "HD0001", ForceSide.DARK_SIDE, Faction.EMPIRE, ChampionClass.SCOUNDREL, "S_HEAL");
	}

	static void Champion(ClientDataModel dm, string id, ForceSide side, Faction faction, ChampionClass championClass, string skillId)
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
				skillId = skillId,
				perkIds = new[] { "P_ARMOR" }
			});
		}
		string badge = id + "_BADGE";
		// The badges' how to get leads to the store's offers that give them.
		Add(dm.currenciesDM, badge, new CurrencyDM { id = badge, showHowToGet = true });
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
			movementSpeed = 100,
			// The skill's bar fills in ten seconds.
			energyRegenerationRate = 0.1f,
			respawnTime = 10,
			detectionRange = 100,
			entityRadius = 15,
			attackType = AttackType.MELEE,
			useAutoAttack = true,
			special_AttackType = AttackType.RANGE,
			normalAttackBulletSpeed = 600,
			specialAttackBulletSpeed = 600,
			accuracy = 1,
			assetName = "Champions/" + id + ".prefab",
			portraitAssetName = id + "_portrait",
			championRarityIds = rarities,
			badge_currencyId = badge,
			starting_championRarityId = rarities[0],
			affinity_TowerClass = TowerClass.RANGE,
			duplicateConversionBadges = 5
		});
	}

	/// <summary>
	/// An enemy of each side: light-side missions are played against the dark side's, and the other way round.
	/// </summary>
	static void Enemies(ClientDataModel dm)
	{
		Enemy(dm, "E_TROOPER", ForceSide.DARK_SIDE);
		Enemy(dm, "E_REBEL", ForceSide.LIGHT_SIDE);
	}

	static void Enemy(ClientDataModel dm, string id, ForceSide side)
	{
		Add(dm.enemiesDM, id, new EnemyDM
		{
			id = id,
			forceSide = side,
			attackType = AttackType.RANGE,
			useAutoAttack = true,
			special_AttackType = AttackType.NONE,
			minBaseHP = 50,
			maxBaseHP = 200,
			minDamage = 5,
			maxDamage = 20,
			attackSpeed = 1,
			movementSpeed = 60,
			behaviourType = BehaviourType.NORMAL,
			defensePointsTaken = 1,
			detectionRange = 100,
			coinDrop = 5,
			entityRadius = 15,
			normalAttackBulletSpeed = 600,
			enemyType = EnemyType.CREEP,
			baseXP = 1,
			maxXP = 5,
			accuracy = 1,
			assetName = "Enemies/" + id + ".prefab",
			portraitAssetName = id + "_portrait",
			size = Size.MEDIUM,
			isVisibleInCollection = true
		});
	}

	/// <summary>
	/// The tutorial's world (the ids TutorialHardcodeManager hard-codes: its light-side mission
	/// TUTORIA01, where the tutorial starts, and its dark-side mission TUTORIA02), and the first
	/// world of the home screen, which hides the tutorial's, with a mission on each side. Each
	/// mission has two waves of one subwave.
	/// A second world follows the first, for the stage screen's next and previous planet.
	/// </summary>
	static void World(ClientDataModel dm)
	{
		World(dm, "TUTW01", 0, "TUTORIA01", "TUTORIA02", null);
		// The tutorial's dark-side mission has a tower standing on its first spot, which its tutorial upgrades.
		Add(dm.preBuiltEntitiesDM, "PB_TUTORIA02", new PreBuiltEntityDM("PB_TUTORIA02", "TUTORIA02", "towerPoint0", "T_RANGE1", false, 0, true, 1));
		// The first world is open from the start: the tutorial's battles send no end, so its world is never won.
		World(dm, "C01W01", 1, "C01W01M01", "C01W01M02", null);
		World(dm, "C01W02", 2, "C01W02M01", "C01W02M02", "C01W01");
	}

	static void World(ClientDataModel dm, string worldId, int order, string lightMissionId, string darkMissionId, string prerequisite)
	{
		WorldDM world = new WorldDM
		{
			id = worldId,
			planetIndex = order.ToString(),
			planetOrder = order,
			forceSide = ForceSide.NONE,
			// Open to play once its prerequisite is won, rather than coming soon.
			playable = true,
			lightSide_Faction = Faction.REBELS,
			darkSide_Faction = Faction.EMPIRE,
			missionDefs = new[] { new MissionDef { lightSide_missionId = lightMissionId, darkSide_missionId = darkMissionId } },
			planetAssetName = "Planets/" + worldId + ".prefab",
			mapAssetName = "Maps/" + worldId + ".prefab"
		};
		if (prerequisite != null)
		{
			world.prerequisite_WorldId = prerequisite;
		}
		Add(dm.worldsDM, worldId, world);
		Mission(dm, lightMissionId, 2 * order + 1, ForceSide.LIGHT_SIDE, "E_TROOPER", null);
		// The tutorial plays its dark side's mission while its light side's is not won (its battles send no end).
		Mission(dm, darkMissionId, 2 * order + 2, ForceSide.DARK_SIDE, "E_REBEL", order == 0 ? null : lightMissionId);
	}

	static void Mission(ClientDataModel dm, string id, int index, ForceSide side, string enemyId, string prerequisite)
	{
		string[] waves = { id + "_W1", id + "_W2" };
		for (int i = 0; i < waves.Length; i++)
		{
			string subwave = waves[i] + "_S1";
			string group = waves[i] + "_G1";
			Add(dm.enemyGroupsDM, group, new EnemyGroupDM { id = group, enemyChunks = new[] { new EnemyChunkDM { enemyId = enemyId, deltaEnemyLevel = 0, enemyAmount = 3 + i } } });
			Add(dm.subWavesDM, subwave, new SubwaveDM { id = subwave, pathName = "path0", delay = 0, spawnDelay = 1, enemyGroupId = group });
			// The tutorial's first mission spawns its second wave itself, long before its timer.
			Add(dm.wavesDM, waves[i], new WaveDM { id = waves[i], delay = (id == "TUTORIA01" ? 3600 : 10) * i, subwaveIds = new[] { subwave } });
		}
		MissionDM mission = new MissionDM
		{
			id = id,
			forceSide = side,
			missionType = MissionType.ESCAPE,
			missionIndex = index,
			startingCoins = 200,
			defensePoints = 10,
			// Stars by the lives left: two for more than half of them, three for all.
			twoStarsRatingCondition = 5,
			threeStarsRatingCondition = 9,
			waveIds = waves,
			mapAssetName = "Maps/" + id + ".prefab",
			mapPreviewAssetName = "Maps/" + id + "_preview",
			bgmAssetName = "Music/" + id
		};
		if (prerequisite != null)
		{
			mission.prerequisite_MissionId = prerequisite;
		}
		Add(dm.missionsDM, id, mission);
		Add(dm.towersUnlockedByMissionDM, id, new TowersUnlockedByMissionDM { missionId = id, towerIds = dm.towersDM.Values.Where(t => string.IsNullOrEmpty(t.required_TowerId)).Select(t => t.id).ToArray() });
		Add(dm.missionDifficultiesDM, id, new MissionDifficultyDM { missionId = id, enemyLevels = new[] { 1, 2, 3 } });
		// A day's raids are enough for the multi-raid's tickets, so both the single and the multi-raid can be used.
		Add(dm.missionsInfoDM, id, new MissionInfoDM
		{
			missionId = id,
			info = new[] { 1, 2, 3 }.Select(difficulty => Filled(new MissionInfoObjectDM { difficulty = difficulty, energyCost = 5, raidDailyLimit = 10, preset_TowerClass = TowerClass.RANGE })).ToArray()
		});
	}

	/// <summary>
	/// The currencies a new player holds (KnownCurrency) and their kinds, and the raid's tickets.
	/// </summary>
	static void Currencies(ClientDataModel dm)
	{
		Add(dm.currenciesDM, KnownCurrency.softCurrency.ToString(), new CurrencyDM { id = KnownCurrency.softCurrency.ToString(), currencyType = CurrencyType.SOFT_CURRENCY, showInInventory = true });
		Add(dm.currenciesDM, KnownCurrency.asc.ToString(), new CurrencyDM { id = KnownCurrency.asc.ToString(), currencyType = CurrencyType.ASC, showInInventory = true });
		Add(dm.currenciesDM, KnownCurrency.playingEnergy.ToString(), new CurrencyDM { id = KnownCurrency.playingEnergy.ToString(), currencyType = CurrencyType.ENERGY });
		Add(dm.currenciesDM, KnownCurrency.EPBoost.ToString(), new CurrencyDM { id = KnownCurrency.EPBoost.ToString(), currencyType = CurrencyType.EP_BOOST });
		Add(dm.currenciesDM, "RAID_TICKET", new CurrencyDM { id = "RAID_TICKET", currencyType = CurrencyType.RAID_TICKET, showInInventory = true });
	}

	/// <summary>
	/// The inventory's items: a champion xp item, sold for soft currency, that every clear of the
	/// home's first light-side mission gives; a player rank xp item; and a tower relic.
	/// </summary>
	static void Items(ClientDataModel dm)
	{
		Add(dm.currenciesDM, "XP_SMALL", new CurrencyDM
		{
			id = "XP_SMALL",
			currencyType = CurrencyType.CHAMPION_XP,
			showInInventory = true,
			showHowToGet = true,
			isSellable = true,
			sell_CurrencyId = KnownCurrency.softCurrency.ToString(),
			sellAmount = 10
		});
		Add(dm.championXPItemsDM, "XP_SMALL", new ChampionXPItemDM { xpAmount = 50 });
		Add(dm.missionRewardSetsDM, "C01W01M01_RS", new RewardSetDM { id = "C01W01M01_RS", rewardItems = new[] { new RewardItem { rewardId = "XP_SMALL", rewardType = RewardType.CURRENCY, rewardAmount = 1 } } });
		foreach (MissionInfoObjectDM info in dm.missionsInfoDM["C01W01M01"].info)
		{
			info.rewardSetId = "C01W01M01_RS";
		}

		Add(dm.currenciesDM, "RANKXP_SMALL", new CurrencyDM { id = "RANKXP_SMALL", currencyType = CurrencyType.RANK_XP_ITEM, showInInventory = true });
		Add(dm.rankXPItemsDM, "RANKXP_SMALL", new RankXPItemDM { id = "RANKXP_SMALL", xpAmount = 100 });

		dm.relicRaritiesDM[RelicRarity.COMMON] = Filled(new RelicRarityDM { relicRarity = RelicRarity.COMMON, price = 50 });
		Add(dm.tDamageRelicDM, "RL_DAMAGE", new RelicDM
		{
			id = "RL_DAMAGE",
			relicType = RelicType.TOWER,
			relicRarity = RelicRarity.COMMON,
			playerRankRequirement = 1,
			relicChunks = new[] { new RelicChunkDM { relicModifierType = RelicModifierType.DAMAGE, amountType = AmountType.QUANTITY, amount = 5 } },
			assetName = "Relics/RL_DAMAGE"
		});
	}

	/// <summary>
	/// The store: a pack of soft currency bought with the hard currency (a currency purchase popup's
	/// offer), a pack of the first champion's badges on the store's special tab, bought with the hard
	/// currency or with soft currency, and a free daily offer there, whose day-long cooldown (in
	/// seconds) soft currency can skip.
	/// </summary>
	static void Store(ClientDataModel dm)
	{
		StoreOffer(dm, "SO_SCRAPS", OfferCategory.SOFT_CURRENCY, 1, "Store/PackGeneric.prefab", Reward(KnownCurrency.softCurrency.ToString(), 500), Price(KnownCurrency.asc.ToString(), 20));
		StoreOffer(dm, "SO_BADGES", OfferCategory.SPECIAL, 2, "Store/PackSpecial.prefab", Reward("HL0001_BADGE", 10), Price(KnownCurrency.asc.ToString(), 30), Price(KnownCurrency.softCurrency.ToString(), 300));
		Add(dm.storeRewardsDM, "DO_DAILY_RS", new RewardSetDM { id = "DO_DAILY_RS", rewardItems = new[] { Reward(KnownCurrency.softCurrency.ToString(), 100) } });
		Add(dm.dailyStoreDM, "DO_DAILY", new DailyStoreOfferDM
		{
			id = "DO_DAILY",
			rewardSetId = "DO_DAILY_RS",
			offerCategory = OfferCategory.SPECIAL,
			forceSide = ForceSide.NONE,
			sortIndex = 3,
			cooldownTime = 24 * 3600,
			currencyId = KnownCurrency.softCurrency.ToString(),
			amount = 50,
			assetName = "Store/DailyFree.prefab"
		});
		HeroOffer(dm);
		ChampionOffer(dm);
		HardCurrencyPacks(dm);
	}

	/// <summary>
	/// A store offer of the hero tab that gives the light side's champion, for the hard currency: the
	/// champion is revealed, or, held already, the badges it turns into.
	/// </summary>
	static void ChampionOffer(ClientDataModel dm)
	{
		StoreOffer(dm, "SO_HIRE_HL0001", OfferCategory.HERO, 1, "Store/PackHire.prefab", new RewardItem { rewardId = "HL0001", rewardType = RewardType.CHAMPION, rewardAmount = 1 }, Price(KnownCurrency.asc.ToString(), 40));
	}

	/// <summary>
	/// The hard currency's packs, one for each bundle the platform's bank sells, by its sku.
	/// </summary>
	static void HardCurrencyPacks(ClientDataModel dm)
	{
		VCBundle.GetAsList((bundles, error) =>
		{
			for (int i = 0; i < bundles.Count; i++)
			{
				Add(dm.hardCurrencyStoreDM, bundles[i].sku, new HardCurrencyOfferDM(bundles[i].sku, "Store/" + bundles[i].sku + ".prefab", 0, i + 1));
			}
		});
	}

	/// <summary>
	/// A store offer of the hero tab: badges of the light side's champion, bought with the hard currency.
	/// </summary>
	static void HeroOffer(ClientDataModel dm)
	{
		StoreOffer(dm, "SO_HL0001", OfferCategory.HERO, 2, "Store/PackHero.prefab", Reward("HL0001_BADGE", 10), Price(KnownCurrency.asc.ToString(), 50));
	}

	/// <summary>
	/// One task for a light-side champion, the reward set the task tutorial hands, and a task accelerator.
	/// </summary>
	static void Tasks(ClientDataModel dm)
	{
		Add(dm.taskRewardSetsDM, "TASK_01_RS", new RewardSetDM { id = "TASK_01_RS", rewardItems = new[] { Reward(KnownCurrency.softCurrency.ToString(), 200) } });
		Add(dm.taskRewardSetsDM, "TASK_TUTORIAL_RS", new RewardSetDM { id = "TASK_TUTORIAL_RS", rewardItems = new[] { Reward(KnownCurrency.softCurrency.ToString(), 100) } });
		dm.generalConfigDM.firstTaskTutorial_RewardSetId = "TASK_TUTORIAL_RS";
		Add(dm.tasksDM, "TASK_01", new TaskDM
		{
			id = "TASK_01",
			taskType = TaskType.STANDARD,
			currencyId = KnownCurrency.softCurrency.ToString(),
			amount = 50,
			baseChance = 0.5f,
			durationSeconds = 3600,
			coolDownSeconds = 0,
			expirationSeconds = 24 * 3600,
			reqWorldId = "C01W01",
			minPlayerRank = 0,
			forceSide = ForceSide.LIGHT_SIDE,
			faction = Faction.REBELS,
			guaranteed_RewardSetId = "TASK_01_RS",
			championReqs = new[] { new TaskChampionRequirementDM { championRarity = 1, championLevel = 1 } }
		});
		// A task accelerator, bought with soft currency while none is held, that takes an hour off a running task.
		Add(dm.currenciesDM, "TASK_ACC_1H", new CurrencyDM { id = "TASK_ACC_1H", currencyType = CurrencyType.TASK_ACCELERATOR });
		Add(dm.acceleratorsDM, "TASK_ACC_1H", new AcceleratorDM { id = "TASK_ACC_1H", currencyId = KnownCurrency.softCurrency.ToString(), price = 20, timeReducedInMin = 60, sortIndex = 1 });
	}

	/// <summary>
	/// One challenge event, switched on by its feature, in two days of a hundred years, ending with the
	/// second: the first ended on 2024-01-01, when the second began, so that the shipped data never runs
	/// out and there is always a day before the current one. Each day's bronze bracket gives ranks 1 to 10
	/// soft currency; one challenge, on the first world's light-side mission.
	/// </summary>
	static void Event(ClientDataModel dm)
	{
		long dayDurationSeconds = 100L * 365 * 24 * 3600;
		Add(dm.featuresDM, "EV01", new FeatureDM { id = "EV01", featureType = FeatureType.CHALLENGE, minimumBinaryVersion = "1.0", enablediOS = true, enabledAndroid = true, enabledAmazon = true });
		Add(dm.eventsDM, "EV01", new SWTDEventDM
		{
			id = "EV01",
			sWTDEventType = SWTDEventType.CHALLENGE,
			startTimeTs = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds() - dayDurationSeconds * 1000,
			endTimeTs = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds() + dayDurationSeconds * 1000,
			dayDurationSeconds = dayDurationSeconds,
			free_CurrencyId = KnownCurrency.softCurrency.ToString(),
			paid_CurrencyId = KnownCurrency.asc.ToString()
		});
		Add(dm.eventScreensDM, "planetSelection", new AssetScreenDM { id = "planetSelection", assetName = "Events/EV01_planetSelection.prefab" });
		Add(dm.eventRewardSetDM, "EV01_BRONZE_RS", new RewardSetDM { id = "EV01_BRONZE_RS", rewardItems = new[] { Reward(KnownCurrency.softCurrency.ToString(), 100) } });
		foreach (int order in new[] { 1, 2 })
		{
			string day = "EV01_D" + order;
			Add(dm.eventDaysDM, day, new EventDayDM { id = day, eventId = "EV01", order = order });
			Add(dm.eventDayBracketRewardsDM, day + "_BRONZE", new EventDayBracketRewardsDM
			{
				eventDayId = day,
				bracket = Bracket.BRONZE,
				eventDayBracketRewardsTiersDM = new[] { new EventDayBracketRewardsTierDM { topRank = 1, bottomRank = 10, rewardSetId = "EV01_BRONZE_RS" } }
			});
		}
		Add(dm.challengesDM, "EV01_C1", new ChallengeDM { id = "EV01_C1", missionId = "C01W01M01", points = 100, ticketCost = 1, boostCost = 2 });
		// The challenge's rule: its battle starts with its own scraps.
		Add(dm.initialScrapsChallengeTypesDM, "EV01_C1_SCRAPS", new InitialScrapsChallengeTypeDM { id = "EV01_C1_SCRAPS", initialScraps = 300 });
		dm.challengesDM["EV01_C1"].challengeTypeReferencesDM = new[] { new ChallengeTypeReferenceDM { challengeTypeId = "EV01_C1_SCRAPS", challengeType = ChallengeType.INITIAL_SCRAPS } };
	}

	/// <summary>
	/// The challenge event's points rewards, a level of a challenge's points each day, and its help's
	/// pages: how to play, and how to get the main reward.
	/// </summary>
	static void EventPointsAndHelp(ClientDataModel dm)
	{
		foreach (string day in new[] { "EV01_D1", "EV01_D2" })
		{
			Add(dm.eventPointsRewardDM, day, new EventPointsRewardDM { rewardLevelPoints = new[] { new EvenPointsRewardLevels { points = 100, rewardSetId = "EV01_BRONZE_RS" } } });
		}
		Add(dm.howToPlayEventPagesDM, "EV01_HELP_PLAY", new HowToPlayEventPageDM { id = "EV01_HELP_PLAY", order = 1, titleLocalizationKey = "EventHelp_Play_Title", contentTitleLocalizationKey = "EventHelp_Play_Title", contentLocalizationKey = "EventHelp_Play_Content" });
		Add(dm.howToPlayEventPagesDM, "EV01_HELP_REWARD", new HowToPlayEventPageDM { id = "EV01_HELP_REWARD", order = 2, titleLocalizationKey = "EventHelp_Reward_Title", contentTitleLocalizationKey = "EventHelp_Reward_Title", contentLocalizationKey = "EventHelp_Reward_Content" });
		dm.eventControlVarsDM.eventMainRewardHowToGetHelpPageId = "EV01_HELP_REWARD";
	}

	/// <summary>
	/// Trophies for reaching player ranks 2 and 3, in one category of the trophy screen.
	/// </summary>
	static void Achievements(ClientDataModel dm)
	{
		Add(dm.achievementCategoryDM, "ACH_RANK", new AchievementCategory { id = "ACH_RANK", categoryName = "Trophy_CategoryRank", sortIndex = 1 });
		Add(dm.playerRankAchievementDM, "ACH_RANK_02", new PlayerRankAchievementDM("ACH_RANK_02", 2) { category = "ACH_RANK", trophyType = TrophyType.BRONZE, active = true, isVisibleInCollection = true });
		Add(dm.playerRankAchievementDM, "ACH_RANK_03", new PlayerRankAchievementDM("ACH_RANK_03", 3) { category = "ACH_RANK", trophyType = TrophyType.SILVER, active = true, isVisibleInCollection = true });
	}

	/// <summary>
	/// One interstitial for players whose champions are past level 0 (so not before the tutorial hands
	/// them), shown once a day, three times at most.
	/// </summary>
	static void Promotions(ClientDataModel dm)
	{
		Add(dm.promotionsDM, "PROMO_01", new PromotionDM { id = "PROMO_01", assetName = "Promotions/PROMO_01.prefab", priority = 1, minLvl = 1, maxLvl = dm.entitiesControlVarsDM.heroesMaxLevel, maxTimes = 3, frequency = 24 * 60 * 60 * 1000L });
	}

	/// <summary>
	/// The dynamic tutorials: the home screen's profile button's the first time, in two pages; the
	/// migration tutorial's intro, in one; and the rate-the-app prompt.
	/// </summary>
	static void Tutorials(ClientDataModel dm)
	{
		Add(dm.dynamicTutorialsDM, MainMenuController.dynamicTutorialId, new DynamicTutorialsDM
		{
			id = MainMenuController.dynamicTutorialId,
			popups = new[]
			{
				new AssetBundleDataDM { assetName = "Tutorials/" + MainMenuController.dynamicTutorialId + "_1.prefab" },
				new AssetBundleDataDM { assetName = "Tutorials/" + MainMenuController.dynamicTutorialId + "_2.prefab" }
			}
		});
		// The rate-the-app prompt, after the first world's first mission.
		Add(dm.dynamicTutorialsDM, "RATE_APP_01", new DynamicTutorialsDM
		{
			id = "RATE_APP_01",
			groupKey = "rateThisApp",
			lightside_missionId = "C01W01M01",
			popups = new[] { new AssetBundleDataDM { assetName = "Tutorials/RATE_APP_01.prefab" } }
		});
		// The migration tutorial's one intro page, before its play-or-skip prompt.
		Add(dm.dynamicTutorialsDM, "DT_MigrationTutorial", new DynamicTutorialsDM
		{
			id = "DT_MigrationTutorial",
			popups = new[] { new AssetBundleDataDM { assetName = "Tutorials/DT_MigrationTutorial_1.prefab" } }
		});
	}

	/// <summary>
	/// The local notifications scheduled when the game goes to the background: a retention message a
	/// day after registering, and the energy refill.
	/// </summary>
	static void Retention(ClientDataModel dm)
	{
		dm.retentionMessageDM[1] = Filled(new RetentionMessageDM(1, 24, "Retention_Day1", string.Empty, 0));
		Add(dm.featuresDM, "ENERGY_REFILL", new FeatureDM { id = "ENERGY_REFILL", featureType = FeatureType.ENERGY_REFILL_NOTIFICATION, minimumBinaryVersion = "1.0", enablediOS = true, enabledAndroid = true, enabledAmazon = true });
	}

	/// <summary>
	/// The game's credits: one page that fades in and out, then one section that scrolls.
	/// </summary>
	static void Credits(ClientDataModel dm)
	{
		dm.creditsFirstContentsDM[1] = new CreditsTitleAndTextDM { sortIndex = 1, titleLocKey = "Credits_Title", contentText = "The game's team" };
		dm.creditsScrollObjectsDM[1] = new CreditsTitleAndContentsDM
		{
			sortIndex = 1,
			mainTitleLocKey = "Credits_Thanks",
			contents = new[] { new CreditsTitleAndTextDM { sortIndex = 1, titleLocKey = "Credits_Players", contentText = "Everyone who plays" } }
		};
	}

	/// <summary>
	/// The revive offered after a lost mission: three lives back for the hard currency.
	/// </summary>
	static void Revives(ClientDataModel dm)
	{
		dm.missionRevivesDM[1] = Filled(new MissionReviveDM { sortIndex = 1, currencyId = KnownCurrency.asc.ToString(), price = 10, countdownTime = 10, defensePoints = 3, hpRestorePercentage = 0.5f, skillId = string.Empty });
	}

	/// <summary>
	/// The home screen's banners: the store's special tab, the hard currency's purchase popup and a
	/// web page.
	/// </summary>
	static void PromoBanners(ClientDataModel dm)
	{
		Add(dm.promoBannersDM, "PB_SPECIAL", new PromoBannerDM { id = "PB_SPECIAL", indexOrder = 1, assetName = "Banners/PB_SPECIAL.prefab", offerCategory = OfferCategory.SPECIAL });
		Add(dm.promoBannersDM, "PB_ASC", new PromoBannerDM { id = "PB_ASC", indexOrder = 2, assetName = "Banners/PB_ASC.prefab", offerCategory = OfferCategory.HARD_CURRENCY });
		Add(dm.promoBannersDM, "PB_NEWS", new PromoBannerDM { id = "PB_NEWS", indexOrder = 3, assetName = "Banners/PB_NEWS.prefab", webViewURL = "https://example.com/news" });
	}

	/// <summary>
	/// What battles read beyond their missions and entities: a stun and a burn (damage over time);
	/// the light-side champion's skill, which burns every enemy; the towers' upgrades, which the first
	/// world's light-side mission unlocks, and an element of its map that stuns everyone on the map
	/// once tapped twice; and a mission that can be lost, the first world's dark-side one, with fewer
	/// lives than its waves have enemies.
	/// </summary>
	static void Battles(ClientDataModel dm)
	{
		Add(dm.effectsDM, "E_STUN", new EffectDM { id = "E_STUN", effectType = EffectType.STUN_STATUS });
		Add(dm.statusesDM, "STATUS_STUN", new StatusDM { id = "STATUS_STUN", duration = 2, effectId = "E_STUN" });
		Add(dm.ammountsDM, "A_BURN", new AmountDM { id = "A_BURN", value = 30, amountType = AmountType.QUANTITY });
		Add(dm.effectsDM, "E_BURN", new EffectDM { id = "E_BURN", effectType = EffectType.DOT_STATUS, amountIds = new[] { "A_BURN" } });
		Add(dm.statusesDM, "STATUS_BURN", new StatusDM { id = "STATUS_BURN", duration = 3, effectId = "E_BURN" });

		Add(dm.effectsDM, "E_APPLY_BURN", new EffectDM { id = "E_APPLY_BURN", effectType = EffectType.APPLY_STATUS, accuracy = 1, statusIds = new[] { "STATUS_BURN" } });
		Add(dm.skillScopesDM, "SS_ENEMIES", new SkillScopeDM { id = "SS_ENEMIES", skillScopeType = SkillScopeType.GLOBAL, skillScopeTeam = SkillScopeTeam.OPPOSITE_TEAM });
		Add(dm.skillsDM, "S_BURN", new SkillDM { id = "S_BURN", skillApplyMethod = SkillApplyMethod.AUTO, effectIds = new[] { "E_APPLY_BURN" }, skillTriggerId = "ST_MANUAL", skillScopeId = "SS_ENEMIES" });

		// A map element is on no team: its skill reaches everyone on the map.
		Add(dm.effectsDM, "E_APPLY_STUN", new EffectDM { id = "E_APPLY_STUN", effectType = EffectType.APPLY_STATUS, accuracy = 1, statusIds = new[] { "STATUS_STUN" } });
		Add(dm.skillScopesDM, "SS_ALL", new SkillScopeDM { id = "SS_ALL", skillScopeType = SkillScopeType.GLOBAL, skillScopeTeam = SkillScopeTeam.ALL });
		Add(dm.skillsDM, "S_STUN", new SkillDM { id = "S_STUN", skillApplyMethod = SkillApplyMethod.AUTO, effectIds = new[] { "E_APPLY_STUN" }, skillTriggerId = "ST_MANUAL", skillScopeId = "SS_ALL" });
		dm.towersUnlockedByMissionDM["C01W01M01"].towerIds = dm.towersDM.Keys.ToArray();
		Add(dm.interactiveElementsDM, "C01W01M01_IE1", new InteractiveElementDM
		{
			id = "C01W01M01_IE1",
			assetName = "Maps/C01W01M01_IE1.prefab",
			interactiveElementTrigger = InteractiveElementTrigger.TAP,
			amount = 2,
			skillId = "S_STUN",
			timeToReload = 5
		});

		MissionDM lost = dm.missionsDM["C01W01M02"];
		lost.defensePoints = 3;
		lost.twoStarsRatingCondition = 1;
		lost.threeStarsRatingCondition = 2;
	}

	/// <summary>
	/// An arena event, switched on by its feature on the App Store's devices, where the challenge's is
	/// off (the event manager prefers a challenge wherever one is on): one day of a hundred years from
	/// 2024-01-01, as the challenge's current day; its arena, on the light side, with one wave of the
	/// bronze bracket and one enemy group.
	/// </summary>
	static void Arena(ClientDataModel dm)
	{
		long dayDurationSeconds = 100L * 365 * 24 * 3600;
		dm.featuresDM["EV01"].enablediOS = false;
		Add(dm.featuresDM, "AR01", new FeatureDM { id = "AR01", featureType = FeatureType.ARENA, minimumBinaryVersion = "1.0", enablediOS = true });
		Add(dm.arenaEventsDM, "AR01", new SWTDEventDM
		{
			id = "AR01",
			sWTDEventType = SWTDEventType.ARENA,
			startTimeTs = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds(),
			endTimeTs = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds() + dayDurationSeconds * 1000,
			dayDurationSeconds = dayDurationSeconds,
			free_CurrencyId = KnownCurrency.softCurrency.ToString(),
			paid_CurrencyId = KnownCurrency.asc.ToString()
		});
		Add(dm.arenaEventDaysDM, "AR01_D1", new EventDayDM { id = "AR01_D1", eventId = "AR01", order = 1 });
		Add(dm.arenasDM, "AR01_ARENA", new ArenaDM
		{
			id = "AR01_ARENA",
			forceSide = ForceSide.LIGHT_SIDE,
			faction = Faction.REBELS,
			currentBracket = Bracket.BRONZE,
			worldId = "C01W01",
			assetName = "Maps/AR01_ARENA.prefab",
			previewAssetName = "Maps/AR01_ARENA_preview"
		});
		Add(dm.arenaWaveConfigsDM, "AR01_W1", new ArenaWaveDM { bracket = Bracket.BRONZE, enemyLevel = 1, specialWaveEnemyLevel = 1 });
		Add(dm.arenaEnemyGroupsDM, "AR01_G1", new ArenaEnemyGroupDM { spawnDelay = 1, arenaEnemyChunks = new[] { new EnemyChunkDM { enemyId = "E_TROOPER", enemyAmount = 3 } } });
		// The arena's towers: a ranged one, built on the first spot, for a while at a time.
		Add(dm.towerSetupsDM, "AR01_TOWERS", new TowerSetupDM { id = "AR01_TOWERS", weight = 1, towerSetupDetails = new[] { new ArenaTowerSetupDetail { towerId = "T_RANGE1", towerCost = 50, activeTime = 30, towerSpotId = "towerPoint0" } } });
		Add(dm.arenaEventScreensDM, "planetSelection", new AssetScreen2DM { id = "planetSelection", assetName = "Events/AR01_planetSelection.prefab" });
	}

	/// <summary>
	/// A store offer of the tab, in its place there, for its prices, and its reward set of the one reward.
	/// </summary>
	static void StoreOffer(ClientDataModel dm, string id, OfferCategory category, int sortIndex, string assetName, RewardItem reward, params CurrencyAlternativeDM[] prices)
	{
		Add(dm.storeRewardsDM, id + "_RS", new RewardSetDM { id = id + "_RS", rewardItems = new[] { reward } });
		Add(dm.storeDM, id, new StoreOfferDM
		{
			id = id,
			rewardSetId = id + "_RS",
			offerCategory = category,
			forceSide = ForceSide.NONE,
			sortIndex = sortIndex,
			limitPerUser = 0,
			minPlayerRank = 0,
			maxPlayerRank = MaxRank,
			assetName = assetName,
			currencyAlternatives = prices
		});
	}

	static CurrencyAlternativeDM Price(string currencyId, int amount)
	{
		return new CurrencyAlternativeDM { currencyId = currencyId, amount = amount };
	}

	static RewardItem Reward(string currencyId, int amount)
	{
		return new RewardItem { rewardId = currencyId, rewardType = RewardType.CURRENCY, rewardAmount = amount };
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
