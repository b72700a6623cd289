/*
 * Gathers the client's game configuration into a single object. Most of it is dictionaries of
 * definition records keyed by string ids; some maps are keyed by enums, ints or a float, and there
 * are a few single config records and plain int lists. The class implements Thrift's TBase, so an
 * instance is read from and written to Thrift protocols as one struct. Other code reads the public
 * fields directly, while the underscore-prefixed private fields are reachable only through members
 * of this class. A static reference exposes one shared instance, and a static flag marks when its
 * post-processing has completed.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;

[Serializable]
public partial class ClientDataModel : TAbstractBase, TBase
{
	/// <summary>
	/// Keyed by string id. tDamageRelicDM, tASpeedRelicDM and tCChanceRelicDM below hold the same
	/// RelicDM type in separate maps, so adding or removing an entry in one map leaves the others
	/// unchanged.
	/// </summary>
	public Dictionary<string, RelicDM> relicsDM;
	/// <summary>
	/// A plain list of ints read by position, next to the string-keyed championsXPRequirementsDM.
	/// It is null until assigned, and an index at or past Count throws ArgumentOutOfRangeException.
	/// </summary>
	public List<int> championsXPRequirementsList;
	/// <summary>
	/// Same shape as championsXPRequirementsList and paired in name with playerRankRequirementsDM.
	/// Any positional lookup must keep the index below Count.
	/// </summary>
	public List<int> playerRankRequirementsList;
	public Dictionary<string, AchievementDM> achievementsDM;
	/// <summary>
	/// Keyed by the TowerClass enum, so it holds at most one TowerDM per enum value. towersDM,
	/// whose keys are string ids, has no such limit.
	/// </summary>
	public Dictionary<TowerClass, TowerDM> baseTowers;
	public Dictionary<string, ChallengeTypeDM> challengeTypesDM;

	/// <summary>
	/// Private; AchievementPostProcess fills it with one entry per AchievementType.
	/// </summary>
	private Dictionary <AchievementType, bool> availableAchievements;
	/// <summary>
	/// The only field with an initializer. Right after construction it is an empty, non-null
	/// dictionary, while every other reference field starts as null, so lookups on it are possible
	/// before any data arrives.
	/// </summary>
	public Dictionary<string, ChampionDM> badgesToChampionDict = new Dictionary<string, ChampionDM>();
	/// <summary>
	/// A plain float like maxChampionHPStatMultiplier below. Both read 0 until set, so any product
	/// taken with them before loading is 0, not 1.
	/// </summary>
	public float maxChampionDamageStatMultiplier;
	public float maxChampionHPStatMultiplier;
	/// <summary>
	/// Holds the same ChampionLuckIncreaseDM type as championsLuckIncreaseDM. Because it is a list,
	/// it keeps its order and allows duplicates, which the dictionary's unique string keys do not.
	/// </summary>
	public List<ChampionLuckIncreaseDM> championLuckIncreaseList;
	/// <summary>
	/// Private; FeaturesPostProcess fills it with the features this client may use.
	/// </summary>
	private List<FeatureType> enabledFeatures;

	/// <summary>
	/// From here down, the underscore-prefixed maps are private. Other classes reach this event,
	/// arena and challenge data only through members of this class, and each map stays null until
	/// filled.
	/// </summary>
	private Dictionary<string, PromotionDM> _promotionsDM;
	private Dictionary<string, SWTDEventDM> _eventsDM;

	private Dictionary<string, BoardDM> _boardsDM;

	private Dictionary<string, ChallengeDM> _challengesDM;
	private Dictionary<string, AssetScreenDM> _eventScreensDM;
	private Dictionary<string, LockedTowerSpotsChallengeTypeDM> _lockedTowerSpotsChallengeTypesDM;
	private Dictionary<string, InitialScrapsChallengeTypeDM> _initialScrapsChallengeTypesDM;
	private Dictionary<string, AllowedTowersChallengeTypeDM> _allowedTowersChallengeTypesDM;

	private Dictionary<string, DefensePointsChallengeTypeDM> _defensePointsChallengeTypesDM;
	private Dictionary<string, NoHeroesChallengeTypeDM> _noHeroesChallengeTypesDM;
	private Dictionary<string, NoConsumablesChallengeTypeDM> _noConsumablesChallengeTypesDM;
	private Dictionary<string, EventDayDM> _eventDaysDM;
	/// <summary>
	/// A single record rather than a map, so the model holds exactly one special-wave configuration
	/// for events.
	/// </summary>
	private EventSpecialWaveDM _eventSpecialWavesDM;
	private EventControlVarsDM _eventControlVarsDM;
	private Dictionary<string, RewardSetDM> _eventRewardSetDM;
	private RewardsGeneralConfigDM _rewardsGeneralConfigDM;
	private Dictionary<string, AssetScreenDM> _generalAssetsDM;

	private Dictionary<string, PreBuiltEntityDM> _preBuiltEntitiesDM;

	private Dictionary<string, PlanetaryStarsAchievementDM> _planetaryStarsAchievementDM;
	private Dictionary<string, EventPointsRewardDM> _eventPointsRewardDM;
	private Dictionary<string, EventDayBracketRewardsDM> _eventDayBracketRewardsDM;

	private Dictionary<string, HowToPlayFirstTimeHelpPageDM> _howToPlayFirstTimeHelpPagesDM;
	private Dictionary<string, LocalizationDM> _eventUILocalizationsDM;
	/// <summary>
	/// Keyed by the Bracket enum, giving at most one promotion record per bracket. Reading a
	/// missing bracket through the indexer throws KeyNotFoundException, while TryGetValue returns
	/// false.
	/// </summary>
	private Dictionary<Bracket, BracketPromotionDM> _bracketPromotionsDM;
	private Dictionary<Bracket, EventGroupMakingDM> _eventGroupMakingDM;

	private Dictionary<string, ArenaDM> _arenasDM;
	/// <summary>
	/// Keyed by int rather than by string id, so callers must pass the numeric key. For example,
	/// the key 3 and the string "3" are unrelated.
	/// </summary>
	private Dictionary<int, EliteEPMultiplierDM> _eliteEPMultiplierDM;
	/// <summary>
	/// Uses the same SWTDEventDM type as _eventsDM but in a separate map, so the same id can name
	/// one event in each map without a clash. _arenaEventDaysDM below mirrors _eventDaysDM in the
	/// same way.
	/// </summary>
	private Dictionary<string, SWTDEventDM> _arenaEventsDM;
	private Dictionary<string, EventDayDM> _arenaEventDaysDM;

	private ArenaControlVarsDM _arenaControlVarsDM;
	private Dictionary<string, TowerSetupDM> _towerSetupsDM;
	private Dictionary<string, ArenaEnemyEventPointsDM> _arenaEnemyEventPointsDM;

	private Dictionary<string, EventPointsBoostDM> _eventPointsBoostDM;
	private Dictionary<string, ArenaTop100RewardDM> _arenaTop100RewardsDM;
	private Dictionary<string, ArenaWaveDM> _arenaWaveConfigsDM;
	private Dictionary<string, ArenaEnemyGroupDM> _arenaEnemyGroupsDM;
	private Dictionary<string, ArenaEnemyGroupModifierDM> _arenaEnemyGroupModifiersDM;
	private Dictionary<string, ArenaEnemyFrenzyPointsDM> _arenaEnemyFrenzyPointsDM;
	private Dictionary<string, ArenaPowerUpDM> _arenaPowerUpsDM;

	private Dictionary<string, LocalizationDM> _arenaLocalizationsDM;

	private Dictionary<string, ScenarioFeaturesConfigDM> _scenarioFeaturesConfigsDM;

	/// <summary>
	/// A single record, the arena counterpart of _eventSpecialWavesDM. Note that it is typed
	/// ArenaEventSpecialWaveDM rather than EventSpecialWaveDM.
	/// </summary>
	private ArenaEventSpecialWaveDM _eventArenaSpecialWavesDM;
	private Dictionary<string, AssetScreen2DM> _arenaEventScreensDM;
	private Dictionary<string, ArenaEntitiesMovementSpeedModDM> _entitiesMovementSpeedModsDM;
	private Dictionary<string, RewardSetDM> _arenaRewardSetDM;
	private Dictionary<string, EventPointsRewardDM> _arenaPointsRewardDM;
	private Dictionary<string, EventDayBracketRewardsDM> _arenaDayBracketRewardsDM;
	private Dictionary<string, RewardSetDM> _arenaRouletteRewardSetsDM;

	/// <summary>
	/// A single record rather than a map, so it is null until assigned and has no key to look up.
	/// </summary>
	public DataModelInfo infoDM;
	public Dictionary<string, EnemyDM> enemiesDM;
	public Dictionary<string, TowerDM> towersDM;
	public Dictionary<string, SkillDM> skillsDM;
	public Dictionary<string, EffectDM> effectsDM;
	public Dictionary<string, SkillTriggerDM> skillTriggersDM;
	public Dictionary<string, SkillScopeDM> skillScopesDM;
	public Dictionary<string, AmountDM> ammountsDM;
	public Dictionary<string, AssetDefDM> assetDefsDM;
	public Dictionary<string, StatusDM> statusesDM;
	public Dictionary<string, CollectionsAchievementDM> collectionsAchievementDM;
	public Dictionary<string, CurrencyDM> currenciesDM;
	public Dictionary<RelicRarity, RelicRarityDM> relicRaritiesDM;
	public Dictionary<string, BinaryVersionDM> binaryVersionsDM;
	public Dictionary<string, TimerDM> timersDM;
	public Dictionary<string, FeatureDM> featuresDM;
	public Dictionary<string, MissionDM> missionsDM;
	public Dictionary<string, WaveDM> wavesDM;
	public Dictionary<string, SubwaveDM> subWavesDM;
	public Dictionary<string, EnemyGroupDM> enemyGroupsDM;
	public Dictionary<string, SpawnEntityDM> spawnsDM;
	public Dictionary<string, WorldDM> worldsDM;
	public Dictionary<string, WaveDialogDM> waveDialogsDM;
	public Dictionary<string, RelicDM> tDamageRelicDM;
	public Dictionary<string, RelicDM> tASpeedRelicDM;
	public Dictionary<string, RelicDM> tCChanceRelicDM;
	public Dictionary<string, RewardSetDM> specialRewardsDM;
	public Dictionary<string, RewardSetDM> storeRewardsDM;
	public Dictionary<string, InteractiveElementDM> interactiveElementsDM;
	public Dictionary<string, HardCurrencyOfferDM> hardCurrencyStoreDM;
	public Dictionary<string, LocalizationDM> perkItemsLocalizationsDM;
	public Dictionary<string, LocalizationDM> localizationsDM;
	public Dictionary<string, LocalizationDM> heroLocalizationsDM;
	public Dictionary<string, LocalizationDM> explorationLocalizationDM;
	public Dictionary<string, LocalizationDM> towerLocalizationDM;
	public Dictionary<string, LocalizationDM> enemyLocalizationDM;
	public Dictionary<string, LocalizationDM> heroActiveSkillsLocalizationDM;
	public Dictionary<string, LocalizationDM> heroPassiveSkillsLocalizationDM;
	public Dictionary<string, LocalizationDM> tutorialLocalizationsDM;
	public Dictionary<string, LocalizationDM> postTutorialLocalizationsDM;
	public Dictionary<string, LocalizationDM> achievementLocalizationsDM;
	public Dictionary<string, LocalizationDM> retentionLocalizationsDM;
	public Dictionary<string, LocalizationDM> storeLocalizationDM;
	public Dictionary<string, LocalizationDM> relicLocalizationsDM;
	public Dictionary<string, LocalizationDM> perkLocalizationsDM;
	public Dictionary<string, DamageTypeSkillDM> damageTypeSkillsDM;
	public Dictionary<string, MissionDifficultyDM> missionDifficultiesDM;
	public EntitiesControlVarsDM entitiesControlVarsDM;
	public GeneralConfigDM generalConfigDM;
	/// <summary>
	/// Keyed by int, unlike most maps in this class, so string ids cannot be used to look it up.
	/// </summary>
	public Dictionary<int, AssetBundleDM> assetBundlesDM;
	public MissionsControlVarsDM missionsControlVarsDM;
	public Dictionary<string, DebrisCostsDM> debrisCostsDM;
	public Dictionary<string, DebrisEntityDM> debrisEntitiesDM;
	/// <summary>
	/// Keyed by float, so a lookup hits only when the float matches a stored key bit for bit. A
	/// computed value that differs from the key in its last bit misses, which makes TryGetValue the
	/// safer lookup here.
	/// </summary>
	public Dictionary<float, MissionLivesPointsMultipliersDM> missionLivesPointsMultipliersDM;
	public Dictionary<string, PointsMultiplierDM> pointsMultipliersDM;
	/// <summary>
	/// Its values are AchievementCategory itself, not a DM record type like the neighbouring
	/// achievement maps.
	/// </summary>
	public Dictionary<string, AchievementCategory> achievementCategoryDM;
	public Dictionary<string, RewardSetDM> achievementsRewardsDM;
	public Dictionary<string, KillAchievementDM> killAchievementsDM;
	public Dictionary<string, MissionProgressAchievementDM> missionProgressAchievementsDM;
	public Dictionary<string, DifferentMissionsAchievementDM> differentMissionsAchievementsDM;
	public Dictionary<string, EnergyAchievementDM> energyAchievementsDM;
	public Dictionary<string, LoginAchievementDM> loginAchievementsDM;
	public Dictionary<string, SoftCurrencyAchievementDM> softCurrencyAchievementsDM;
	public Dictionary<string, ActionsAchievementDM> actionsAchievementsDM;
	public Dictionary<string, TowerUpgradeAchievementDM> towerUpgradeAchievementDM;
	public Dictionary<string, TowerPlacementAchievementDM> towerPlacementAchievementDM;
	public Dictionary<string, CompositeAchievementDM> compositeAchievementsDM;
	public Dictionary<string, PlayerRankAchievementDM> playerRankAchievementDM;
	public Dictionary<string, TowersUnlockedByMissionDM> towersUnlockedByMissionDM;
	public Dictionary<int, RetentionMessageDM> retentionMessageDM;
	public Dictionary<string, RewardSetDM> retentionRewardsDM;
	public Dictionary<string, LocalizationDM> dynamicTutorialLocalizationsDM;
	public Dictionary<string, DynamicTutorialsDM> dynamicTutorialsDM;
	public Dictionary<string, SoundAssetDM> soundAssetsDM;
	public Dictionary<string, AttackSoundDM> attackSoundsDM;
	public Dictionary<string, GeneralSoundDM> generalSoundsDM;
	public Dictionary<string, RewardSetDM> gachaRewardsDM;
	public Dictionary<string, HowToPlayEventPageDM> howToPlayEventPagesDM;
	public Dictionary<string, LocalizationDM> howToPlayLocalizationsDM;
	public Dictionary<string, RewardSetDM> eventRouletteRewardSetsDM;
	public Dictionary<int, EventPointsDifficultyMultiplierDM> eventPointsDifficultyMultipliersDM;
	public Dictionary<string, HowToPlayEventPageDM> arenaHowToPlayEventPagesDM;
	public Dictionary<string, HowToPlayFirstTimeHelpPageDM> arenaHowToPlayFirstTimeHelpPagesDM;
	public Dictionary<string, ChampionXPItemDM> championXPItemsDM;
	public Dictionary<string, AcceleratorDM> acceleratorsDM;
	public Dictionary<string, ChampionDM> championsDM;
	public Dictionary<string, ChampionRarityDM> championRaritiesDM;
	public Dictionary<string, PerkDM> perksDM;
	public Dictionary<string, GachaDM> gachaDM;
	/// <summary>
	/// Holds the same ClientGachaLotDM type as rouletteLotDM further down, in a separate map with
	/// its own keys.
	/// </summary>
	public Dictionary<string, ClientGachaLotDM> gachaLotDM;
	public Dictionary<string, ChampionXPRequirementDM> championsXPRequirementsDM;
	public Dictionary<string, ChampionLuckIncreaseDM> championsLuckIncreaseDM;
	public Dictionary<string, ActivePerksAchievementDM> activePerksAchievementsDM;
	public Dictionary<string, ChampionPromotesAchievementDM> championPromotesAchievementsDM;
	public Dictionary<string, PromoBannerDM> promoBannersDM;
	public Dictionary<int, MissionReviveDM> missionRevivesDM;
	public Dictionary<string, TaskDM> tasksDM;
	public Dictionary<string, StoreOfferDM> storeDM;
	public Dictionary<string, DailyStoreOfferDM> dailyStoreDM;
	public Dictionary<string, RewardSetDM> taskRewardSetsDM;
	public Dictionary<string, PlayerRankRequirementDM> playerRankRequirementsDM;
	public Dictionary<string, RewardSetDM> missionRewardSetsDM;
	public Dictionary<string, MissionInfoDM> missionsInfoDM;
	public Dictionary<string, RewardSetDM> rouletteRewardSetsDM;
	public Dictionary<string, ClientGachaLotDM> rouletteLotDM;
	public Dictionary<string, SpecificPerkListAchievementDM> specificPerkListDM;
	public Dictionary<string, RankXPItemDM> rankXPItemsDM;
	public Dictionary<string, MissionXPDM> missionsXPDM;
	public Dictionary<TowerClass, TowerRankingConfigDM> towerRankingsDM;
	public Dictionary<string, ChampionLevelAchievementDM> championLevelAchievementsDM;
	public Dictionary<string, LocalizationDM> tipLocalizationsDM;
	/// <summary>
	/// Int-keyed, like championHPStatMultipliersDM below. An int missing from the map throws on
	/// indexer access, so use TryGetValue for keys that may be absent.
	/// </summary>
	public Dictionary<int, DamageStatMultiplierDM> championDamageStatMultipliersDM;
	public Dictionary<int, HPStatMultiplierDM> championHPStatMultipliersDM;
	public Dictionary<string, ClientGachaBoxDM> gachaBoxDM;
	public Dictionary<string, RewardSetDM> boxGachaRewardsDM;
	public Dictionary<string, RaidAchievementDM> raidAchievementsDM;
	public Dictionary<string, LocalizationDM> taskLocalizationsDM;
	public Dictionary<string, StepUpStoreOfferDM> stepUpStoreOffersDM;
	public Dictionary<string, TaskAchievementDM> taskAchievementsDM;
	public Dictionary<int, CreditsTitleAndTextDM> creditsFirstContentsDM;
	public Dictionary<int, CreditsTitleAndContentsDM> creditsScrollObjectsDM;

	/// <summary>
	/// Follows the Thrift convention of a per-instance record of which fields have been set.
	/// </summary>
	public Isset __isset;

	/// <summary>
	/// Static, so every reader in the process shares one instance. It is null until some code
	/// assigns it, and assigning a new model swaps it for all readers at once; this class adds no
	/// locking around it.
	/// </summary>
	public static ClientDataModel current;
	/// <summary>
	/// Process-wide flag that starts false and is set at the end of PostProcess. Because it is static,
	/// replacing current leaves it unchanged, so code that swaps in a freshly loaded model must
	/// reset it too, or readers will treat unprocessed data as ready.
	/// </summary>
	public static bool postProcessFinished;

	/// <summary>
	/// Parameterless and empty. A new instance therefore has every collection null except
	/// badgesToChampionDict, and every number is zero. The fields must be filled, for example
	/// through TBase's Read, before any lookup.
	/// </summary>
	public ClientDataModel()
	{
	}
}
