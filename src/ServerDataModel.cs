/*
 * Holds one complete model as a Thrift struct and moves it to and from a TProtocol stream. Most
 * members are dictionaries keyed by string. A few are keyed by int, by the RelicRarity enum or by
 * float, and the rest are single structs plus one array; each value type supplies its own Read and
 * Write, which this type calls once per entry. Read accepts incoming fields in any order,
 * dispatches on field ID and skips unknown IDs or mismatched wire types, while Write emits fields
 * in ascending ID order and ends with a Stop marker. Five members are optional: their property
 * setters raise a flag in the nested Isset struct, and Write emits them only when that flag is set
 * and the value is non-null.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Lets .NET runtime serialisation copy an instance as a whole, separately from the Thrift Read and
/// Write below. For that to succeed, every member type reached through the fields must also be
/// serialisable, and the nested Isset struct carries the same attribute.
/// </summary>
[Serializable]
public class ServerDataModel : TAbstractBase, TBase
{
  /// <summary>
  /// Backing store for field 4. Assign through the skillsDM property rather than this field,
  /// because only the property setter raises __isset.skillsDM. Write omits field 4 whenever that
  /// flag is false, even if this dictionary holds entries.
  /// </summary>
  private Dictionary<string, SkillDM> _skillsDM;
  /// <summary>
  /// Backing store for optional struct field 217, with the same rule as _skillsDM. Assign through
  /// rewardsGeneralConfigDM so that __isset.rewardsGeneralConfigDM is raised; otherwise Write
  /// leaves the struct out.
  /// </summary>
  private RewardsGeneralConfigDM _rewardsGeneralConfigDM;
  /// <summary>
  /// Backing store for optional map field 221, keyed by string. Assigning it directly bypasses
  /// __isset.preBuiltEntitiesDM and keeps the map out of Write's output.
  /// </summary>
  private Dictionary<string, PreBuiltEntityDM> _preBuiltEntitiesDM;
  /// <summary>
  /// Backing store for optional map field 223. Only the planetaryStarsAchievementDM setter raises
  /// its presence flag.
  /// </summary>
  private Dictionary<string, PlanetaryStarsAchievementDM> _planetaryStarsAchievementDM;
  /// <summary>
  /// Backing store for optional map field 229, string to RewardSetDM. Only the gachaRewardsDM
  /// setter raises its presence flag.
  /// </summary>
  private Dictionary<string, RewardSetDM> _gachaRewardsDM;

  /// <summary>
  /// Field 1, a single DataModelInfo struct and the first field Write emits. It is required on
  /// write: Write calls infoDM.Write with no null check, so a null here throws after the header for
  /// ID 1 is already on the stream.
  /// </summary>
  public DataModelInfo infoDM;

  /// <summary>
  /// Field 2, string keys to EnemyDM. Read replaces the whole dictionary whenever field 2 arrives.
  /// Write always emits it and reads its Count directly, so it must be non-null; an empty
  /// dictionary is accepted and writes a zero-length map.
  /// </summary>
  public Dictionary<string, EnemyDM> enemiesDM;

  /// <summary>
  /// Field 3, string keys to TowerDM. It is required on write like field 2, and every stored value
  /// must be non-null because Write calls that value's Write method for each entry.
  /// </summary>
  public Dictionary<string, TowerDM> towersDM;

  /// <summary>
  /// Optional field 4. Unlike the plain public fields, this property ties assignment to the
  /// presence flag, so a model read from a stream that carried field 4 will write it out again.
  /// </summary>
  public Dictionary<string, SkillDM> skillsDM
  {
    get
    {
      return _skillsDM;
    }
    set
    {
      // The flag is raised on every assignment, null included. Write still skips a null map
      // because it tests both the flag and the reference. Nothing in this type lowers the flag
      // once it has been raised.
      __isset.skillsDM = true;
      this._skillsDM = value;
    }
  }

  /// <summary>
  /// Field 6, string keys to CurrencyDM; required on write. Field IDs here are not contiguous, so a
  /// new member needs an ID distinct from every case label in Read, since C# rejects duplicate case
  /// labels.
  /// </summary>
  public Dictionary<string, CurrencyDM> currenciesDM;

  /// <summary>
  /// Field 8, string keys to LocalizationDM. Five other members hold the same value type under IDs
  /// 70, 71, 90, 160 and 1034. Each is read into its own dictionary, so entries never mix between
  /// them.
  /// </summary>
  public Dictionary<string, LocalizationDM> localizationsDM;

  /// <summary>
  /// Field 9, string keys to BinaryVersionDM; required on write, and Write dereferences it before
  /// looking at any entry.
  /// </summary>
  public Dictionary<string, BinaryVersionDM> binaryVersionsDM;

  /// <summary>
  /// Field 10, string keys to TimerDM; required on write.
  /// </summary>
  public Dictionary<string, TimerDM> timersDM;

  /// <summary>
  /// Field 11, string keys to FeatureDM; required on write.
  /// </summary>
  public Dictionary<string, FeatureDM> featuresDM;

  /// <summary>
  /// Field 12, string keys to MissionDM; required on write. It is separate from missionsInfoDM
  /// (1018) and missionsXPDM (1024), which are also keyed by string but hold other value types.
  /// </summary>
  public Dictionary<string, MissionDM> missionsDM;

  /// <summary>
  /// Field 13, string keys to WaveDM; required on write.
  /// </summary>
  public Dictionary<string, WaveDM> wavesDM;

  /// <summary>
  /// Field 14, string keys to SubwaveDM; required on write.
  /// </summary>
  public Dictionary<string, SubwaveDM> subWavesDM;

  /// <summary>
  /// Field 15, string keys to EnemyGroupDM; required on write.
  /// </summary>
  public Dictionary<string, EnemyGroupDM> enemyGroupsDM;

  /// <summary>
  /// Field 26, string keys to RelicDM. Fields 26, 27 and 28 share the RelicDM value type but are
  /// three independent dictionaries, so the same key may appear in more than one of them without
  /// conflict.
  /// </summary>
  public Dictionary<string, RelicDM> tDamageRelicDM;

  /// <summary>
  /// Field 27, string keys to RelicDM, read and written exactly like field 26 but into its own
  /// dictionary.
  /// </summary>
  public Dictionary<string, RelicDM> tASpeedRelicDM;

  /// <summary>
  /// Field 28, string keys to RelicDM, the third of the RelicDM maps beside fields 26 and 27.
  /// </summary>
  public Dictionary<string, RelicDM> tCChanceRelicDM;

  /// <summary>
  /// Field 33, string keys to SpawnEntityDM; required on write.
  /// </summary>
  public Dictionary<string, SpawnEntityDM> spawnsDM;

  /// <summary>
  /// Field 34, a single StoreControlVariablesDM struct rather than a map. Write dereferences it
  /// unconditionally, so it must be set before Write.
  /// </summary>
  public StoreControlVariablesDM storeControlVariables;

  /// <summary>
  /// Field 35, string keys to RewardSetDM. RewardSetDM is the value type of eleven maps in this
  /// model (IDs 35, 37, 123, 154, 157, 229, 1015, 1016, 1020, 1036, 1038), and each of them is a
  /// separate dictionary.
  /// </summary>
  public Dictionary<string, RewardSetDM> specialRewardsDM;

  /// <summary>
  /// Field 36, string keys to WorldDM; required on write.
  /// </summary>
  public Dictionary<string, WorldDM> worldsDM;

  /// <summary>
  /// Field 37, string keys to RewardSetDM, one of the eleven RewardSetDM maps listed at field 35.
  /// </summary>
  public Dictionary<string, RewardSetDM> storeRewardsDM;

  /// <summary>
  /// Field 38, keyed by the RelicRarity enum. On the wire the key is an I32: Write casts each enum
  /// value to int and Read casts the int back. Any int, whether the enum names it or not, therefore
  /// survives the round trip unchanged.
  /// </summary>
  public Dictionary<RelicRarity, RelicRarityDM> relicRaritiesDM;

  /// <summary>
  /// Field 70, string keys to LocalizationDM, kept apart from the other LocalizationDM maps.
  /// </summary>
  public Dictionary<string, LocalizationDM> heroLocalizationsDM;

  /// <summary>
  /// Field 71, string keys to LocalizationDM, kept apart from the other LocalizationDM maps.
  /// </summary>
  public Dictionary<string, LocalizationDM> relicLocalizationsDM;

  /// <summary>
  /// Field 90, string keys to LocalizationDM, kept apart from the other LocalizationDM maps.
  /// </summary>
  public Dictionary<string, LocalizationDM> retentionLocalizationsDM;

  /// <summary>
  /// Field 96, string keys to MissionDifficultyDM; required on write.
  /// </summary>
  public Dictionary<string, MissionDifficultyDM> missionDifficultiesDM;

  /// <summary>
  /// Field 97, a single EntitiesControlVarsDM struct; required on write, with no null check in
  /// Write.
  /// </summary>
  public EntitiesControlVarsDM entitiesControlVarsDM;

  /// <summary>
  /// Field 98, a single GeneralConfigDM struct; required on write. It is distinct from
  /// rewardsGeneralConfigDM, which is optional and tracked by a presence flag.
  /// </summary>
  public GeneralConfigDM generalConfigDM;

  /// <summary>
  /// Field 99, keyed by int and written as I32; required on write. Negative and zero keys are
  /// carried like any other int.
  /// </summary>
  public Dictionary<int, AssetBundleDM> assetBundlesDM;

  /// <summary>
  /// Field 105, keyed by float but sent as a Thrift double, because the protocol has no
  /// single-precision type. Read narrows each double key to float, so distinct doubles that round
  /// to the same float become one key, and the last one read wins.
  /// </summary>
  public Dictionary<float, MissionLivesPointsMultipliersDM> missionLivesPointsMultipliersDM;

  /// <summary>
  /// Field 106, a single MissionsControlVarsDM struct; required on write.
  /// </summary>
  public MissionsControlVarsDM missionsControlVarsDM;

  /// <summary>
  /// Field 108, the only list member: an array of PushMessagesDM whose element order is kept across
  /// Write and Read. It is required on write, and every element must be non-null.
  /// </summary>
  public PushMessagesDM[] pushMessagesDM;

  /// <summary>
  /// Field 109, string keys to EffectDM; required on write.
  /// </summary>
  public Dictionary<string, EffectDM> effectsDM;

  /// <summary>
  /// Field 110, string keys to SkillTriggerDM; required on write.
  /// </summary>
  public Dictionary<string, SkillTriggerDM> skillTriggersDM;

  /// <summary>
  /// Field 111, string keys to SkillScopeDM; required on write.
  /// </summary>
  public Dictionary<string, SkillScopeDM> skillScopesDM;

  /// <summary>
  /// Field 112, string keys to AmountDM; required on write. The member name is used as it stands,
  /// both here and as the field name Write sends.
  /// </summary>
  public Dictionary<string, AmountDM> ammountsDM;

  /// <summary>
  /// Field 113, string keys to AssetDefDM; required on write.
  /// </summary>
  public Dictionary<string, AssetDefDM> assetDefsDM;

  /// <summary>
  /// Field 115, string keys to KillAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, KillAchievementDM> killAchievementsDM;

  /// <summary>
  /// Field 118, string keys to MissionProgressAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, MissionProgressAchievementDM> missionProgressAchievementsDM;

  /// <summary>
  /// Field 119, string keys to CompositeAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, CompositeAchievementDM> compositeAchievementsDM;

  /// <summary>
  /// Field 123, string keys to RewardSetDM, one of the eleven RewardSetDM maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> achievementsRewardsDM;

  /// <summary>
  /// Field 136, string keys to EnergyAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, EnergyAchievementDM> energyAchievementsDM;

  /// <summary>
  /// Field 137, string keys to DifferentMissionsAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, DifferentMissionsAchievementDM> differentMissionsAchievementsDM;

  /// <summary>
  /// Field 138, string keys to ActionsAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, ActionsAchievementDM> actionsAchievementsDM;

  /// <summary>
  /// Field 139, string keys to LoginAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, LoginAchievementDM> loginAchievementsDM;

  /// <summary>
  /// Field 140, string keys to SoftCurrencyAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, SoftCurrencyAchievementDM> softCurrencyAchievementsDM;

  /// <summary>
  /// Field 146, string keys to TowerUpgradeAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, TowerUpgradeAchievementDM> towerUpgradeAchievementDM;

  /// <summary>
  /// Field 147, string keys to TowerPlacementAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, TowerPlacementAchievementDM> towerPlacementAchievementDM;

  /// <summary>
  /// Field 148, int keys (I32 on the wire) to RetentionMessageDM; required on write.
  /// </summary>
  public Dictionary<int, RetentionMessageDM> retentionMessageDM;

  /// <summary>
  /// Field 149, string keys to CollectionsAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, CollectionsAchievementDM> collectionsAchievementDM;

  /// <summary>
  /// Field 150, string keys to TowersUnlockedByMissionDM; required on write.
  /// </summary>
  public Dictionary<string, TowersUnlockedByMissionDM> towersUnlockedByMissionDM;

  /// <summary>
  /// Field 154, string keys to RewardSetDM, one of the eleven RewardSetDM maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> retentionRewardsDM;

  /// <summary>
  /// Field 156, string keys to BatchRewardListDM. It is a different value type from batchRewardsDM
  /// at field 157, which holds RewardSetDM.
  /// </summary>
  public Dictionary<string, BatchRewardListDM> batchRewardListsDM;

  /// <summary>
  /// Field 157, string keys to RewardSetDM; required on write.
  /// </summary>
  public Dictionary<string, RewardSetDM> batchRewardsDM;

  /// <summary>
  /// Field 160, string keys to LocalizationDM, kept apart from the other LocalizationDM maps.
  /// </summary>
  public Dictionary<string, LocalizationDM> dynamicTutorialLocalizationsDM;

  /// <summary>
  /// Field 161, string keys to DynamicTutorialsDM; required on write.
  /// </summary>
  public Dictionary<string, DynamicTutorialsDM> dynamicTutorialsDM;

  /// <summary>
  /// Field 162, string keys to PlayerRankAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, PlayerRankAchievementDM> playerRankAchievementDM;

  /// <summary>
  /// Field 163, string keys to PointsMultiplierDM; required on write. It is unrelated on the wire
  /// to field 105, which has float keys.
  /// </summary>
  public Dictionary<string, PointsMultiplierDM> pointsMultipliersDM;

  /// <summary>
  /// Field 204, string keys to AntiCheatTowerLevelDM. It is the last required field before the
  /// optional block at 217 to 229.
  /// </summary>
  public Dictionary<string, AntiCheatTowerLevelDM> antiCheatTowerLevelDM;

  /// <summary>
  /// Field 1000, string keys to ChampionXPItemDM. IDs from 1000 up form a block that Write emits
  /// last, in ascending order, after the optional fields.
  /// </summary>
  public Dictionary<string, ChampionXPItemDM> championXPItemsDM;

  /// <summary>
  /// Field 1001, string keys to AcceleratorDM; required on write.
  /// </summary>
  public Dictionary<string, AcceleratorDM> acceleratorsDM;

  /// <summary>
  /// Field 1002, string keys to ChampionDM; required on write.
  /// </summary>
  public Dictionary<string, ChampionDM> championsDM;

  /// <summary>
  /// Field 1003, keyed by string, unlike relicRaritiesDM, which uses enum keys; values are
  /// ChampionRarityDM. Required on write.
  /// </summary>
  public Dictionary<string, ChampionRarityDM> championRaritiesDM;

  /// <summary>
  /// Field 1004, string keys to PerkDM; required on write.
  /// </summary>
  public Dictionary<string, PerkDM> perksDM;

  /// <summary>
  /// Field 1005, string keys to GachaDM; required on write.
  /// </summary>
  public Dictionary<string, GachaDM> gachaDM;

  /// <summary>
  /// Field 1006, string keys to GachaLotDM. The same value type is also read into rouletteLotDM
  /// (1021) and raidLotDM (1037) as separate dictionaries.
  /// </summary>
  public Dictionary<string, GachaLotDM> gachaLotDM;

  /// <summary>
  /// Field 1007, string keys to ChampionXPRequirementDM; required on write.
  /// </summary>
  public Dictionary<string, ChampionXPRequirementDM> championsXPRequirementsDM;

  /// <summary>
  /// Field 1008, string keys to ChampionLuckIncreaseDM; required on write.
  /// </summary>
  public Dictionary<string, ChampionLuckIncreaseDM> championsLuckIncreaseDM;

  /// <summary>
  /// Field 1009, string keys to ActivePerksAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, ActivePerksAchievementDM> activePerksAchievementsDM;

  /// <summary>
  /// Field 1010, string keys to ChampionPromotesAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, ChampionPromotesAchievementDM> championPromotesAchievementsDM;

  /// <summary>
  /// Field 1011, int keys (I32 on the wire) to MissionReviveDM; required on write.
  /// </summary>
  public Dictionary<int, MissionReviveDM> missionRevivesDM;

  /// <summary>
  /// Field 1012, string keys to TaskDM; required on write.
  /// </summary>
  public Dictionary<string, TaskDM> tasksDM;

  /// <summary>
  /// Field 1013, string keys to StoreOfferDM; required on write.
  /// </summary>
  public Dictionary<string, StoreOfferDM> storeDM;

  /// <summary>
  /// Field 1014, string keys to DailyStoreOfferDM; required on write.
  /// </summary>
  public Dictionary<string, DailyStoreOfferDM> dailyStoreDM;

  /// <summary>
  /// Field 1015, string keys to RewardSetDM, one of the eleven RewardSetDM maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> taskRewardSetsDM;

  /// <summary>
  /// Field 1016, string keys to RewardSetDM, one of the eleven RewardSetDM maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> missionRewardSetsDM;

  /// <summary>
  /// Field 1017, string keys to PlayerRankRequirementDM; required on write.
  /// </summary>
  public Dictionary<string, PlayerRankRequirementDM> playerRankRequirementsDM;

  /// <summary>
  /// Field 1018, string keys to MissionInfoDM; required on write.
  /// </summary>
  public Dictionary<string, MissionInfoDM> missionsInfoDM;

  /// <summary>
  /// Field 1019, string keys to RouletteChanceSetDM; required on write.
  /// </summary>
  public Dictionary<string, RouletteChanceSetDM> rouletteChanceSetsDM;

  /// <summary>
  /// Field 1020, string keys to RewardSetDM, one of the eleven RewardSetDM maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> rouletteRewardSetsDM;

  /// <summary>
  /// Field 1021, string keys to GachaLotDM, sharing its value type with fields 1006 and 1037.
  /// </summary>
  public Dictionary<string, GachaLotDM> rouletteLotDM;

  /// <summary>
  /// Field 1022, string keys to SpecificPerkListAchievementDM. The member name differs from its
  /// value type's name, and Write sends the member name.
  /// </summary>
  public Dictionary<string, SpecificPerkListAchievementDM> specificPerkListDM;

  /// <summary>
  /// Field 1023, string keys to RankXPItemDM; required on write.
  /// </summary>
  public Dictionary<string, RankXPItemDM> rankXPItemsDM;

  /// <summary>
  /// Field 1024, string keys to MissionXPDM; required on write.
  /// </summary>
  public Dictionary<string, MissionXPDM> missionsXPDM;

  /// <summary>
  /// Field 1025, string keys to ChampionLevelAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, ChampionLevelAchievementDM> championLevelAchievementsDM;

  /// <summary>
  /// Field 1026, string keys to TutorialChampionUnlockDM; required on write.
  /// </summary>
  public Dictionary<string, TutorialChampionUnlockDM> tutorialChampionUnlockDM;

  /// <summary>
  /// Field 1027, int keys (I32 on the wire) to MigrationTowerLevelDM; required on write.
  /// </summary>
  public Dictionary<int, MigrationTowerLevelDM> migrationTowerLevelDM;

  /// <summary>
  /// Field 1028, string keys to MigrationConsumableDM; required on write.
  /// </summary>
  public Dictionary<string, MigrationConsumableDM> migrationConsumablesDM;

  /// <summary>
  /// Field 1029, keyed by the RelicRarity enum like field 38, with the same int cast on both sides,
  /// but holding MigrationRelicDM values.
  /// </summary>
  public Dictionary<RelicRarity, MigrationRelicDM> migrationRelicsDM;

  /// <summary>
  /// Field 1030, string keys to MigrationEventHeroDM; required on write.
  /// </summary>
  public Dictionary<string, MigrationEventHeroDM> migrationEventHeroesDM;

  /// <summary>
  /// Field 1031, string keys to MigrationDuplicatedHeroDM; required on write.
  /// </summary>
  public Dictionary<string, MigrationDuplicatedHeroDM> migrationDuplicatedHeroesDM;

  /// <summary>
  /// Field 1032, string keys to MigrationWorldRelicCompensationDM; required on write.
  /// </summary>
  public Dictionary<string, MigrationWorldRelicCompensationDM> migrationWorldRelicCompensationsDM;

  /// <summary>
  /// Field 1033, string keys to MigrationRelicSwapDM; required on write.
  /// </summary>
  public Dictionary<string, MigrationRelicSwapDM> migrationRelicSwapDM;

  /// <summary>
  /// Field 1034, string keys to LocalizationDM, the last of the LocalizationDM maps.
  /// </summary>
  public Dictionary<string, LocalizationDM> perkLocalizationsDM;

  /// <summary>
  /// Field 1035, string keys to GachaBoxDM; required on write.
  /// </summary>
  public Dictionary<string, GachaBoxDM> gachaBoxDM;

  /// <summary>
  /// Field 1036, string keys to RewardSetDM, one of the eleven RewardSetDM maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> boxGachaRewardsDM;

  /// <summary>
  /// Field 1037, string keys to GachaLotDM, sharing its value type with fields 1006 and 1021.
  /// </summary>
  public Dictionary<string, GachaLotDM> raidLotDM;

  /// <summary>
  /// Field 1038, string keys to RewardSetDM, the last of the eleven RewardSetDM maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> raidRewardSetsDM;

  /// <summary>
  /// Field 1039, string keys to RaidAchievementDM; required on write.
  /// </summary>
  public Dictionary<string, RaidAchievementDM> raidAchievementsDM;

  /// <summary>
  /// Field 1040, string keys to StepUpStoreOfferDM; required on write.
  /// </summary>
  public Dictionary<string, StepUpStoreOfferDM> stepUpStoreOffersDM;

  /// <summary>
  /// Field 1041, string keys to TaskAchievementDM. It has the highest ID, so Write emits it just
  /// before the Stop marker.
  /// </summary>
  public Dictionary<string, TaskAchievementDM> taskAchievementsDM;

  /// <summary>
  /// Presence flags for the five optional members. Because it is a struct field, every flag starts
  /// false and is set only by the optional properties' setters. Read raises the flags indirectly,
  /// because it assigns those members through the properties.
  /// </summary>
  public Isset __isset;

  /// <summary>
  /// Optional struct field 217. Read assigns it through this property, so a model read from a
  /// stream that carried field 217 will write it again.
  /// </summary>
  public RewardsGeneralConfigDM rewardsGeneralConfigDM
  {
    get
    {
      return _rewardsGeneralConfigDM;
    }
    set
    {
      // Raised even when the value is null; Write checks the flag and the reference together, so
      // null is still left out.
      __isset.rewardsGeneralConfigDM = true;
      this._rewardsGeneralConfigDM = value;
    }
  }

  /// <summary>
  /// Optional map field 221, string keys to PreBuiltEntityDM, with the flag-on-set behaviour shared
  /// by the other optional properties.
  /// </summary>
  public Dictionary<string, PreBuiltEntityDM> preBuiltEntitiesDM
  {
    get
    {
      return _preBuiltEntitiesDM;
    }
    set
    {
      // Setting the flag before storing the value makes no difference here, because both steps
      // complete before any caller can observe them.
      __isset.preBuiltEntitiesDM = true;
      this._preBuiltEntitiesDM = value;
    }
  }

  /// <summary>
  /// Optional map field 223, string keys to PlanetaryStarsAchievementDM.
  /// </summary>
  public Dictionary<string, PlanetaryStarsAchievementDM> planetaryStarsAchievementDM
  {
    get
    {
      return _planetaryStarsAchievementDM;
    }
    set
    {
      // Once raised, this flag stays true even if the property is later set to null; Write then
      // skips the field because of the null check.
      __isset.planetaryStarsAchievementDM = true;
      this._planetaryStarsAchievementDM = value;
    }
  }

  /// <summary>
  /// Optional map field 229, string keys to RewardSetDM. It is the only optional member whose value
  /// type is shared with required maps.
  /// </summary>
  public Dictionary<string, RewardSetDM> gachaRewardsDM
  {
    get
    {
      return _gachaRewardsDM;
    }
    set
    {
      // Marks field 229 present; Write emits it only if the dictionary is also non-null.
      __isset.gachaRewardsDM = true;
      this._gachaRewardsDM = value;
    }
  }

  /// <summary>
  /// Leaves every member null and every Isset flag false. An instance built this way must be filled
  /// by Read or by assignment before Write, because Write dereferences each required member.
  /// </summary>
  public ServerDataModel() {
  }

  /// <summary>
  /// Assigns every member except the five optional ones (skillsDM, rewardsGeneralConfigDM,
  /// preBuiltEntitiesDM, planetaryStarsAchievementDM, gachaRewardsDM). Those stay unset, and Write
  /// omits them until their properties are assigned. The arguments are stored by reference, so
  /// later changes to a passed dictionary or array show up in this object. Chaining to this() runs
  /// the empty default constructor first.
  /// </summary>
  public ServerDataModel(DataModelInfo infoDM, Dictionary<string, EnemyDM> enemiesDM, Dictionary<string, TowerDM> towersDM, Dictionary<string, CurrencyDM> currenciesDM, Dictionary<string, LocalizationDM> localizationsDM, Dictionary<string, BinaryVersionDM> binaryVersionsDM, Dictionary<string, TimerDM> timersDM, Dictionary<string, FeatureDM> featuresDM, Dictionary<string, MissionDM> missionsDM, Dictionary<string, WaveDM> wavesDM, Dictionary<string, SubwaveDM> subWavesDM, Dictionary<string, EnemyGroupDM> enemyGroupsDM, Dictionary<string, RelicDM> tDamageRelicDM, Dictionary<string, RelicDM> tASpeedRelicDM, Dictionary<string, RelicDM> tCChanceRelicDM, Dictionary<string, SpawnEntityDM> spawnsDM, StoreControlVariablesDM storeControlVariables, Dictionary<string, RewardSetDM> specialRewardsDM, Dictionary<string, WorldDM> worldsDM, Dictionary<string, RewardSetDM> storeRewardsDM, Dictionary<RelicRarity, RelicRarityDM> relicRaritiesDM, Dictionary<string, LocalizationDM> heroLocalizationsDM, Dictionary<string, LocalizationDM> relicLocalizationsDM, Dictionary<string, LocalizationDM> retentionLocalizationsDM, Dictionary<string, MissionDifficultyDM> missionDifficultiesDM, EntitiesControlVarsDM entitiesControlVarsDM, GeneralConfigDM generalConfigDM, Dictionary<int, AssetBundleDM> assetBundlesDM, Dictionary<float, MissionLivesPointsMultipliersDM> missionLivesPointsMultipliersDM, MissionsControlVarsDM missionsControlVarsDM, PushMessagesDM[] pushMessagesDM, Dictionary<string, EffectDM> effectsDM, Dictionary<string, SkillTriggerDM> skillTriggersDM, Dictionary<string, SkillScopeDM> skillScopesDM, Dictionary<string, AmountDM> ammountsDM, Dictionary<string, AssetDefDM> assetDefsDM, Dictionary<string, KillAchievementDM> killAchievementsDM, Dictionary<string, MissionProgressAchievementDM> missionProgressAchievementsDM, Dictionary<string, CompositeAchievementDM> compositeAchievementsDM, Dictionary<string, RewardSetDM> achievementsRewardsDM, Dictionary<string, EnergyAchievementDM> energyAchievementsDM, Dictionary<string, DifferentMissionsAchievementDM> differentMissionsAchievementsDM, Dictionary<string, ActionsAchievementDM> actionsAchievementsDM, Dictionary<string, LoginAchievementDM> loginAchievementsDM, Dictionary<string, SoftCurrencyAchievementDM> softCurrencyAchievementsDM, Dictionary<string, TowerUpgradeAchievementDM> towerUpgradeAchievementDM, Dictionary<string, TowerPlacementAchievementDM> towerPlacementAchievementDM, Dictionary<int, RetentionMessageDM> retentionMessageDM, Dictionary<string, CollectionsAchievementDM> collectionsAchievementDM, Dictionary<string, TowersUnlockedByMissionDM> towersUnlockedByMissionDM, Dictionary<string, RewardSetDM> retentionRewardsDM, Dictionary<string, BatchRewardListDM> batchRewardListsDM, Dictionary<string, RewardSetDM> batchRewardsDM, Dictionary<string, LocalizationDM> dynamicTutorialLocalizationsDM, Dictionary<string, DynamicTutorialsDM> dynamicTutorialsDM, Dictionary<string, PlayerRankAchievementDM> playerRankAchievementDM, Dictionary<string, PointsMultiplierDM> pointsMultipliersDM, Dictionary<string, AntiCheatTowerLevelDM> antiCheatTowerLevelDM, Dictionary<string, ChampionXPItemDM> championXPItemsDM, Dictionary<string, AcceleratorDM> acceleratorsDM, Dictionary<string, ChampionDM> championsDM, Dictionary<string, ChampionRarityDM> championRaritiesDM, Dictionary<string, PerkDM> perksDM, Dictionary<string, GachaDM> gachaDM, Dictionary<string, GachaLotDM> gachaLotDM, Dictionary<string, ChampionXPRequirementDM> championsXPRequirementsDM, Dictionary<string, ChampionLuckIncreaseDM> championsLuckIncreaseDM, Dictionary<string, ActivePerksAchievementDM> activePerksAchievementsDM, Dictionary<string, ChampionPromotesAchievementDM> championPromotesAchievementsDM, Dictionary<int, MissionReviveDM> missionRevivesDM, Dictionary<string, TaskDM> tasksDM, Dictionary<string, StoreOfferDM> storeDM, Dictionary<string, DailyStoreOfferDM> dailyStoreDM, Dictionary<string, RewardSetDM> taskRewardSetsDM, Dictionary<string, RewardSetDM> missionRewardSetsDM, Dictionary<string, PlayerRankRequirementDM> playerRankRequirementsDM, Dictionary<string, MissionInfoDM> missionsInfoDM, Dictionary<string, RouletteChanceSetDM> rouletteChanceSetsDM, Dictionary<string, RewardSetDM> rouletteRewardSetsDM, Dictionary<string, GachaLotDM> rouletteLotDM, Dictionary<string, SpecificPerkListAchievementDM> specificPerkListDM, Dictionary<string, RankXPItemDM> rankXPItemsDM, Dictionary<string, MissionXPDM> missionsXPDM, Dictionary<string, ChampionLevelAchievementDM> championLevelAchievementsDM, Dictionary<string, TutorialChampionUnlockDM> tutorialChampionUnlockDM, Dictionary<int, MigrationTowerLevelDM> migrationTowerLevelDM, Dictionary<string, MigrationConsumableDM> migrationConsumablesDM, Dictionary<RelicRarity, MigrationRelicDM> migrationRelicsDM, Dictionary<string, MigrationEventHeroDM> migrationEventHeroesDM, Dictionary<string, MigrationDuplicatedHeroDM> migrationDuplicatedHeroesDM, Dictionary<string, MigrationWorldRelicCompensationDM> migrationWorldRelicCompensationsDM, Dictionary<string, MigrationRelicSwapDM> migrationRelicSwapDM, Dictionary<string, LocalizationDM> perkLocalizationsDM, Dictionary<string, GachaBoxDM> gachaBoxDM, Dictionary<string, RewardSetDM> boxGachaRewardsDM, Dictionary<string, GachaLotDM> raidLotDM, Dictionary<string, RewardSetDM> raidRewardSetsDM, Dictionary<string, RaidAchievementDM> raidAchievementsDM, Dictionary<string, StepUpStoreOfferDM> stepUpStoreOffersDM, Dictionary<string, TaskAchievementDM> taskAchievementsDM) : this() {
    this.infoDM = infoDM;
    this.enemiesDM = enemiesDM;
    this.towersDM = towersDM;
    this.currenciesDM = currenciesDM;
    this.localizationsDM = localizationsDM;
    this.binaryVersionsDM = binaryVersionsDM;
    this.timersDM = timersDM;
    this.featuresDM = featuresDM;
    this.missionsDM = missionsDM;
    this.wavesDM = wavesDM;
    this.subWavesDM = subWavesDM;
    this.enemyGroupsDM = enemyGroupsDM;
    this.tDamageRelicDM = tDamageRelicDM;
    this.tASpeedRelicDM = tASpeedRelicDM;
    this.tCChanceRelicDM = tCChanceRelicDM;
    this.spawnsDM = spawnsDM;
    this.storeControlVariables = storeControlVariables;
    this.specialRewardsDM = specialRewardsDM;
    this.worldsDM = worldsDM;
    this.storeRewardsDM = storeRewardsDM;
    this.relicRaritiesDM = relicRaritiesDM;
    this.heroLocalizationsDM = heroLocalizationsDM;
    this.relicLocalizationsDM = relicLocalizationsDM;
    this.retentionLocalizationsDM = retentionLocalizationsDM;
    this.missionDifficultiesDM = missionDifficultiesDM;
    this.entitiesControlVarsDM = entitiesControlVarsDM;
    this.generalConfigDM = generalConfigDM;
    this.assetBundlesDM = assetBundlesDM;
    this.missionLivesPointsMultipliersDM = missionLivesPointsMultipliersDM;
    this.missionsControlVarsDM = missionsControlVarsDM;
    this.pushMessagesDM = pushMessagesDM;
    this.effectsDM = effectsDM;
    this.skillTriggersDM = skillTriggersDM;
    this.skillScopesDM = skillScopesDM;
    this.ammountsDM = ammountsDM;
    this.assetDefsDM = assetDefsDM;
    this.killAchievementsDM = killAchievementsDM;
    this.missionProgressAchievementsDM = missionProgressAchievementsDM;
    this.compositeAchievementsDM = compositeAchievementsDM;
    this.achievementsRewardsDM = achievementsRewardsDM;
    this.energyAchievementsDM = energyAchievementsDM;
    this.differentMissionsAchievementsDM = differentMissionsAchievementsDM;
    this.actionsAchievementsDM = actionsAchievementsDM;
    this.loginAchievementsDM = loginAchievementsDM;
    this.softCurrencyAchievementsDM = softCurrencyAchievementsDM;
    this.towerUpgradeAchievementDM = towerUpgradeAchievementDM;
    this.towerPlacementAchievementDM = towerPlacementAchievementDM;
    this.retentionMessageDM = retentionMessageDM;
    this.collectionsAchievementDM = collectionsAchievementDM;
    this.towersUnlockedByMissionDM = towersUnlockedByMissionDM;
    this.retentionRewardsDM = retentionRewardsDM;
    this.batchRewardListsDM = batchRewardListsDM;
    this.batchRewardsDM = batchRewardsDM;
    this.dynamicTutorialLocalizationsDM = dynamicTutorialLocalizationsDM;
    this.dynamicTutorialsDM = dynamicTutorialsDM;
    this.playerRankAchievementDM = playerRankAchievementDM;
    this.pointsMultipliersDM = pointsMultipliersDM;
    this.antiCheatTowerLevelDM = antiCheatTowerLevelDM;
    this.championXPItemsDM = championXPItemsDM;
    this.acceleratorsDM = acceleratorsDM;
    this.championsDM = championsDM;
    this.championRaritiesDM = championRaritiesDM;
    this.perksDM = perksDM;
    this.gachaDM = gachaDM;
    this.gachaLotDM = gachaLotDM;
    this.championsXPRequirementsDM = championsXPRequirementsDM;
    this.championsLuckIncreaseDM = championsLuckIncreaseDM;
    this.activePerksAchievementsDM = activePerksAchievementsDM;
    this.championPromotesAchievementsDM = championPromotesAchievementsDM;
    this.missionRevivesDM = missionRevivesDM;
    this.tasksDM = tasksDM;
    this.storeDM = storeDM;
    this.dailyStoreDM = dailyStoreDM;
    this.taskRewardSetsDM = taskRewardSetsDM;
    this.missionRewardSetsDM = missionRewardSetsDM;
    this.playerRankRequirementsDM = playerRankRequirementsDM;
    this.missionsInfoDM = missionsInfoDM;
    this.rouletteChanceSetsDM = rouletteChanceSetsDM;
    this.rouletteRewardSetsDM = rouletteRewardSetsDM;
    this.rouletteLotDM = rouletteLotDM;
    this.specificPerkListDM = specificPerkListDM;
    this.rankXPItemsDM = rankXPItemsDM;
    this.missionsXPDM = missionsXPDM;
    this.championLevelAchievementsDM = championLevelAchievementsDM;
    this.tutorialChampionUnlockDM = tutorialChampionUnlockDM;
    this.migrationTowerLevelDM = migrationTowerLevelDM;
    this.migrationConsumablesDM = migrationConsumablesDM;
    this.migrationRelicsDM = migrationRelicsDM;
    this.migrationEventHeroesDM = migrationEventHeroesDM;
    this.migrationDuplicatedHeroesDM = migrationDuplicatedHeroesDM;
    this.migrationWorldRelicCompensationsDM = migrationWorldRelicCompensationsDM;
    this.migrationRelicSwapDM = migrationRelicSwapDM;
    this.perkLocalizationsDM = perkLocalizationsDM;
    this.gachaBoxDM = gachaBoxDM;
    this.boxGachaRewardsDM = boxGachaRewardsDM;
    this.raidLotDM = raidLotDM;
    this.raidRewardSetsDM = raidRewardSetsDM;
    this.raidAchievementsDM = raidAchievementsDM;
    this.stepUpStoreOffersDM = stepUpStoreOffersDM;
    this.taskAchievementsDM = taskAchievementsDM;
  }

  /// <summary>
  /// Fills this instance from iprot. Each recognised field replaces its member with a freshly built
  /// collection or struct, while members whose ID never appears keep their earlier value, so
  /// reusing an instance can mix old and new data. Read does not check that required members
  /// arrived; a missing one stays null and later makes Write throw.
  /// </summary>
  public void Read (TProtocol iprot)
  {
    // Opens the struct; it pairs with the ReadStructEnd after the loop, and the protocol expects
    // both.
    iprot.ReadStructBegin();
    // Loops once per field header until the Stop marker. Reading requires no particular field
    // order.
    while (true)
    {
      // The header carries the field's ID and wire type. The name is not used for dispatch, so
      // only the ID ties a wire field to a member.
      TField field = iprot.ReadFieldBegin();
      // The Stop type is the only way out of the loop. It matches the WriteFieldStop that Write
      // emits after its last field.
      if (field.Type == TType.Stop) { 
        break;
      }
      // Dispatches on field ID. Inside each case, the wire-type test guards against a field whose
      // ID matches but whose type does not; such a field is skipped instead of misread, which
      // keeps the stream aligned.
      switch (field.ID)
      {
        // Field 1 must arrive as a struct to be decoded into a fresh DataModelInfo.
        case 1:
          if (field.Type == TType.Struct) {
            infoDM = new DataModelInfo();
            // The nested Read consumes the struct up to its own Stop marker, leaving the stream
            // positioned for this struct's ReadFieldEnd.
            infoDM.Read(iprot);
          } else { 
            // Skip consumes the entire value of whatever type arrived, including nested
            // containers, so the next ReadFieldBegin lands on the following field header.
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 2:
          // Field 2 is accepted only as a map. A list or struct with ID 2 is skipped, and
          // enemiesDM keeps its previous value.
          if (field.Type == TType.Map) {
            {
              // The map header gives the entry count, and the loop reads exactly that many key and
              // value pairs. A count of 0 yields an empty dictionary rather than null.
              TMap _map214 = iprot.ReadMapBegin();
              // A new dictionary replaces any earlier one, so entries from a previous Read do not
              // carry over into this field.
              enemiesDM = new Dictionary<string, EnemyDM>();
              for( int _i215 = 0; _i215 < _map214.Count; ++_i215)
              {
                string _key216;
                // Each entry gets its own value instance; reusing one object across iterations
                // would make every key share the last value read.
                EnemyDM _val217 = new EnemyDM();
                // The key is read before the value, matching Write's order of WriteString followed
                // by the value's Write.
                _key216 = iprot.ReadString();
                _val217.Read(iprot);
                // The indexer overwrites instead of throwing on duplicates. For example, entries
                // with keys "a", "b", "a" leave a dictionary with Count 2, holding the third
                // entry's value under "a".
                enemiesDM[_key216] = _val217;
              }
              // It closes the map; it is called after the loop even when the count was 0.
              iprot.ReadMapEnd();
            }
          } else { 
            // A mismatched type is skipped instead of failing the whole Read, so one bad field
            // does not abort decoding of the rest.
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 3:
          if (field.Type == TType.Map) {
            {
              TMap _map218 = iprot.ReadMapBegin();
              towersDM = new Dictionary<string, TowerDM>();
              for( int _i219 = 0; _i219 < _map218.Count; ++_i219)
              {
                string _key220;
                TowerDM _val221 = new TowerDM();
                _key220 = iprot.ReadString();
                _val221.Read(iprot);
                towersDM[_key220] = _val221;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 4:
          // Field 4 is the first optional member that Read meets.
          if (field.Type == TType.Map) {
            {
              TMap _map222 = iprot.ReadMapBegin();
              // This assignment goes through the skillsDM property, which raises __isset.skillsDM.
              // That is why a model read with field 4 present writes field 4 back out.
              skillsDM = new Dictionary<string, SkillDM>();
              for( int _i223 = 0; _i223 < _map222.Count; ++_i223)
              {
                string _key224;
                SkillDM _val225 = new SkillDM();
                _key224 = iprot.ReadString();
                _val225.Read(iprot);
                // Entries are added through the property getter, which returns the same dictionary
                // that was just assigned.
                skillsDM[_key224] = _val225;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 6:
          if (field.Type == TType.Map) {
            {
              TMap _map226 = iprot.ReadMapBegin();
              currenciesDM = new Dictionary<string, CurrencyDM>();
              for( int _i227 = 0; _i227 < _map226.Count; ++_i227)
              {
                string _key228;
                CurrencyDM _val229 = new CurrencyDM();
                _key228 = iprot.ReadString();
                _val229.Read(iprot);
                currenciesDM[_key228] = _val229;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 8:
          if (field.Type == TType.Map) {
            {
              TMap _map230 = iprot.ReadMapBegin();
              localizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i231 = 0; _i231 < _map230.Count; ++_i231)
              {
                string _key232;
                LocalizationDM _val233 = new LocalizationDM();
                _key232 = iprot.ReadString();
                _val233.Read(iprot);
                localizationsDM[_key232] = _val233;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 9:
          if (field.Type == TType.Map) {
            {
              TMap _map234 = iprot.ReadMapBegin();
              binaryVersionsDM = new Dictionary<string, BinaryVersionDM>();
              for( int _i235 = 0; _i235 < _map234.Count; ++_i235)
              {
                string _key236;
                BinaryVersionDM _val237 = new BinaryVersionDM();
                _key236 = iprot.ReadString();
                _val237.Read(iprot);
                binaryVersionsDM[_key236] = _val237;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 10:
          if (field.Type == TType.Map) {
            {
              TMap _map238 = iprot.ReadMapBegin();
              timersDM = new Dictionary<string, TimerDM>();
              for( int _i239 = 0; _i239 < _map238.Count; ++_i239)
              {
                string _key240;
                TimerDM _val241 = new TimerDM();
                _key240 = iprot.ReadString();
                _val241.Read(iprot);
                timersDM[_key240] = _val241;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 11:
          if (field.Type == TType.Map) {
            {
              TMap _map242 = iprot.ReadMapBegin();
              featuresDM = new Dictionary<string, FeatureDM>();
              for( int _i243 = 0; _i243 < _map242.Count; ++_i243)
              {
                string _key244;
                FeatureDM _val245 = new FeatureDM();
                _key244 = iprot.ReadString();
                _val245.Read(iprot);
                featuresDM[_key244] = _val245;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 12:
          if (field.Type == TType.Map) {
            {
              TMap _map246 = iprot.ReadMapBegin();
              missionsDM = new Dictionary<string, MissionDM>();
              for( int _i247 = 0; _i247 < _map246.Count; ++_i247)
              {
                string _key248;
                MissionDM _val249 = new MissionDM();
                _key248 = iprot.ReadString();
                _val249.Read(iprot);
                missionsDM[_key248] = _val249;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 13:
          if (field.Type == TType.Map) {
            {
              TMap _map250 = iprot.ReadMapBegin();
              wavesDM = new Dictionary<string, WaveDM>();
              for( int _i251 = 0; _i251 < _map250.Count; ++_i251)
              {
                string _key252;
                WaveDM _val253 = new WaveDM();
                _key252 = iprot.ReadString();
                _val253.Read(iprot);
                wavesDM[_key252] = _val253;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 14:
          if (field.Type == TType.Map) {
            {
              TMap _map254 = iprot.ReadMapBegin();
              subWavesDM = new Dictionary<string, SubwaveDM>();
              for( int _i255 = 0; _i255 < _map254.Count; ++_i255)
              {
                string _key256;
                SubwaveDM _val257 = new SubwaveDM();
                _key256 = iprot.ReadString();
                _val257.Read(iprot);
                subWavesDM[_key256] = _val257;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 15:
          if (field.Type == TType.Map) {
            {
              TMap _map258 = iprot.ReadMapBegin();
              enemyGroupsDM = new Dictionary<string, EnemyGroupDM>();
              for( int _i259 = 0; _i259 < _map258.Count; ++_i259)
              {
                string _key260;
                EnemyGroupDM _val261 = new EnemyGroupDM();
                _key260 = iprot.ReadString();
                _val261.Read(iprot);
                enemyGroupsDM[_key260] = _val261;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 26 decodes into its own new dictionary. Fields 27 and 28 follow the same steps
        // into separate dictionaries even though all three hold RelicDM.
        case 26:
          if (field.Type == TType.Map) {
            {
              TMap _map262 = iprot.ReadMapBegin();
              tDamageRelicDM = new Dictionary<string, RelicDM>();
              for( int _i263 = 0; _i263 < _map262.Count; ++_i263)
              {
                string _key264;
                RelicDM _val265 = new RelicDM();
                _key264 = iprot.ReadString();
                _val265.Read(iprot);
                tDamageRelicDM[_key264] = _val265;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 27:
          if (field.Type == TType.Map) {
            {
              TMap _map266 = iprot.ReadMapBegin();
              tASpeedRelicDM = new Dictionary<string, RelicDM>();
              for( int _i267 = 0; _i267 < _map266.Count; ++_i267)
              {
                string _key268;
                RelicDM _val269 = new RelicDM();
                _key268 = iprot.ReadString();
                _val269.Read(iprot);
                tASpeedRelicDM[_key268] = _val269;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 28:
          if (field.Type == TType.Map) {
            {
              TMap _map270 = iprot.ReadMapBegin();
              tCChanceRelicDM = new Dictionary<string, RelicDM>();
              for( int _i271 = 0; _i271 < _map270.Count; ++_i271)
              {
                string _key272;
                RelicDM _val273 = new RelicDM();
                _key272 = iprot.ReadString();
                _val273.Read(iprot);
                tCChanceRelicDM[_key272] = _val273;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 33:
          if (field.Type == TType.Map) {
            {
              TMap _map274 = iprot.ReadMapBegin();
              spawnsDM = new Dictionary<string, SpawnEntityDM>();
              for( int _i275 = 0; _i275 < _map274.Count; ++_i275)
              {
                string _key276;
                SpawnEntityDM _val277 = new SpawnEntityDM();
                _key276 = iprot.ReadString();
                _val277.Read(iprot);
                spawnsDM[_key276] = _val277;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 34:
          // Field 34 is a single struct, so it is read directly without a map header.
          if (field.Type == TType.Struct) {
            storeControlVariables = new StoreControlVariablesDM();
            storeControlVariables.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 35:
          if (field.Type == TType.Map) {
            {
              TMap _map278 = iprot.ReadMapBegin();
              specialRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i279 = 0; _i279 < _map278.Count; ++_i279)
              {
                string _key280;
                RewardSetDM _val281 = new RewardSetDM();
                _key280 = iprot.ReadString();
                _val281.Read(iprot);
                specialRewardsDM[_key280] = _val281;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 36:
          if (field.Type == TType.Map) {
            {
              TMap _map282 = iprot.ReadMapBegin();
              worldsDM = new Dictionary<string, WorldDM>();
              for( int _i283 = 0; _i283 < _map282.Count; ++_i283)
              {
                string _key284;
                WorldDM _val285 = new WorldDM();
                _key284 = iprot.ReadString();
                _val285.Read(iprot);
                worldsDM[_key284] = _val285;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 37:
          if (field.Type == TType.Map) {
            {
              TMap _map286 = iprot.ReadMapBegin();
              storeRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i287 = 0; _i287 < _map286.Count; ++_i287)
              {
                string _key288;
                RewardSetDM _val289 = new RewardSetDM();
                _key288 = iprot.ReadString();
                _val289.Read(iprot);
                storeRewardsDM[_key288] = _val289;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 38 is the first map whose key is not a string.
        case 38:
          if (field.Type == TType.Map) {
            {
              TMap _map290 = iprot.ReadMapBegin();
              relicRaritiesDM = new Dictionary<RelicRarity, RelicRarityDM>();
              for( int _i291 = 0; _i291 < _map290.Count; ++_i291)
              {
                RelicRarity _key292;
                RelicRarityDM _val293 = new RelicRarityDM();
                // The I32 is cast to RelicRarity without a range check. An int that no enum member
                // names is stored as an enum value all the same, and Write sends it back
                // unchanged.
                _key292 = (RelicRarity)iprot.ReadI32();
                _val293.Read(iprot);
                relicRaritiesDM[_key292] = _val293;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 70:
          if (field.Type == TType.Map) {
            {
              TMap _map294 = iprot.ReadMapBegin();
              heroLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i295 = 0; _i295 < _map294.Count; ++_i295)
              {
                string _key296;
                LocalizationDM _val297 = new LocalizationDM();
                _key296 = iprot.ReadString();
                _val297.Read(iprot);
                heroLocalizationsDM[_key296] = _val297;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 71:
          if (field.Type == TType.Map) {
            {
              TMap _map298 = iprot.ReadMapBegin();
              relicLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i299 = 0; _i299 < _map298.Count; ++_i299)
              {
                string _key300;
                LocalizationDM _val301 = new LocalizationDM();
                _key300 = iprot.ReadString();
                _val301.Read(iprot);
                relicLocalizationsDM[_key300] = _val301;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 90:
          if (field.Type == TType.Map) {
            {
              TMap _map302 = iprot.ReadMapBegin();
              retentionLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i303 = 0; _i303 < _map302.Count; ++_i303)
              {
                string _key304;
                LocalizationDM _val305 = new LocalizationDM();
                _key304 = iprot.ReadString();
                _val305.Read(iprot);
                retentionLocalizationsDM[_key304] = _val305;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 96:
          if (field.Type == TType.Map) {
            {
              TMap _map306 = iprot.ReadMapBegin();
              missionDifficultiesDM = new Dictionary<string, MissionDifficultyDM>();
              for( int _i307 = 0; _i307 < _map306.Count; ++_i307)
              {
                string _key308;
                MissionDifficultyDM _val309 = new MissionDifficultyDM();
                _key308 = iprot.ReadString();
                _val309.Read(iprot);
                missionDifficultiesDM[_key308] = _val309;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 97:
          // Field 97 is a single struct and is read like field 1.
          if (field.Type == TType.Struct) {
            entitiesControlVarsDM = new EntitiesControlVarsDM();
            entitiesControlVarsDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 98:
          // Field 98 follows the same struct path; a non-struct type with this ID is skipped.
          if (field.Type == TType.Struct) {
            generalConfigDM = new GeneralConfigDM();
            generalConfigDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 99:
          if (field.Type == TType.Map) {
            {
              TMap _map310 = iprot.ReadMapBegin();
              assetBundlesDM = new Dictionary<int, AssetBundleDM>();
              for( int _i311 = 0; _i311 < _map310.Count; ++_i311)
              {
                int _key312;
                AssetBundleDM _val313 = new AssetBundleDM();
                // Keys for field 99 are read as I32 and used directly as int dictionary keys.
                _key312 = iprot.ReadI32();
                _val313.Read(iprot);
                assetBundlesDM[_key312] = _val313;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 105:
          if (field.Type == TType.Map) {
            {
              TMap _map314 = iprot.ReadMapBegin();
              // This is the only map with floating-point keys; lookups later need the exact float
              // value that was stored.
              missionLivesPointsMultipliersDM = new Dictionary<float, MissionLivesPointsMultipliersDM>();
              for( int _i315 = 0; _i315 < _map314.Count; ++_i315)
              {
                float _key316;
                MissionLivesPointsMultipliersDM _val317 = new MissionLivesPointsMultipliersDM();
                // The double key is narrowed to float. For example, wire keys 1.0 and 1.00000001
                // both become 1.0f, so the second entry overwrites the first. A float written by
                // this type's Write is widened exactly and comes back unchanged.
                _key316 = (float)iprot.ReadDouble();
                _val317.Read(iprot);
                missionLivesPointsMultipliersDM[_key316] = _val317;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 106:
          // Field 106 is a single struct, read like fields 97 and 98.
          if (field.Type == TType.Struct) {
            missionsControlVarsDM = new MissionsControlVarsDM();
            missionsControlVarsDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 108:
          // Field 108 is the only list field, so it checks for TType.List instead of TType.Map.
          if (field.Type == TType.List) {
            {
              TList _list318 = iprot.ReadListBegin();
              // The array is sized from the list header. A count of 0 gives an empty array rather
              // than null, and a negative count makes the allocation throw OverflowException.
              pushMessagesDM = new PushMessagesDM[_list318.Count];
              for( int _i319 = 0; _i319 < _list318.Count; ++_i319)
              {
                // Slots are filled in index order, so the array keeps the element order that Write
                // produced.
                pushMessagesDM[_i319] = new PushMessagesDM();
                pushMessagesDM[_i319].Read(iprot);
              }
              // It closes the list after the last element has been read.
              iprot.ReadListEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 109:
          if (field.Type == TType.Map) {
            {
              TMap _map320 = iprot.ReadMapBegin();
              effectsDM = new Dictionary<string, EffectDM>();
              for( int _i321 = 0; _i321 < _map320.Count; ++_i321)
              {
                string _key322;
                EffectDM _val323 = new EffectDM();
                _key322 = iprot.ReadString();
                _val323.Read(iprot);
                effectsDM[_key322] = _val323;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 110:
          if (field.Type == TType.Map) {
            {
              TMap _map324 = iprot.ReadMapBegin();
              skillTriggersDM = new Dictionary<string, SkillTriggerDM>();
              for( int _i325 = 0; _i325 < _map324.Count; ++_i325)
              {
                string _key326;
                SkillTriggerDM _val327 = new SkillTriggerDM();
                _key326 = iprot.ReadString();
                _val327.Read(iprot);
                skillTriggersDM[_key326] = _val327;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 111:
          if (field.Type == TType.Map) {
            {
              TMap _map328 = iprot.ReadMapBegin();
              skillScopesDM = new Dictionary<string, SkillScopeDM>();
              for( int _i329 = 0; _i329 < _map328.Count; ++_i329)
              {
                string _key330;
                SkillScopeDM _val331 = new SkillScopeDM();
                _key330 = iprot.ReadString();
                _val331.Read(iprot);
                skillScopesDM[_key330] = _val331;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 112:
          if (field.Type == TType.Map) {
            {
              TMap _map332 = iprot.ReadMapBegin();
              ammountsDM = new Dictionary<string, AmountDM>();
              for( int _i333 = 0; _i333 < _map332.Count; ++_i333)
              {
                string _key334;
                AmountDM _val335 = new AmountDM();
                _key334 = iprot.ReadString();
                _val335.Read(iprot);
                ammountsDM[_key334] = _val335;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 113:
          if (field.Type == TType.Map) {
            {
              TMap _map336 = iprot.ReadMapBegin();
              assetDefsDM = new Dictionary<string, AssetDefDM>();
              for( int _i337 = 0; _i337 < _map336.Count; ++_i337)
              {
                string _key338;
                AssetDefDM _val339 = new AssetDefDM();
                _key338 = iprot.ReadString();
                _val339.Read(iprot);
                assetDefsDM[_key338] = _val339;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 115:
          if (field.Type == TType.Map) {
            {
              TMap _map340 = iprot.ReadMapBegin();
              killAchievementsDM = new Dictionary<string, KillAchievementDM>();
              for( int _i341 = 0; _i341 < _map340.Count; ++_i341)
              {
                string _key342;
                KillAchievementDM _val343 = new KillAchievementDM();
                _key342 = iprot.ReadString();
                _val343.Read(iprot);
                killAchievementsDM[_key342] = _val343;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 118:
          if (field.Type == TType.Map) {
            {
              TMap _map344 = iprot.ReadMapBegin();
              missionProgressAchievementsDM = new Dictionary<string, MissionProgressAchievementDM>();
              for( int _i345 = 0; _i345 < _map344.Count; ++_i345)
              {
                string _key346;
                MissionProgressAchievementDM _val347 = new MissionProgressAchievementDM();
                _key346 = iprot.ReadString();
                _val347.Read(iprot);
                missionProgressAchievementsDM[_key346] = _val347;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 119:
          if (field.Type == TType.Map) {
            {
              TMap _map348 = iprot.ReadMapBegin();
              compositeAchievementsDM = new Dictionary<string, CompositeAchievementDM>();
              for( int _i349 = 0; _i349 < _map348.Count; ++_i349)
              {
                string _key350;
                CompositeAchievementDM _val351 = new CompositeAchievementDM();
                _key350 = iprot.ReadString();
                _val351.Read(iprot);
                compositeAchievementsDM[_key350] = _val351;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 123 is read the same way as the other RewardSetDM maps, but into its own
        // dictionary.
        case 123:
          if (field.Type == TType.Map) {
            {
              TMap _map352 = iprot.ReadMapBegin();
              achievementsRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i353 = 0; _i353 < _map352.Count; ++_i353)
              {
                string _key354;
                RewardSetDM _val355 = new RewardSetDM();
                _key354 = iprot.ReadString();
                _val355.Read(iprot);
                achievementsRewardsDM[_key354] = _val355;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 136:
          if (field.Type == TType.Map) {
            {
              TMap _map356 = iprot.ReadMapBegin();
              energyAchievementsDM = new Dictionary<string, EnergyAchievementDM>();
              for( int _i357 = 0; _i357 < _map356.Count; ++_i357)
              {
                string _key358;
                EnergyAchievementDM _val359 = new EnergyAchievementDM();
                _key358 = iprot.ReadString();
                _val359.Read(iprot);
                energyAchievementsDM[_key358] = _val359;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 137:
          if (field.Type == TType.Map) {
            {
              TMap _map360 = iprot.ReadMapBegin();
              differentMissionsAchievementsDM = new Dictionary<string, DifferentMissionsAchievementDM>();
              for( int _i361 = 0; _i361 < _map360.Count; ++_i361)
              {
                string _key362;
                DifferentMissionsAchievementDM _val363 = new DifferentMissionsAchievementDM();
                _key362 = iprot.ReadString();
                _val363.Read(iprot);
                differentMissionsAchievementsDM[_key362] = _val363;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 138:
          if (field.Type == TType.Map) {
            {
              TMap _map364 = iprot.ReadMapBegin();
              actionsAchievementsDM = new Dictionary<string, ActionsAchievementDM>();
              for( int _i365 = 0; _i365 < _map364.Count; ++_i365)
              {
                string _key366;
                ActionsAchievementDM _val367 = new ActionsAchievementDM();
                _key366 = iprot.ReadString();
                _val367.Read(iprot);
                actionsAchievementsDM[_key366] = _val367;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 139:
          if (field.Type == TType.Map) {
            {
              TMap _map368 = iprot.ReadMapBegin();
              loginAchievementsDM = new Dictionary<string, LoginAchievementDM>();
              for( int _i369 = 0; _i369 < _map368.Count; ++_i369)
              {
                string _key370;
                LoginAchievementDM _val371 = new LoginAchievementDM();
                _key370 = iprot.ReadString();
                _val371.Read(iprot);
                loginAchievementsDM[_key370] = _val371;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 140:
          if (field.Type == TType.Map) {
            {
              TMap _map372 = iprot.ReadMapBegin();
              softCurrencyAchievementsDM = new Dictionary<string, SoftCurrencyAchievementDM>();
              for( int _i373 = 0; _i373 < _map372.Count; ++_i373)
              {
                string _key374;
                SoftCurrencyAchievementDM _val375 = new SoftCurrencyAchievementDM();
                _key374 = iprot.ReadString();
                _val375.Read(iprot);
                softCurrencyAchievementsDM[_key374] = _val375;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 146:
          if (field.Type == TType.Map) {
            {
              TMap _map376 = iprot.ReadMapBegin();
              towerUpgradeAchievementDM = new Dictionary<string, TowerUpgradeAchievementDM>();
              for( int _i377 = 0; _i377 < _map376.Count; ++_i377)
              {
                string _key378;
                TowerUpgradeAchievementDM _val379 = new TowerUpgradeAchievementDM();
                _key378 = iprot.ReadString();
                _val379.Read(iprot);
                towerUpgradeAchievementDM[_key378] = _val379;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 147:
          if (field.Type == TType.Map) {
            {
              TMap _map380 = iprot.ReadMapBegin();
              towerPlacementAchievementDM = new Dictionary<string, TowerPlacementAchievementDM>();
              for( int _i381 = 0; _i381 < _map380.Count; ++_i381)
              {
                string _key382;
                TowerPlacementAchievementDM _val383 = new TowerPlacementAchievementDM();
                _key382 = iprot.ReadString();
                _val383.Read(iprot);
                towerPlacementAchievementDM[_key382] = _val383;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 148:
          if (field.Type == TType.Map) {
            {
              TMap _map384 = iprot.ReadMapBegin();
              retentionMessageDM = new Dictionary<int, RetentionMessageDM>();
              for( int _i385 = 0; _i385 < _map384.Count; ++_i385)
              {
                int _key386;
                RetentionMessageDM _val387 = new RetentionMessageDM();
                // Field 148 keys are plain I32 values, read without any cast.
                _key386 = iprot.ReadI32();
                _val387.Read(iprot);
                retentionMessageDM[_key386] = _val387;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 149:
          if (field.Type == TType.Map) {
            {
              TMap _map388 = iprot.ReadMapBegin();
              collectionsAchievementDM = new Dictionary<string, CollectionsAchievementDM>();
              for( int _i389 = 0; _i389 < _map388.Count; ++_i389)
              {
                string _key390;
                CollectionsAchievementDM _val391 = new CollectionsAchievementDM();
                _key390 = iprot.ReadString();
                _val391.Read(iprot);
                collectionsAchievementDM[_key390] = _val391;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 150:
          if (field.Type == TType.Map) {
            {
              TMap _map392 = iprot.ReadMapBegin();
              towersUnlockedByMissionDM = new Dictionary<string, TowersUnlockedByMissionDM>();
              for( int _i393 = 0; _i393 < _map392.Count; ++_i393)
              {
                string _key394;
                TowersUnlockedByMissionDM _val395 = new TowersUnlockedByMissionDM();
                _key394 = iprot.ReadString();
                _val395.Read(iprot);
                towersUnlockedByMissionDM[_key394] = _val395;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 154:
          if (field.Type == TType.Map) {
            {
              TMap _map396 = iprot.ReadMapBegin();
              retentionRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i397 = 0; _i397 < _map396.Count; ++_i397)
              {
                string _key398;
                RewardSetDM _val399 = new RewardSetDM();
                _key398 = iprot.ReadString();
                _val399.Read(iprot);
                retentionRewardsDM[_key398] = _val399;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 156:
          if (field.Type == TType.Map) {
            {
              TMap _map400 = iprot.ReadMapBegin();
              batchRewardListsDM = new Dictionary<string, BatchRewardListDM>();
              for( int _i401 = 0; _i401 < _map400.Count; ++_i401)
              {
                string _key402;
                BatchRewardListDM _val403 = new BatchRewardListDM();
                _key402 = iprot.ReadString();
                _val403.Read(iprot);
                batchRewardListsDM[_key402] = _val403;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 157:
          if (field.Type == TType.Map) {
            {
              TMap _map404 = iprot.ReadMapBegin();
              batchRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i405 = 0; _i405 < _map404.Count; ++_i405)
              {
                string _key406;
                RewardSetDM _val407 = new RewardSetDM();
                _key406 = iprot.ReadString();
                _val407.Read(iprot);
                batchRewardsDM[_key406] = _val407;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 160:
          if (field.Type == TType.Map) {
            {
              TMap _map408 = iprot.ReadMapBegin();
              dynamicTutorialLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i409 = 0; _i409 < _map408.Count; ++_i409)
              {
                string _key410;
                LocalizationDM _val411 = new LocalizationDM();
                _key410 = iprot.ReadString();
                _val411.Read(iprot);
                dynamicTutorialLocalizationsDM[_key410] = _val411;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 161:
          if (field.Type == TType.Map) {
            {
              TMap _map412 = iprot.ReadMapBegin();
              dynamicTutorialsDM = new Dictionary<string, DynamicTutorialsDM>();
              for( int _i413 = 0; _i413 < _map412.Count; ++_i413)
              {
                string _key414;
                DynamicTutorialsDM _val415 = new DynamicTutorialsDM();
                _key414 = iprot.ReadString();
                _val415.Read(iprot);
                dynamicTutorialsDM[_key414] = _val415;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 162:
          if (field.Type == TType.Map) {
            {
              TMap _map416 = iprot.ReadMapBegin();
              playerRankAchievementDM = new Dictionary<string, PlayerRankAchievementDM>();
              for( int _i417 = 0; _i417 < _map416.Count; ++_i417)
              {
                string _key418;
                PlayerRankAchievementDM _val419 = new PlayerRankAchievementDM();
                _key418 = iprot.ReadString();
                _val419.Read(iprot);
                playerRankAchievementDM[_key418] = _val419;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 163:
          if (field.Type == TType.Map) {
            {
              TMap _map420 = iprot.ReadMapBegin();
              pointsMultipliersDM = new Dictionary<string, PointsMultiplierDM>();
              for( int _i421 = 0; _i421 < _map420.Count; ++_i421)
              {
                string _key422;
                PointsMultiplierDM _val423 = new PointsMultiplierDM();
                _key422 = iprot.ReadString();
                _val423.Read(iprot);
                pointsMultipliersDM[_key422] = _val423;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 204:
          if (field.Type == TType.Map) {
            {
              TMap _map424 = iprot.ReadMapBegin();
              antiCheatTowerLevelDM = new Dictionary<string, AntiCheatTowerLevelDM>();
              for( int _i425 = 0; _i425 < _map424.Count; ++_i425)
              {
                string _key426;
                AntiCheatTowerLevelDM _val427 = new AntiCheatTowerLevelDM();
                _key426 = iprot.ReadString();
                _val427.Read(iprot);
                antiCheatTowerLevelDM[_key426] = _val427;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 217 is the only optional struct; the four other optional members are maps.
        case 217:
          if (field.Type == TType.Struct) {
            // This assignment goes through the rewardsGeneralConfigDM property, which raises its
            // presence flag before the nested Read fills the struct in place.
            rewardsGeneralConfigDM = new RewardsGeneralConfigDM();
            rewardsGeneralConfigDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 221:
          if (field.Type == TType.Map) {
            {
              TMap _map428 = iprot.ReadMapBegin();
              // Assignment goes through the property, so __isset.preBuiltEntitiesDM becomes true
              // even if the map turns out to be empty.
              preBuiltEntitiesDM = new Dictionary<string, PreBuiltEntityDM>();
              for( int _i429 = 0; _i429 < _map428.Count; ++_i429)
              {
                string _key430;
                PreBuiltEntityDM _val431 = new PreBuiltEntityDM();
                _key430 = iprot.ReadString();
                _val431.Read(iprot);
                preBuiltEntitiesDM[_key430] = _val431;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 223:
          if (field.Type == TType.Map) {
            {
              TMap _map432 = iprot.ReadMapBegin();
              // Assignment goes through the property, raising __isset.planetaryStarsAchievementDM.
              planetaryStarsAchievementDM = new Dictionary<string, PlanetaryStarsAchievementDM>();
              for( int _i433 = 0; _i433 < _map432.Count; ++_i433)
              {
                string _key434;
                PlanetaryStarsAchievementDM _val435 = new PlanetaryStarsAchievementDM();
                _key434 = iprot.ReadString();
                _val435.Read(iprot);
                planetaryStarsAchievementDM[_key434] = _val435;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 229:
          if (field.Type == TType.Map) {
            {
              TMap _map436 = iprot.ReadMapBegin();
              // Assignment goes through the property, raising __isset.gachaRewardsDM; the entries
              // are then added through the getter.
              gachaRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i437 = 0; _i437 < _map436.Count; ++_i437)
              {
                string _key438;
                RewardSetDM _val439 = new RewardSetDM();
                _key438 = iprot.ReadString();
                _val439.Read(iprot);
                gachaRewardsDM[_key438] = _val439;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1000 starts the high ID block. Each case from here to 1041 follows the same map
        // pattern, apart from the key types noted below.
        case 1000:
          if (field.Type == TType.Map) {
            {
              TMap _map440 = iprot.ReadMapBegin();
              championXPItemsDM = new Dictionary<string, ChampionXPItemDM>();
              for( int _i441 = 0; _i441 < _map440.Count; ++_i441)
              {
                string _key442;
                ChampionXPItemDM _val443 = new ChampionXPItemDM();
                _key442 = iprot.ReadString();
                _val443.Read(iprot);
                championXPItemsDM[_key442] = _val443;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1001:
          if (field.Type == TType.Map) {
            {
              TMap _map444 = iprot.ReadMapBegin();
              acceleratorsDM = new Dictionary<string, AcceleratorDM>();
              for( int _i445 = 0; _i445 < _map444.Count; ++_i445)
              {
                string _key446;
                AcceleratorDM _val447 = new AcceleratorDM();
                _key446 = iprot.ReadString();
                _val447.Read(iprot);
                acceleratorsDM[_key446] = _val447;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1002:
          if (field.Type == TType.Map) {
            {
              TMap _map448 = iprot.ReadMapBegin();
              championsDM = new Dictionary<string, ChampionDM>();
              for( int _i449 = 0; _i449 < _map448.Count; ++_i449)
              {
                string _key450;
                ChampionDM _val451 = new ChampionDM();
                _key450 = iprot.ReadString();
                _val451.Read(iprot);
                championsDM[_key450] = _val451;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1003:
          if (field.Type == TType.Map) {
            {
              TMap _map452 = iprot.ReadMapBegin();
              championRaritiesDM = new Dictionary<string, ChampionRarityDM>();
              for( int _i453 = 0; _i453 < _map452.Count; ++_i453)
              {
                string _key454;
                ChampionRarityDM _val455 = new ChampionRarityDM();
                _key454 = iprot.ReadString();
                _val455.Read(iprot);
                championRaritiesDM[_key454] = _val455;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1004:
          if (field.Type == TType.Map) {
            {
              TMap _map456 = iprot.ReadMapBegin();
              perksDM = new Dictionary<string, PerkDM>();
              for( int _i457 = 0; _i457 < _map456.Count; ++_i457)
              {
                string _key458;
                PerkDM _val459 = new PerkDM();
                _key458 = iprot.ReadString();
                _val459.Read(iprot);
                perksDM[_key458] = _val459;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1005:
          if (field.Type == TType.Map) {
            {
              TMap _map460 = iprot.ReadMapBegin();
              gachaDM = new Dictionary<string, GachaDM>();
              for( int _i461 = 0; _i461 < _map460.Count; ++_i461)
              {
                string _key462;
                GachaDM _val463 = new GachaDM();
                _key462 = iprot.ReadString();
                _val463.Read(iprot);
                gachaDM[_key462] = _val463;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1006:
          // Field 1006 builds its own dictionary, even though fields 1021 and 1037 decode the same
          // GachaLotDM type.
          if (field.Type == TType.Map) {
            {
              TMap _map464 = iprot.ReadMapBegin();
              gachaLotDM = new Dictionary<string, GachaLotDM>();
              for( int _i465 = 0; _i465 < _map464.Count; ++_i465)
              {
                string _key466;
                GachaLotDM _val467 = new GachaLotDM();
                _key466 = iprot.ReadString();
                _val467.Read(iprot);
                gachaLotDM[_key466] = _val467;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1007:
          if (field.Type == TType.Map) {
            {
              TMap _map468 = iprot.ReadMapBegin();
              championsXPRequirementsDM = new Dictionary<string, ChampionXPRequirementDM>();
              for( int _i469 = 0; _i469 < _map468.Count; ++_i469)
              {
                string _key470;
                ChampionXPRequirementDM _val471 = new ChampionXPRequirementDM();
                _key470 = iprot.ReadString();
                _val471.Read(iprot);
                championsXPRequirementsDM[_key470] = _val471;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1008:
          if (field.Type == TType.Map) {
            {
              TMap _map472 = iprot.ReadMapBegin();
              championsLuckIncreaseDM = new Dictionary<string, ChampionLuckIncreaseDM>();
              for( int _i473 = 0; _i473 < _map472.Count; ++_i473)
              {
                string _key474;
                ChampionLuckIncreaseDM _val475 = new ChampionLuckIncreaseDM();
                _key474 = iprot.ReadString();
                _val475.Read(iprot);
                championsLuckIncreaseDM[_key474] = _val475;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1009:
          if (field.Type == TType.Map) {
            {
              TMap _map476 = iprot.ReadMapBegin();
              activePerksAchievementsDM = new Dictionary<string, ActivePerksAchievementDM>();
              for( int _i477 = 0; _i477 < _map476.Count; ++_i477)
              {
                string _key478;
                ActivePerksAchievementDM _val479 = new ActivePerksAchievementDM();
                _key478 = iprot.ReadString();
                _val479.Read(iprot);
                activePerksAchievementsDM[_key478] = _val479;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1010:
          if (field.Type == TType.Map) {
            {
              TMap _map480 = iprot.ReadMapBegin();
              championPromotesAchievementsDM = new Dictionary<string, ChampionPromotesAchievementDM>();
              for( int _i481 = 0; _i481 < _map480.Count; ++_i481)
              {
                string _key482;
                ChampionPromotesAchievementDM _val483 = new ChampionPromotesAchievementDM();
                _key482 = iprot.ReadString();
                _val483.Read(iprot);
                championPromotesAchievementsDM[_key482] = _val483;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1011:
          if (field.Type == TType.Map) {
            {
              TMap _map484 = iprot.ReadMapBegin();
              missionRevivesDM = new Dictionary<int, MissionReviveDM>();
              for( int _i485 = 0; _i485 < _map484.Count; ++_i485)
              {
                int _key486;
                MissionReviveDM _val487 = new MissionReviveDM();
                // Field 1011 keys are read as I32.
                _key486 = iprot.ReadI32();
                _val487.Read(iprot);
                missionRevivesDM[_key486] = _val487;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1012:
          if (field.Type == TType.Map) {
            {
              TMap _map488 = iprot.ReadMapBegin();
              tasksDM = new Dictionary<string, TaskDM>();
              for( int _i489 = 0; _i489 < _map488.Count; ++_i489)
              {
                string _key490;
                TaskDM _val491 = new TaskDM();
                _key490 = iprot.ReadString();
                _val491.Read(iprot);
                tasksDM[_key490] = _val491;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1013:
          if (field.Type == TType.Map) {
            {
              TMap _map492 = iprot.ReadMapBegin();
              storeDM = new Dictionary<string, StoreOfferDM>();
              for( int _i493 = 0; _i493 < _map492.Count; ++_i493)
              {
                string _key494;
                StoreOfferDM _val495 = new StoreOfferDM();
                _key494 = iprot.ReadString();
                _val495.Read(iprot);
                storeDM[_key494] = _val495;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1014:
          if (field.Type == TType.Map) {
            {
              TMap _map496 = iprot.ReadMapBegin();
              dailyStoreDM = new Dictionary<string, DailyStoreOfferDM>();
              for( int _i497 = 0; _i497 < _map496.Count; ++_i497)
              {
                string _key498;
                DailyStoreOfferDM _val499 = new DailyStoreOfferDM();
                _key498 = iprot.ReadString();
                _val499.Read(iprot);
                dailyStoreDM[_key498] = _val499;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1015:
          if (field.Type == TType.Map) {
            {
              TMap _map500 = iprot.ReadMapBegin();
              taskRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i501 = 0; _i501 < _map500.Count; ++_i501)
              {
                string _key502;
                RewardSetDM _val503 = new RewardSetDM();
                _key502 = iprot.ReadString();
                _val503.Read(iprot);
                taskRewardSetsDM[_key502] = _val503;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1016:
          if (field.Type == TType.Map) {
            {
              TMap _map504 = iprot.ReadMapBegin();
              missionRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i505 = 0; _i505 < _map504.Count; ++_i505)
              {
                string _key506;
                RewardSetDM _val507 = new RewardSetDM();
                _key506 = iprot.ReadString();
                _val507.Read(iprot);
                missionRewardSetsDM[_key506] = _val507;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1017:
          if (field.Type == TType.Map) {
            {
              TMap _map508 = iprot.ReadMapBegin();
              playerRankRequirementsDM = new Dictionary<string, PlayerRankRequirementDM>();
              for( int _i509 = 0; _i509 < _map508.Count; ++_i509)
              {
                string _key510;
                PlayerRankRequirementDM _val511 = new PlayerRankRequirementDM();
                _key510 = iprot.ReadString();
                _val511.Read(iprot);
                playerRankRequirementsDM[_key510] = _val511;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1018:
          if (field.Type == TType.Map) {
            {
              TMap _map512 = iprot.ReadMapBegin();
              missionsInfoDM = new Dictionary<string, MissionInfoDM>();
              for( int _i513 = 0; _i513 < _map512.Count; ++_i513)
              {
                string _key514;
                MissionInfoDM _val515 = new MissionInfoDM();
                _key514 = iprot.ReadString();
                _val515.Read(iprot);
                missionsInfoDM[_key514] = _val515;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1019:
          if (field.Type == TType.Map) {
            {
              TMap _map516 = iprot.ReadMapBegin();
              rouletteChanceSetsDM = new Dictionary<string, RouletteChanceSetDM>();
              for( int _i517 = 0; _i517 < _map516.Count; ++_i517)
              {
                string _key518;
                RouletteChanceSetDM _val519 = new RouletteChanceSetDM();
                _key518 = iprot.ReadString();
                _val519.Read(iprot);
                rouletteChanceSetsDM[_key518] = _val519;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1020:
          if (field.Type == TType.Map) {
            {
              TMap _map520 = iprot.ReadMapBegin();
              rouletteRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i521 = 0; _i521 < _map520.Count; ++_i521)
              {
                string _key522;
                RewardSetDM _val523 = new RewardSetDM();
                _key522 = iprot.ReadString();
                _val523.Read(iprot);
                rouletteRewardSetsDM[_key522] = _val523;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1021:
          if (field.Type == TType.Map) {
            {
              TMap _map524 = iprot.ReadMapBegin();
              // Field 1021 decodes GachaLotDM into rouletteLotDM, separately from gachaLotDM.
              rouletteLotDM = new Dictionary<string, GachaLotDM>();
              for( int _i525 = 0; _i525 < _map524.Count; ++_i525)
              {
                string _key526;
                GachaLotDM _val527 = new GachaLotDM();
                _key526 = iprot.ReadString();
                _val527.Read(iprot);
                rouletteLotDM[_key526] = _val527;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1022:
          if (field.Type == TType.Map) {
            {
              TMap _map528 = iprot.ReadMapBegin();
              specificPerkListDM = new Dictionary<string, SpecificPerkListAchievementDM>();
              for( int _i529 = 0; _i529 < _map528.Count; ++_i529)
              {
                string _key530;
                SpecificPerkListAchievementDM _val531 = new SpecificPerkListAchievementDM();
                _key530 = iprot.ReadString();
                _val531.Read(iprot);
                specificPerkListDM[_key530] = _val531;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1023:
          if (field.Type == TType.Map) {
            {
              TMap _map532 = iprot.ReadMapBegin();
              rankXPItemsDM = new Dictionary<string, RankXPItemDM>();
              for( int _i533 = 0; _i533 < _map532.Count; ++_i533)
              {
                string _key534;
                RankXPItemDM _val535 = new RankXPItemDM();
                _key534 = iprot.ReadString();
                _val535.Read(iprot);
                rankXPItemsDM[_key534] = _val535;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1024:
          if (field.Type == TType.Map) {
            {
              TMap _map536 = iprot.ReadMapBegin();
              missionsXPDM = new Dictionary<string, MissionXPDM>();
              for( int _i537 = 0; _i537 < _map536.Count; ++_i537)
              {
                string _key538;
                MissionXPDM _val539 = new MissionXPDM();
                _key538 = iprot.ReadString();
                _val539.Read(iprot);
                missionsXPDM[_key538] = _val539;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1025:
          if (field.Type == TType.Map) {
            {
              TMap _map540 = iprot.ReadMapBegin();
              championLevelAchievementsDM = new Dictionary<string, ChampionLevelAchievementDM>();
              for( int _i541 = 0; _i541 < _map540.Count; ++_i541)
              {
                string _key542;
                ChampionLevelAchievementDM _val543 = new ChampionLevelAchievementDM();
                _key542 = iprot.ReadString();
                _val543.Read(iprot);
                championLevelAchievementsDM[_key542] = _val543;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1026:
          if (field.Type == TType.Map) {
            {
              TMap _map544 = iprot.ReadMapBegin();
              tutorialChampionUnlockDM = new Dictionary<string, TutorialChampionUnlockDM>();
              for( int _i545 = 0; _i545 < _map544.Count; ++_i545)
              {
                string _key546;
                TutorialChampionUnlockDM _val547 = new TutorialChampionUnlockDM();
                _key546 = iprot.ReadString();
                _val547.Read(iprot);
                tutorialChampionUnlockDM[_key546] = _val547;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1027:
          if (field.Type == TType.Map) {
            {
              TMap _map548 = iprot.ReadMapBegin();
              migrationTowerLevelDM = new Dictionary<int, MigrationTowerLevelDM>();
              for( int _i549 = 0; _i549 < _map548.Count; ++_i549)
              {
                int _key550;
                MigrationTowerLevelDM _val551 = new MigrationTowerLevelDM();
                // Field 1027 keys are read as I32.
                _key550 = iprot.ReadI32();
                _val551.Read(iprot);
                migrationTowerLevelDM[_key550] = _val551;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1028:
          if (field.Type == TType.Map) {
            {
              TMap _map552 = iprot.ReadMapBegin();
              migrationConsumablesDM = new Dictionary<string, MigrationConsumableDM>();
              for( int _i553 = 0; _i553 < _map552.Count; ++_i553)
              {
                string _key554;
                MigrationConsumableDM _val555 = new MigrationConsumableDM();
                _key554 = iprot.ReadString();
                _val555.Read(iprot);
                migrationConsumablesDM[_key554] = _val555;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1029:
          if (field.Type == TType.Map) {
            {
              TMap _map556 = iprot.ReadMapBegin();
              migrationRelicsDM = new Dictionary<RelicRarity, MigrationRelicDM>();
              for( int _i557 = 0; _i557 < _map556.Count; ++_i557)
              {
                RelicRarity _key558;
                MigrationRelicDM _val559 = new MigrationRelicDM();
                // The same unchecked enum cast as field 38 applies here for the MigrationRelicDM
                // map.
                _key558 = (RelicRarity)iprot.ReadI32();
                _val559.Read(iprot);
                migrationRelicsDM[_key558] = _val559;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1030:
          if (field.Type == TType.Map) {
            {
              TMap _map560 = iprot.ReadMapBegin();
              migrationEventHeroesDM = new Dictionary<string, MigrationEventHeroDM>();
              for( int _i561 = 0; _i561 < _map560.Count; ++_i561)
              {
                string _key562;
                MigrationEventHeroDM _val563 = new MigrationEventHeroDM();
                _key562 = iprot.ReadString();
                _val563.Read(iprot);
                migrationEventHeroesDM[_key562] = _val563;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1031:
          if (field.Type == TType.Map) {
            {
              TMap _map564 = iprot.ReadMapBegin();
              migrationDuplicatedHeroesDM = new Dictionary<string, MigrationDuplicatedHeroDM>();
              for( int _i565 = 0; _i565 < _map564.Count; ++_i565)
              {
                string _key566;
                MigrationDuplicatedHeroDM _val567 = new MigrationDuplicatedHeroDM();
                _key566 = iprot.ReadString();
                _val567.Read(iprot);
                migrationDuplicatedHeroesDM[_key566] = _val567;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1032:
          if (field.Type == TType.Map) {
            {
              TMap _map568 = iprot.ReadMapBegin();
              migrationWorldRelicCompensationsDM = new Dictionary<string, MigrationWorldRelicCompensationDM>();
              for( int _i569 = 0; _i569 < _map568.Count; ++_i569)
              {
                string _key570;
                MigrationWorldRelicCompensationDM _val571 = new MigrationWorldRelicCompensationDM();
                _key570 = iprot.ReadString();
                _val571.Read(iprot);
                migrationWorldRelicCompensationsDM[_key570] = _val571;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1033:
          if (field.Type == TType.Map) {
            {
              TMap _map572 = iprot.ReadMapBegin();
              migrationRelicSwapDM = new Dictionary<string, MigrationRelicSwapDM>();
              for( int _i573 = 0; _i573 < _map572.Count; ++_i573)
              {
                string _key574;
                MigrationRelicSwapDM _val575 = new MigrationRelicSwapDM();
                _key574 = iprot.ReadString();
                _val575.Read(iprot);
                migrationRelicSwapDM[_key574] = _val575;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1034:
          if (field.Type == TType.Map) {
            {
              TMap _map576 = iprot.ReadMapBegin();
              perkLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i577 = 0; _i577 < _map576.Count; ++_i577)
              {
                string _key578;
                LocalizationDM _val579 = new LocalizationDM();
                _key578 = iprot.ReadString();
                _val579.Read(iprot);
                perkLocalizationsDM[_key578] = _val579;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1035:
          if (field.Type == TType.Map) {
            {
              TMap _map580 = iprot.ReadMapBegin();
              gachaBoxDM = new Dictionary<string, GachaBoxDM>();
              for( int _i581 = 0; _i581 < _map580.Count; ++_i581)
              {
                string _key582;
                GachaBoxDM _val583 = new GachaBoxDM();
                _key582 = iprot.ReadString();
                _val583.Read(iprot);
                gachaBoxDM[_key582] = _val583;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1036:
          if (field.Type == TType.Map) {
            {
              TMap _map584 = iprot.ReadMapBegin();
              boxGachaRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i585 = 0; _i585 < _map584.Count; ++_i585)
              {
                string _key586;
                RewardSetDM _val587 = new RewardSetDM();
                _key586 = iprot.ReadString();
                _val587.Read(iprot);
                boxGachaRewardsDM[_key586] = _val587;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1037:
          if (field.Type == TType.Map) {
            {
              TMap _map588 = iprot.ReadMapBegin();
              // Field 1037 decodes GachaLotDM into raidLotDM, separately from the other two
              // GachaLotDM maps.
              raidLotDM = new Dictionary<string, GachaLotDM>();
              for( int _i589 = 0; _i589 < _map588.Count; ++_i589)
              {
                string _key590;
                GachaLotDM _val591 = new GachaLotDM();
                _key590 = iprot.ReadString();
                _val591.Read(iprot);
                raidLotDM[_key590] = _val591;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1038:
          if (field.Type == TType.Map) {
            {
              TMap _map592 = iprot.ReadMapBegin();
              raidRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i593 = 0; _i593 < _map592.Count; ++_i593)
              {
                string _key594;
                RewardSetDM _val595 = new RewardSetDM();
                _key594 = iprot.ReadString();
                _val595.Read(iprot);
                raidRewardSetsDM[_key594] = _val595;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1039:
          if (field.Type == TType.Map) {
            {
              TMap _map596 = iprot.ReadMapBegin();
              raidAchievementsDM = new Dictionary<string, RaidAchievementDM>();
              for( int _i597 = 0; _i597 < _map596.Count; ++_i597)
              {
                string _key598;
                RaidAchievementDM _val599 = new RaidAchievementDM();
                _key598 = iprot.ReadString();
                _val599.Read(iprot);
                raidAchievementsDM[_key598] = _val599;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1040:
          if (field.Type == TType.Map) {
            {
              TMap _map600 = iprot.ReadMapBegin();
              stepUpStoreOffersDM = new Dictionary<string, StepUpStoreOfferDM>();
              for( int _i601 = 0; _i601 < _map600.Count; ++_i601)
              {
                string _key602;
                StepUpStoreOfferDM _val603 = new StepUpStoreOfferDM();
                _key602 = iprot.ReadString();
                _val603.Read(iprot);
                stepUpStoreOffersDM[_key602] = _val603;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1041:
          if (field.Type == TType.Map) {
            {
              TMap _map604 = iprot.ReadMapBegin();
              // Field 1041 has the highest ID this reader decodes; anything above it falls to the
              // default branch.
              taskAchievementsDM = new Dictionary<string, TaskAchievementDM>();
              for( int _i605 = 0; _i605 < _map604.Count; ++_i605)
              {
                string _key606;
                TaskAchievementDM _val607 = new TaskAchievementDM();
                _key606 = iprot.ReadString();
                _val607.Read(iprot);
                taskAchievementsDM[_key606] = _val607;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Unknown IDs are skipped whole, so a stream that carries fields this type does not know
        // still reads successfully.
        default: 
          TProtocolUtil.Skip(iprot, field.Type);
          break;
      }
      // Called after every field, including skipped ones, to keep field begin and end calls
      // paired.
      iprot.ReadFieldEnd();
    }
    // Reached only after the Stop marker; it pairs with ReadStructBegin.
    iprot.ReadStructEnd();
  }

  /// <summary>
  /// Serialises every member in ascending field-ID order, then a Stop marker. Required members are
  /// written without null checks: a null dictionary, struct or array throws NullReferenceException
  /// after its field header is already on oprot. Each dictionary value must also be non-null, and
  /// no collection may change while Write runs.
  /// </summary>
  public void Write(TProtocol oprot) {
    // The struct name is passed to WriteStructBegin; field IDs, not this name, are what Read
    // matches on.
    TStruct struc = new TStruct("ServerDataModel");
    oprot.WriteStructBegin(struc);
    // One TField is reused for every field. Name, Type and ID are all overwritten before each
    // WriteFieldBegin, and any of them left unset would carry over from the previous field.
    TField field = new TField();
    // The names written match the member names; Read ignores them and dispatches on ID alone.
    field.Name = "infoDM";
    field.Type = TType.Struct;
    field.ID = 1;
    // The header is written before the value is touched, so a failure while writing the value
    // leaves the header already emitted.
    oprot.WriteFieldBegin(field);
    // The nested Write emits the struct with its own Stop marker, which the nested Read on the
    // other side consumes.
    infoDM.Write(oprot);
    oprot.WriteFieldEnd();
    field.Name = "enemiesDM";
    field.Type = TType.Map;
    field.ID = 2;
    oprot.WriteFieldBegin(field);
    {
      // The header records key type String, value type Struct and the count taken now. The loop
      // must then write exactly that many pairs, which holds because the dictionary cannot change
      // during enumeration without throwing.
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, enemiesDM.Count));
      // It iterates the keys and looks up each value. The order follows the dictionary's
      // enumeration, which .NET does not guarantee, so the output order need not match the order
      // in which entries were read.
      foreach (string _iter608 in enemiesDM.Keys)
      {
        // The key goes first, matching Read's ReadString before the value's Read.
        oprot.WriteString(_iter608);
        // A null value stored under a key throws here, after that key has already been written.
        enemiesDM[_iter608].Write(oprot);
      }
      // The map is closed before its field is closed, mirroring Read's ReadMapEnd before
      // ReadFieldEnd.
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "towersDM";
    field.Type = TType.Map;
    field.ID = 3;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, towersDM.Count));
      foreach (string _iter609 in towersDM.Keys)
      {
        oprot.WriteString(_iter609);
        towersDM[_iter609].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    // Field 4 is written only when the map is non-null and its flag is raised. An instance built
    // by the long constructor skips it, while one read from a stream that carried field 4 emits it
    // again.
    if (skillsDM != null && __isset.skillsDM) {
      field.Name = "skillsDM";
      field.Type = TType.Map;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, skillsDM.Count));
        foreach (string _iter610 in skillsDM.Keys)
        {
          oprot.WriteString(_iter610);
          skillsDM[_iter610].Write(oprot);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    // After the optional block, field 6 is written unconditionally, like every member without a
    // presence flag.
    field.Name = "currenciesDM";
    field.Type = TType.Map;
    field.ID = 6;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, currenciesDM.Count));
      foreach (string _iter611 in currenciesDM.Keys)
      {
        oprot.WriteString(_iter611);
        currenciesDM[_iter611].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "localizationsDM";
    field.Type = TType.Map;
    field.ID = 8;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, localizationsDM.Count));
      foreach (string _iter612 in localizationsDM.Keys)
      {
        oprot.WriteString(_iter612);
        localizationsDM[_iter612].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "binaryVersionsDM";
    field.Type = TType.Map;
    field.ID = 9;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, binaryVersionsDM.Count));
      foreach (string _iter613 in binaryVersionsDM.Keys)
      {
        oprot.WriteString(_iter613);
        binaryVersionsDM[_iter613].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "timersDM";
    field.Type = TType.Map;
    field.ID = 10;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, timersDM.Count));
      foreach (string _iter614 in timersDM.Keys)
      {
        oprot.WriteString(_iter614);
        timersDM[_iter614].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "featuresDM";
    field.Type = TType.Map;
    field.ID = 11;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, featuresDM.Count));
      foreach (string _iter615 in featuresDM.Keys)
      {
        oprot.WriteString(_iter615);
        featuresDM[_iter615].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionsDM";
    field.Type = TType.Map;
    field.ID = 12;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, missionsDM.Count));
      foreach (string _iter616 in missionsDM.Keys)
      {
        oprot.WriteString(_iter616);
        missionsDM[_iter616].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "wavesDM";
    field.Type = TType.Map;
    field.ID = 13;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, wavesDM.Count));
      foreach (string _iter617 in wavesDM.Keys)
      {
        oprot.WriteString(_iter617);
        wavesDM[_iter617].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "subWavesDM";
    field.Type = TType.Map;
    field.ID = 14;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, subWavesDM.Count));
      foreach (string _iter618 in subWavesDM.Keys)
      {
        oprot.WriteString(_iter618);
        subWavesDM[_iter618].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "enemyGroupsDM";
    field.Type = TType.Map;
    field.ID = 15;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, enemyGroupsDM.Count));
      foreach (string _iter619 in enemyGroupsDM.Keys)
      {
        oprot.WriteString(_iter619);
        enemyGroupsDM[_iter619].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    // Fields 26, 27 and 28 are written as three separate maps in ID order, each with its own
    // count.
    field.Name = "tDamageRelicDM";
    field.Type = TType.Map;
    field.ID = 26;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, tDamageRelicDM.Count));
      foreach (string _iter620 in tDamageRelicDM.Keys)
      {
        oprot.WriteString(_iter620);
        tDamageRelicDM[_iter620].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "tASpeedRelicDM";
    field.Type = TType.Map;
    field.ID = 27;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, tASpeedRelicDM.Count));
      foreach (string _iter621 in tASpeedRelicDM.Keys)
      {
        oprot.WriteString(_iter621);
        tASpeedRelicDM[_iter621].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "tCChanceRelicDM";
    field.Type = TType.Map;
    field.ID = 28;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, tCChanceRelicDM.Count));
      foreach (string _iter622 in tCChanceRelicDM.Keys)
      {
        oprot.WriteString(_iter622);
        tCChanceRelicDM[_iter622].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "spawnsDM";
    field.Type = TType.Map;
    field.ID = 33;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, spawnsDM.Count));
      foreach (string _iter623 in spawnsDM.Keys)
      {
        oprot.WriteString(_iter623);
        spawnsDM[_iter623].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "storeControlVariables";
    field.Type = TType.Struct;
    field.ID = 34;
    oprot.WriteFieldBegin(field);
    // Field 34 is a struct written with no null check; it must be set before Write.
    storeControlVariables.Write(oprot);
    oprot.WriteFieldEnd();
    field.Name = "specialRewardsDM";
    field.Type = TType.Map;
    field.ID = 35;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, specialRewardsDM.Count));
      foreach (string _iter624 in specialRewardsDM.Keys)
      {
        oprot.WriteString(_iter624);
        specialRewardsDM[_iter624].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "worldsDM";
    field.Type = TType.Map;
    field.ID = 36;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, worldsDM.Count));
      foreach (string _iter625 in worldsDM.Keys)
      {
        oprot.WriteString(_iter625);
        worldsDM[_iter625].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "storeRewardsDM";
    field.Type = TType.Map;
    field.ID = 37;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, storeRewardsDM.Count));
      foreach (string _iter626 in storeRewardsDM.Keys)
      {
        oprot.WriteString(_iter626);
        storeRewardsDM[_iter626].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "relicRaritiesDM";
    field.Type = TType.Map;
    field.ID = 38;
    oprot.WriteFieldBegin(field);
    {
      // The key type is declared as I32 because the enum keys are sent as their int values.
      oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, relicRaritiesDM.Count));
      foreach (RelicRarity _iter627 in relicRaritiesDM.Keys)
      {
        // The enum is cast to int, the inverse of Read's cast back to RelicRarity.
        oprot.WriteI32((int)_iter627);
        relicRaritiesDM[_iter627].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "heroLocalizationsDM";
    field.Type = TType.Map;
    field.ID = 70;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, heroLocalizationsDM.Count));
      foreach (string _iter628 in heroLocalizationsDM.Keys)
      {
        oprot.WriteString(_iter628);
        heroLocalizationsDM[_iter628].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "relicLocalizationsDM";
    field.Type = TType.Map;
    field.ID = 71;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, relicLocalizationsDM.Count));
      foreach (string _iter629 in relicLocalizationsDM.Keys)
      {
        oprot.WriteString(_iter629);
        relicLocalizationsDM[_iter629].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "retentionLocalizationsDM";
    field.Type = TType.Map;
    field.ID = 90;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, retentionLocalizationsDM.Count));
      foreach (string _iter630 in retentionLocalizationsDM.Keys)
      {
        oprot.WriteString(_iter630);
        retentionLocalizationsDM[_iter630].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionDifficultiesDM";
    field.Type = TType.Map;
    field.ID = 96;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, missionDifficultiesDM.Count));
      foreach (string _iter631 in missionDifficultiesDM.Keys)
      {
        oprot.WriteString(_iter631);
        missionDifficultiesDM[_iter631].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "entitiesControlVarsDM";
    field.Type = TType.Struct;
    field.ID = 97;
    oprot.WriteFieldBegin(field);
    // Field 97 is written unconditionally, so entitiesControlVarsDM must be non-null.
    entitiesControlVarsDM.Write(oprot);
    oprot.WriteFieldEnd();
    field.Name = "generalConfigDM";
    field.Type = TType.Struct;
    field.ID = 98;
    oprot.WriteFieldBegin(field);
    // Field 98 is written unconditionally, so generalConfigDM must be non-null.
    generalConfigDM.Write(oprot);
    oprot.WriteFieldEnd();
    field.Name = "assetBundlesDM";
    field.Type = TType.Map;
    field.ID = 99;
    oprot.WriteFieldBegin(field);
    {
      // Int keys for field 99 are declared as I32 and written without a cast.
      oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, assetBundlesDM.Count));
      foreach (int _iter632 in assetBundlesDM.Keys)
      {
        oprot.WriteI32(_iter632);
        assetBundlesDM[_iter632].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionLivesPointsMultipliersDM";
    field.Type = TType.Map;
    field.ID = 105;
    oprot.WriteFieldBegin(field);
    {
      // Keys are declared as Double because the protocol has no single-precision type.
      oprot.WriteMapBegin(new TMap(TType.Double, TType.Struct, missionLivesPointsMultipliersDM.Count));
      foreach (float _iter633 in missionLivesPointsMultipliersDM.Keys)
      {
        // Each float key widens to double exactly. For example, 0.1f goes out as a double slightly
        // above 0.1 and narrows back to exactly 0.1f in Read.
        oprot.WriteDouble(_iter633);
        missionLivesPointsMultipliersDM[_iter633].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionsControlVarsDM";
    field.Type = TType.Struct;
    field.ID = 106;
    oprot.WriteFieldBegin(field);
    // Field 106 is written unconditionally, so missionsControlVarsDM must be non-null.
    missionsControlVarsDM.Write(oprot);
    oprot.WriteFieldEnd();
    field.Name = "pushMessagesDM";
    field.Type = TType.List;
    field.ID = 108;
    oprot.WriteFieldBegin(field);
    {
      // The list header takes element type Struct and the array's Length, so a zero-length array
      // writes an empty list.
      oprot.WriteListBegin(new TList(TType.Struct, pushMessagesDM.Length));
      // Elements are written in index order, which Read restores by filling slots 0 to n-1.
      foreach (PushMessagesDM _iter634 in pushMessagesDM)
      {
        // A null slot in the array throws here.
        _iter634.Write(oprot);
      }
      oprot.WriteListEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "effectsDM";
    field.Type = TType.Map;
    field.ID = 109;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, effectsDM.Count));
      foreach (string _iter635 in effectsDM.Keys)
      {
        oprot.WriteString(_iter635);
        effectsDM[_iter635].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "skillTriggersDM";
    field.Type = TType.Map;
    field.ID = 110;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, skillTriggersDM.Count));
      foreach (string _iter636 in skillTriggersDM.Keys)
      {
        oprot.WriteString(_iter636);
        skillTriggersDM[_iter636].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "skillScopesDM";
    field.Type = TType.Map;
    field.ID = 111;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, skillScopesDM.Count));
      foreach (string _iter637 in skillScopesDM.Keys)
      {
        oprot.WriteString(_iter637);
        skillScopesDM[_iter637].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "ammountsDM";
    field.Type = TType.Map;
    field.ID = 112;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, ammountsDM.Count));
      foreach (string _iter638 in ammountsDM.Keys)
      {
        oprot.WriteString(_iter638);
        ammountsDM[_iter638].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "assetDefsDM";
    field.Type = TType.Map;
    field.ID = 113;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, assetDefsDM.Count));
      foreach (string _iter639 in assetDefsDM.Keys)
      {
        oprot.WriteString(_iter639);
        assetDefsDM[_iter639].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "killAchievementsDM";
    field.Type = TType.Map;
    field.ID = 115;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, killAchievementsDM.Count));
      foreach (string _iter640 in killAchievementsDM.Keys)
      {
        oprot.WriteString(_iter640);
        killAchievementsDM[_iter640].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionProgressAchievementsDM";
    field.Type = TType.Map;
    field.ID = 118;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, missionProgressAchievementsDM.Count));
      foreach (string _iter641 in missionProgressAchievementsDM.Keys)
      {
        oprot.WriteString(_iter641);
        missionProgressAchievementsDM[_iter641].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "compositeAchievementsDM";
    field.Type = TType.Map;
    field.ID = 119;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, compositeAchievementsDM.Count));
      foreach (string _iter642 in compositeAchievementsDM.Keys)
      {
        oprot.WriteString(_iter642);
        compositeAchievementsDM[_iter642].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "achievementsRewardsDM";
    field.Type = TType.Map;
    field.ID = 123;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, achievementsRewardsDM.Count));
      foreach (string _iter643 in achievementsRewardsDM.Keys)
      {
        oprot.WriteString(_iter643);
        achievementsRewardsDM[_iter643].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "energyAchievementsDM";
    field.Type = TType.Map;
    field.ID = 136;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, energyAchievementsDM.Count));
      foreach (string _iter644 in energyAchievementsDM.Keys)
      {
        oprot.WriteString(_iter644);
        energyAchievementsDM[_iter644].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "differentMissionsAchievementsDM";
    field.Type = TType.Map;
    field.ID = 137;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, differentMissionsAchievementsDM.Count));
      foreach (string _iter645 in differentMissionsAchievementsDM.Keys)
      {
        oprot.WriteString(_iter645);
        differentMissionsAchievementsDM[_iter645].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "actionsAchievementsDM";
    field.Type = TType.Map;
    field.ID = 138;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, actionsAchievementsDM.Count));
      foreach (string _iter646 in actionsAchievementsDM.Keys)
      {
        oprot.WriteString(_iter646);
        actionsAchievementsDM[_iter646].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "loginAchievementsDM";
    field.Type = TType.Map;
    field.ID = 139;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, loginAchievementsDM.Count));
      foreach (string _iter647 in loginAchievementsDM.Keys)
      {
        oprot.WriteString(_iter647);
        loginAchievementsDM[_iter647].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "softCurrencyAchievementsDM";
    field.Type = TType.Map;
    field.ID = 140;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, softCurrencyAchievementsDM.Count));
      foreach (string _iter648 in softCurrencyAchievementsDM.Keys)
      {
        oprot.WriteString(_iter648);
        softCurrencyAchievementsDM[_iter648].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "towerUpgradeAchievementDM";
    field.Type = TType.Map;
    field.ID = 146;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, towerUpgradeAchievementDM.Count));
      foreach (string _iter649 in towerUpgradeAchievementDM.Keys)
      {
        oprot.WriteString(_iter649);
        towerUpgradeAchievementDM[_iter649].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "towerPlacementAchievementDM";
    field.Type = TType.Map;
    field.ID = 147;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, towerPlacementAchievementDM.Count));
      foreach (string _iter650 in towerPlacementAchievementDM.Keys)
      {
        oprot.WriteString(_iter650);
        towerPlacementAchievementDM[_iter650].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "retentionMessageDM";
    field.Type = TType.Map;
    field.ID = 148;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, retentionMessageDM.Count));
      // Int keys for field 148 are written directly as I32.
      foreach (int _iter651 in retentionMessageDM.Keys)
      {
        oprot.WriteI32(_iter651);
        retentionMessageDM[_iter651].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "collectionsAchievementDM";
    field.Type = TType.Map;
    field.ID = 149;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, collectionsAchievementDM.Count));
      foreach (string _iter652 in collectionsAchievementDM.Keys)
      {
        oprot.WriteString(_iter652);
        collectionsAchievementDM[_iter652].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "towersUnlockedByMissionDM";
    field.Type = TType.Map;
    field.ID = 150;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, towersUnlockedByMissionDM.Count));
      foreach (string _iter653 in towersUnlockedByMissionDM.Keys)
      {
        oprot.WriteString(_iter653);
        towersUnlockedByMissionDM[_iter653].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "retentionRewardsDM";
    field.Type = TType.Map;
    field.ID = 154;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, retentionRewardsDM.Count));
      foreach (string _iter654 in retentionRewardsDM.Keys)
      {
        oprot.WriteString(_iter654);
        retentionRewardsDM[_iter654].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "batchRewardListsDM";
    field.Type = TType.Map;
    field.ID = 156;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, batchRewardListsDM.Count));
      foreach (string _iter655 in batchRewardListsDM.Keys)
      {
        oprot.WriteString(_iter655);
        batchRewardListsDM[_iter655].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "batchRewardsDM";
    field.Type = TType.Map;
    field.ID = 157;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, batchRewardsDM.Count));
      foreach (string _iter656 in batchRewardsDM.Keys)
      {
        oprot.WriteString(_iter656);
        batchRewardsDM[_iter656].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "dynamicTutorialLocalizationsDM";
    field.Type = TType.Map;
    field.ID = 160;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, dynamicTutorialLocalizationsDM.Count));
      foreach (string _iter657 in dynamicTutorialLocalizationsDM.Keys)
      {
        oprot.WriteString(_iter657);
        dynamicTutorialLocalizationsDM[_iter657].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "dynamicTutorialsDM";
    field.Type = TType.Map;
    field.ID = 161;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, dynamicTutorialsDM.Count));
      foreach (string _iter658 in dynamicTutorialsDM.Keys)
      {
        oprot.WriteString(_iter658);
        dynamicTutorialsDM[_iter658].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "playerRankAchievementDM";
    field.Type = TType.Map;
    field.ID = 162;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, playerRankAchievementDM.Count));
      foreach (string _iter659 in playerRankAchievementDM.Keys)
      {
        oprot.WriteString(_iter659);
        playerRankAchievementDM[_iter659].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "pointsMultipliersDM";
    field.Type = TType.Map;
    field.ID = 163;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, pointsMultipliersDM.Count));
      foreach (string _iter660 in pointsMultipliersDM.Keys)
      {
        oprot.WriteString(_iter660);
        pointsMultipliersDM[_iter660].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "antiCheatTowerLevelDM";
    field.Type = TType.Map;
    field.ID = 204;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, antiCheatTowerLevelDM.Count));
      foreach (string _iter661 in antiCheatTowerLevelDM.Keys)
      {
        oprot.WriteString(_iter661);
        antiCheatTowerLevelDM[_iter661].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    // Field 217 is emitted only when the struct is non-null and its flag is raised; otherwise no
    // header is written at all for ID 217.
    if (rewardsGeneralConfigDM != null && __isset.rewardsGeneralConfigDM) {
      field.Name = "rewardsGeneralConfigDM";
      field.Type = TType.Struct;
      field.ID = 217;
      oprot.WriteFieldBegin(field);
      rewardsGeneralConfigDM.Write(oprot);
      oprot.WriteFieldEnd();
    }
    // Field 221 follows the same double condition as the other optional members.
    if (preBuiltEntitiesDM != null && __isset.preBuiltEntitiesDM) {
      field.Name = "preBuiltEntitiesDM";
      field.Type = TType.Map;
      field.ID = 221;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, preBuiltEntitiesDM.Count));
        foreach (string _iter662 in preBuiltEntitiesDM.Keys)
        {
          oprot.WriteString(_iter662);
          preBuiltEntitiesDM[_iter662].Write(oprot);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    // Field 223 follows the same double condition.
    if (planetaryStarsAchievementDM != null && __isset.planetaryStarsAchievementDM) {
      field.Name = "planetaryStarsAchievementDM";
      field.Type = TType.Map;
      field.ID = 223;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, planetaryStarsAchievementDM.Count));
        foreach (string _iter663 in planetaryStarsAchievementDM.Keys)
        {
          oprot.WriteString(_iter663);
          planetaryStarsAchievementDM[_iter663].Write(oprot);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    // Field 229 is written only with its flag raised, even though RewardSetDM maps elsewhere are
    // always written.
    if (gachaRewardsDM != null && __isset.gachaRewardsDM) {
      field.Name = "gachaRewardsDM";
      field.Type = TType.Map;
      field.ID = 229;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, gachaRewardsDM.Count));
        foreach (string _iter664 in gachaRewardsDM.Keys)
        {
          oprot.WriteString(_iter664);
          gachaRewardsDM[_iter664].Write(oprot);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    // Required fields resume at ID 1000 after the optional block, keeping the output in ascending
    // ID order.
    field.Name = "championXPItemsDM";
    field.Type = TType.Map;
    field.ID = 1000;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, championXPItemsDM.Count));
      foreach (string _iter665 in championXPItemsDM.Keys)
      {
        oprot.WriteString(_iter665);
        championXPItemsDM[_iter665].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "acceleratorsDM";
    field.Type = TType.Map;
    field.ID = 1001;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, acceleratorsDM.Count));
      foreach (string _iter666 in acceleratorsDM.Keys)
      {
        oprot.WriteString(_iter666);
        acceleratorsDM[_iter666].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "championsDM";
    field.Type = TType.Map;
    field.ID = 1002;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, championsDM.Count));
      foreach (string _iter667 in championsDM.Keys)
      {
        oprot.WriteString(_iter667);
        championsDM[_iter667].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "championRaritiesDM";
    field.Type = TType.Map;
    field.ID = 1003;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, championRaritiesDM.Count));
      foreach (string _iter668 in championRaritiesDM.Keys)
      {
        oprot.WriteString(_iter668);
        championRaritiesDM[_iter668].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "perksDM";
    field.Type = TType.Map;
    field.ID = 1004;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, perksDM.Count));
      foreach (string _iter669 in perksDM.Keys)
      {
        oprot.WriteString(_iter669);
        perksDM[_iter669].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "gachaDM";
    field.Type = TType.Map;
    field.ID = 1005;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, gachaDM.Count));
      foreach (string _iter670 in gachaDM.Keys)
      {
        oprot.WriteString(_iter670);
        gachaDM[_iter670].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "gachaLotDM";
    field.Type = TType.Map;
    field.ID = 1006;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, gachaLotDM.Count));
      foreach (string _iter671 in gachaLotDM.Keys)
      {
        oprot.WriteString(_iter671);
        gachaLotDM[_iter671].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "championsXPRequirementsDM";
    field.Type = TType.Map;
    field.ID = 1007;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, championsXPRequirementsDM.Count));
      foreach (string _iter672 in championsXPRequirementsDM.Keys)
      {
        oprot.WriteString(_iter672);
        championsXPRequirementsDM[_iter672].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "championsLuckIncreaseDM";
    field.Type = TType.Map;
    field.ID = 1008;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, championsLuckIncreaseDM.Count));
      foreach (string _iter673 in championsLuckIncreaseDM.Keys)
      {
        oprot.WriteString(_iter673);
        championsLuckIncreaseDM[_iter673].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "activePerksAchievementsDM";
    field.Type = TType.Map;
    field.ID = 1009;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, activePerksAchievementsDM.Count));
      foreach (string _iter674 in activePerksAchievementsDM.Keys)
      {
        oprot.WriteString(_iter674);
        activePerksAchievementsDM[_iter674].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "championPromotesAchievementsDM";
    field.Type = TType.Map;
    field.ID = 1010;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, championPromotesAchievementsDM.Count));
      foreach (string _iter675 in championPromotesAchievementsDM.Keys)
      {
        oprot.WriteString(_iter675);
        championPromotesAchievementsDM[_iter675].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionRevivesDM";
    field.Type = TType.Map;
    field.ID = 1011;
    oprot.WriteFieldBegin(field);
    {
      // Int keys for field 1011 are written as I32.
      oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, missionRevivesDM.Count));
      foreach (int _iter676 in missionRevivesDM.Keys)
      {
        oprot.WriteI32(_iter676);
        missionRevivesDM[_iter676].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "tasksDM";
    field.Type = TType.Map;
    field.ID = 1012;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, tasksDM.Count));
      foreach (string _iter677 in tasksDM.Keys)
      {
        oprot.WriteString(_iter677);
        tasksDM[_iter677].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "storeDM";
    field.Type = TType.Map;
    field.ID = 1013;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, storeDM.Count));
      foreach (string _iter678 in storeDM.Keys)
      {
        oprot.WriteString(_iter678);
        storeDM[_iter678].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "dailyStoreDM";
    field.Type = TType.Map;
    field.ID = 1014;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, dailyStoreDM.Count));
      foreach (string _iter679 in dailyStoreDM.Keys)
      {
        oprot.WriteString(_iter679);
        dailyStoreDM[_iter679].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "taskRewardSetsDM";
    field.Type = TType.Map;
    field.ID = 1015;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, taskRewardSetsDM.Count));
      foreach (string _iter680 in taskRewardSetsDM.Keys)
      {
        oprot.WriteString(_iter680);
        taskRewardSetsDM[_iter680].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionRewardSetsDM";
    field.Type = TType.Map;
    field.ID = 1016;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, missionRewardSetsDM.Count));
      foreach (string _iter681 in missionRewardSetsDM.Keys)
      {
        oprot.WriteString(_iter681);
        missionRewardSetsDM[_iter681].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "playerRankRequirementsDM";
    field.Type = TType.Map;
    field.ID = 1017;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, playerRankRequirementsDM.Count));
      foreach (string _iter682 in playerRankRequirementsDM.Keys)
      {
        oprot.WriteString(_iter682);
        playerRankRequirementsDM[_iter682].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionsInfoDM";
    field.Type = TType.Map;
    field.ID = 1018;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, missionsInfoDM.Count));
      foreach (string _iter683 in missionsInfoDM.Keys)
      {
        oprot.WriteString(_iter683);
        missionsInfoDM[_iter683].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "rouletteChanceSetsDM";
    field.Type = TType.Map;
    field.ID = 1019;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, rouletteChanceSetsDM.Count));
      foreach (string _iter684 in rouletteChanceSetsDM.Keys)
      {
        oprot.WriteString(_iter684);
        rouletteChanceSetsDM[_iter684].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "rouletteRewardSetsDM";
    field.Type = TType.Map;
    field.ID = 1020;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, rouletteRewardSetsDM.Count));
      foreach (string _iter685 in rouletteRewardSetsDM.Keys)
      {
        oprot.WriteString(_iter685);
        rouletteRewardSetsDM[_iter685].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "rouletteLotDM";
    field.Type = TType.Map;
    field.ID = 1021;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, rouletteLotDM.Count));
      foreach (string _iter686 in rouletteLotDM.Keys)
      {
        oprot.WriteString(_iter686);
        rouletteLotDM[_iter686].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "specificPerkListDM";
    field.Type = TType.Map;
    field.ID = 1022;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, specificPerkListDM.Count));
      foreach (string _iter687 in specificPerkListDM.Keys)
      {
        oprot.WriteString(_iter687);
        specificPerkListDM[_iter687].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "rankXPItemsDM";
    field.Type = TType.Map;
    field.ID = 1023;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, rankXPItemsDM.Count));
      foreach (string _iter688 in rankXPItemsDM.Keys)
      {
        oprot.WriteString(_iter688);
        rankXPItemsDM[_iter688].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "missionsXPDM";
    field.Type = TType.Map;
    field.ID = 1024;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, missionsXPDM.Count));
      foreach (string _iter689 in missionsXPDM.Keys)
      {
        oprot.WriteString(_iter689);
        missionsXPDM[_iter689].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "championLevelAchievementsDM";
    field.Type = TType.Map;
    field.ID = 1025;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, championLevelAchievementsDM.Count));
      foreach (string _iter690 in championLevelAchievementsDM.Keys)
      {
        oprot.WriteString(_iter690);
        championLevelAchievementsDM[_iter690].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "tutorialChampionUnlockDM";
    field.Type = TType.Map;
    field.ID = 1026;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, tutorialChampionUnlockDM.Count));
      foreach (string _iter691 in tutorialChampionUnlockDM.Keys)
      {
        oprot.WriteString(_iter691);
        tutorialChampionUnlockDM[_iter691].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "migrationTowerLevelDM";
    field.Type = TType.Map;
    field.ID = 1027;
    oprot.WriteFieldBegin(field);
    {
      // Int keys for field 1027 are written as I32.
      oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, migrationTowerLevelDM.Count));
      foreach (int _iter692 in migrationTowerLevelDM.Keys)
      {
        oprot.WriteI32(_iter692);
        migrationTowerLevelDM[_iter692].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "migrationConsumablesDM";
    field.Type = TType.Map;
    field.ID = 1028;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, migrationConsumablesDM.Count));
      foreach (string _iter693 in migrationConsumablesDM.Keys)
      {
        oprot.WriteString(_iter693);
        migrationConsumablesDM[_iter693].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "migrationRelicsDM";
    field.Type = TType.Map;
    field.ID = 1029;
    oprot.WriteFieldBegin(field);
    {
      // The second enum-keyed map uses the same I32 declaration as field 38.
      oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, migrationRelicsDM.Count));
      foreach (RelicRarity _iter694 in migrationRelicsDM.Keys)
      {
        // The cast to int mirrors Read's cast back to RelicRarity for field 1029.
        oprot.WriteI32((int)_iter694);
        migrationRelicsDM[_iter694].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "migrationEventHeroesDM";
    field.Type = TType.Map;
    field.ID = 1030;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, migrationEventHeroesDM.Count));
      foreach (string _iter695 in migrationEventHeroesDM.Keys)
      {
        oprot.WriteString(_iter695);
        migrationEventHeroesDM[_iter695].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "migrationDuplicatedHeroesDM";
    field.Type = TType.Map;
    field.ID = 1031;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, migrationDuplicatedHeroesDM.Count));
      foreach (string _iter696 in migrationDuplicatedHeroesDM.Keys)
      {
        oprot.WriteString(_iter696);
        migrationDuplicatedHeroesDM[_iter696].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "migrationWorldRelicCompensationsDM";
    field.Type = TType.Map;
    field.ID = 1032;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, migrationWorldRelicCompensationsDM.Count));
      foreach (string _iter697 in migrationWorldRelicCompensationsDM.Keys)
      {
        oprot.WriteString(_iter697);
        migrationWorldRelicCompensationsDM[_iter697].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "migrationRelicSwapDM";
    field.Type = TType.Map;
    field.ID = 1033;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, migrationRelicSwapDM.Count));
      foreach (string _iter698 in migrationRelicSwapDM.Keys)
      {
        oprot.WriteString(_iter698);
        migrationRelicSwapDM[_iter698].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "perkLocalizationsDM";
    field.Type = TType.Map;
    field.ID = 1034;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, perkLocalizationsDM.Count));
      foreach (string _iter699 in perkLocalizationsDM.Keys)
      {
        oprot.WriteString(_iter699);
        perkLocalizationsDM[_iter699].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "gachaBoxDM";
    field.Type = TType.Map;
    field.ID = 1035;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, gachaBoxDM.Count));
      foreach (string _iter700 in gachaBoxDM.Keys)
      {
        oprot.WriteString(_iter700);
        gachaBoxDM[_iter700].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "boxGachaRewardsDM";
    field.Type = TType.Map;
    field.ID = 1036;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, boxGachaRewardsDM.Count));
      foreach (string _iter701 in boxGachaRewardsDM.Keys)
      {
        oprot.WriteString(_iter701);
        boxGachaRewardsDM[_iter701].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "raidLotDM";
    field.Type = TType.Map;
    field.ID = 1037;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, raidLotDM.Count));
      foreach (string _iter702 in raidLotDM.Keys)
      {
        oprot.WriteString(_iter702);
        raidLotDM[_iter702].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "raidRewardSetsDM";
    field.Type = TType.Map;
    field.ID = 1038;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, raidRewardSetsDM.Count));
      foreach (string _iter703 in raidRewardSetsDM.Keys)
      {
        oprot.WriteString(_iter703);
        raidRewardSetsDM[_iter703].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "raidAchievementsDM";
    field.Type = TType.Map;
    field.ID = 1039;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, raidAchievementsDM.Count));
      foreach (string _iter704 in raidAchievementsDM.Keys)
      {
        oprot.WriteString(_iter704);
        raidAchievementsDM[_iter704].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "stepUpStoreOffersDM";
    field.Type = TType.Map;
    field.ID = 1040;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, stepUpStoreOffersDM.Count));
      foreach (string _iter705 in stepUpStoreOffersDM.Keys)
      {
        oprot.WriteString(_iter705);
        stepUpStoreOffersDM[_iter705].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    field.Name = "taskAchievementsDM";
    field.Type = TType.Map;
    // Field 1041 is the last field written before the Stop marker.
    field.ID = 1041;
    oprot.WriteFieldBegin(field);
    {
      oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, taskAchievementsDM.Count));
      foreach (string _iter706 in taskAchievementsDM.Keys)
      {
        oprot.WriteString(_iter706);
        taskAchievementsDM[_iter706].Write(oprot);
      }
      oprot.WriteMapEnd();
    }
    oprot.WriteFieldEnd();
    // Emits the marker that ends Read's field loop. Without it, a reader would treat whatever
    // bytes follow as another field header.
    oprot.WriteFieldStop();
    // Closes the struct opened by WriteStructBegin.
    oprot.WriteStructEnd();
  }
  /// <summary>
  /// Serializable so the flags are copied along with the outer object by .NET runtime
  /// serialisation.
  /// </summary>
  [Serializable]
  public struct Isset {
    /// <summary>
    /// One bool per optional member, each defaulting to false. They are set only by the matching
    /// property setters and cleared by nothing in this type.
    /// </summary>
    public bool skillsDM;
    public bool rewardsGeneralConfigDM;
    public bool preBuiltEntitiesDM;
    public bool planetaryStarsAchievementDM;
    public bool gachaRewardsDM;
  }
}
