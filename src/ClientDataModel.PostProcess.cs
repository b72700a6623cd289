/*
 * Builds the client's game-data model from a large set of id-keyed tables and then, in
 * PostProcess, turns the string ids inside those records into direct object links and derived
 * lists. The constructor only stores the tables it is given. PostProcess then runs a fixed
 * sequence of steps that fill in skills, statuses, relics, XP tables, worlds, challenges and
 * features. Several steps depend on earlier ones, for example challenge types before challenges,
 * and skills before statuses. The user profile is told to re-read only after every step has
 * finished, and then postProcessFinished is set. IsFeatureEnabled and IdForFeature read the
 * enabledFeatures list, so they are meaningful only after FeaturesPostProcess has run.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

	public partial class ClientDataModel : TAbstractBase, TBase {
		/// <summary>
		/// Runs this() first and then stores every argument in the field of the same name. Each
		/// dictionary is stored by reference, so the model and the caller share the same instances
		/// and later edits through either side are seen by both. The challenge-type and challenge
		/// tables, availableAchievements and relicsDM are not parameters here.
		/// </summary>
		public ClientDataModel(DataModelInfo infoDM,
		                       Dictionary<string, EnemyDM> enemiesDM,
		                       Dictionary<string, TowerDM> towersDM,
		                       Dictionary<string, SkillDM> skillsDM,
		                       Dictionary<string, EffectDM> effectsDM,
		                       Dictionary<string, SkillTriggerDM> skillTriggersDM,
		                       Dictionary<string, SkillScopeDM> skillScopesDM,
		                       Dictionary<string, AmountDM> ammountsDM,
		                       Dictionary<string, AssetDefDM> assetDefsDM,
		                       Dictionary<string, StatusDM> statusesDM,
		                       Dictionary<string, CollectionsAchievementDM> collectionsAchievementDM,
		                       Dictionary<string, CurrencyDM> currenciesDM,
		                       Dictionary<RelicRarity, RelicRarityDM> relicRaritiesDM,
		                       Dictionary<string, BinaryVersionDM> binaryVersionsDM,
		                       Dictionary<string, TimerDM> timersDM,
		                       Dictionary<string, FeatureDM> featuresDM,
		                       Dictionary<string, MissionDM> missionsDM,
		                       Dictionary<string, WaveDM> wavesDM,
		                       Dictionary<string, SubwaveDM> subWavesDM,
		                       Dictionary<string, EnemyGroupDM> enemyGroupsDM,
		                       Dictionary<string, SpawnEntityDM> spawnsDM,
		                       Dictionary<string, WorldDM> worldsDM,
		                       Dictionary<string, WaveDialogDM> waveDialogsDM,
		                       Dictionary<string, RelicDM> tDamageRelicDM,
		                       Dictionary<string, RelicDM> tASpeedRelicDM,
		                       Dictionary<string, RelicDM> tCChanceRelicDM,
		                       Dictionary<string, RewardSetDM> specialRewardsDM,
		                       Dictionary<string, RewardSetDM> storeRewardsDM,
		                       Dictionary<string, InteractiveElementDM> interactiveElementsDM,
		                       Dictionary<string, HardCurrencyOfferDM> hardCurrencyStoreDM,
		                       Dictionary<string, LocalizationDM> perkItemsLocalizationsDM,
		                       Dictionary<string, LocalizationDM> localizationsDM,
		                       Dictionary<string, LocalizationDM> heroLocalizationsDM,
		                       Dictionary<string, LocalizationDM> explorationLocalizationDM,
		                       Dictionary<string, LocalizationDM> towerLocalizationDM,
		                       Dictionary<string, LocalizationDM> enemyLocalizationDM,
		                       Dictionary<string, LocalizationDM> heroActiveSkillsLocalizationDM,
		                       Dictionary<string, LocalizationDM> heroPassiveSkillsLocalizationDM,
		                       Dictionary<string, LocalizationDM> tutorialLocalizationsDM,
		                       Dictionary<string, LocalizationDM> postTutorialLocalizationsDM,
		                       Dictionary<string, LocalizationDM> achievementLocalizationsDM,
		                       Dictionary<string, LocalizationDM> retentionLocalizationsDM,
		                       Dictionary<string, LocalizationDM> storeLocalizationDM,
		                       Dictionary<string, LocalizationDM> relicLocalizationsDM,
		                       Dictionary<string, LocalizationDM> perkLocalizationsDM,
		                       Dictionary<string, DamageTypeSkillDM> damageTypeSkillsDM,
		                       Dictionary<string, MissionDifficultyDM> missionDifficultiesDM,
		                       EntitiesControlVarsDM entitiesControlVarsDM,
		                       GeneralConfigDM generalConfigDM,
		                       Dictionary<int, AssetBundleDM> assetBundlesDM,
		                       MissionsControlVarsDM missionsControlVarsDM,
		                       Dictionary<string, DebrisCostsDM> debrisCostsDM,
		                       Dictionary<string, DebrisEntityDM> debrisEntitiesDM,
		                       Dictionary<float, MissionLivesPointsMultipliersDM> missionLivesPointsMultipliersDM,
		                       Dictionary<string, PointsMultiplierDM> pointsMultipliersDM,
		                       Dictionary<string, AchievementCategory> achievementCategoryDM,
		                       Dictionary<string, RewardSetDM> achievementsRewardsDM,
		                       Dictionary<string, KillAchievementDM> killAchievementsDM,
		                       Dictionary<string, MissionProgressAchievementDM> missionProgressAchievementsDM,
		                       Dictionary<string, DifferentMissionsAchievementDM> differentMissionsAchievementsDM,
		                       Dictionary<string, EnergyAchievementDM> energyAchievementsDM,
		                       Dictionary<string, LoginAchievementDM> loginAchievementsDM,
		                       Dictionary<string, SoftCurrencyAchievementDM> softCurrencyAchievementsDM,
		                       Dictionary<string, ActionsAchievementDM> actionsAchievementsDM,
		                       Dictionary<string, TowerUpgradeAchievementDM> towerUpgradeAchievementDM,
		                       Dictionary<string, TowerPlacementAchievementDM> towerPlacementAchievementDM,
		                       Dictionary<string, CompositeAchievementDM> compositeAchievementsDM,
		                       Dictionary<string, PlayerRankAchievementDM> playerRankAchievementDM,
		                       Dictionary<string, TowersUnlockedByMissionDM> towersUnlockedByMissionDM,
		                       Dictionary<int, RetentionMessageDM> retentionMessageDM,
		                       Dictionary<string, RewardSetDM> retentionRewardsDM,
		                       Dictionary<string, LocalizationDM> dynamicTutorialLocalizationsDM,
		                       Dictionary<string, DynamicTutorialsDM> dynamicTutorialsDM,
		                       Dictionary<string, SoundAssetDM> soundAssetsDM,
		                       Dictionary<string, AttackSoundDM> attackSoundsDM,
		                       Dictionary<string, GeneralSoundDM> generalSoundsDM,
		                       Dictionary<string, RewardSetDM> gachaRewardsDM,
		                       Dictionary<string, HowToPlayEventPageDM> howToPlayEventPagesDM,
		                       Dictionary<string, LocalizationDM> howToPlayLocalizationsDM,
		                       Dictionary<string, RewardSetDM> eventRouletteRewardSetsDM,
		                       Dictionary<int, EventPointsDifficultyMultiplierDM> eventPointsDifficultyMultipliersDM,
		                       Dictionary<string, HowToPlayEventPageDM> arenaHowToPlayEventPagesDM,
		                       Dictionary<string, HowToPlayFirstTimeHelpPageDM> arenaHowToPlayFirstTimeHelpPagesDM,
		                       Dictionary<string, ChampionXPItemDM> championXPItemsDM,
		                       Dictionary<string, AcceleratorDM> acceleratorsDM,
		                       Dictionary<string, ChampionDM> championsDM,
		                       Dictionary<string, ChampionRarityDM> championRaritiesDM,
		                       Dictionary<string, PerkDM> perksDM,
		                       Dictionary<string, GachaDM> gachaDM,
		                       Dictionary<string, ClientGachaLotDM> gachaLotDM,
		                       Dictionary<string, ChampionXPRequirementDM> championsXPRequirementsDM,
		                       Dictionary<string, ChampionLuckIncreaseDM> championsLuckIncreaseDM,
		                       Dictionary<string, ActivePerksAchievementDM> activePerksAchievementsDM,
		                       Dictionary<string, ChampionPromotesAchievementDM> championPromotesAchievementsDM,
		                       Dictionary<string, PromoBannerDM> promoBannersDM,
		                       Dictionary<int, MissionReviveDM> missionRevivesDM,
		                       Dictionary<string, TaskDM> tasksDM,
		                       Dictionary<string, StoreOfferDM> storeDM,
		                       Dictionary<string, DailyStoreOfferDM> dailyStoreDM,
		                       Dictionary<string, RewardSetDM> taskRewardSetsDM,
		                       Dictionary<string, PlayerRankRequirementDM> playerRankRequirementsDM,
		                       Dictionary<string, RewardSetDM> missionRewardSetsDM,
		                       Dictionary<string, MissionInfoDM> missionsInfoDM,
		                       Dictionary<string, RewardSetDM> rouletteRewardSetsDM,
		                       Dictionary<string, ClientGachaLotDM> rouletteLotDM,
		                       Dictionary<string, SpecificPerkListAchievementDM> specificPerkListDM,
		                       Dictionary<string, RankXPItemDM> rankXPItemsDM,
		                       Dictionary<string, MissionXPDM> missionsXPDM,
		                       Dictionary<TowerClass, TowerRankingConfigDM> towerRankingsDM,
		                       Dictionary<string, ChampionLevelAchievementDM> championLevelAchievementsDM,
		                       Dictionary<string, LocalizationDM> tipLocalizationsDM,
		                       Dictionary<int, DamageStatMultiplierDM> championDamageStatMultipliersDM,
		                       Dictionary<int, HPStatMultiplierDM> championHPStatMultipliersDM,
		                       Dictionary<string, ClientGachaBoxDM> gachaBoxDM,
		                       Dictionary<string, RewardSetDM> boxGachaRewardsDM,
		                       Dictionary<string, RaidAchievementDM> raidAchievementsDM,
		                       Dictionary<string, LocalizationDM> taskLocalizationsDM,
		                       Dictionary<string, StepUpStoreOfferDM> stepUpStoreOffersDM,
		                       Dictionary<string, TaskAchievementDM> taskAchievementsDM,
		                       Dictionary<int, CreditsTitleAndTextDM> creditsFirstContentsDM,
		                       Dictionary<int, CreditsTitleAndContentsDM> creditsScrollObjectsDM) : this() {
			// There is no null check on any argument. Tables that PostProcess iterates or indexes
			// without a guard must be non-null before PostProcess is called, or that step throws.
			// This includes skillsDM, statusesDM, effectsDM, damageTypeSkillsDM, the three relic
			// tables, worldsDM, missionsDM and championRaritiesDM.
			this.infoDM = infoDM;
			this.enemiesDM = enemiesDM;
			this.towersDM = towersDM;
			this.skillsDM = skillsDM;
			this.effectsDM = effectsDM;
			this.skillTriggersDM = skillTriggersDM;
			this.skillScopesDM = skillScopesDM;
			this.ammountsDM = ammountsDM;
			this.assetDefsDM = assetDefsDM;
			this.statusesDM = statusesDM;
			this.collectionsAchievementDM = collectionsAchievementDM;
			this.currenciesDM = currenciesDM;
			this.relicRaritiesDM = relicRaritiesDM;
			this.binaryVersionsDM = binaryVersionsDM;
			this.timersDM = timersDM;
			this.featuresDM = featuresDM;
			this.missionsDM = missionsDM;
			this.wavesDM = wavesDM;
			this.subWavesDM = subWavesDM;
			this.enemyGroupsDM = enemyGroupsDM;
			this.spawnsDM = spawnsDM;
			this.worldsDM = worldsDM;
			this.waveDialogsDM = waveDialogsDM;
			this.tDamageRelicDM = tDamageRelicDM;
			this.tASpeedRelicDM = tASpeedRelicDM;
			this.tCChanceRelicDM = tCChanceRelicDM;
			this.specialRewardsDM = specialRewardsDM;
			this.storeRewardsDM = storeRewardsDM;
			this.interactiveElementsDM = interactiveElementsDM;
			this.hardCurrencyStoreDM = hardCurrencyStoreDM;
			this.perkItemsLocalizationsDM = perkItemsLocalizationsDM;
			this.localizationsDM = localizationsDM;
			this.heroLocalizationsDM = heroLocalizationsDM;
			this.explorationLocalizationDM = explorationLocalizationDM;
			this.towerLocalizationDM = towerLocalizationDM;
			this.enemyLocalizationDM = enemyLocalizationDM;
			this.heroActiveSkillsLocalizationDM = heroActiveSkillsLocalizationDM;
			this.heroPassiveSkillsLocalizationDM = heroPassiveSkillsLocalizationDM;
			this.tutorialLocalizationsDM = tutorialLocalizationsDM;
			this.postTutorialLocalizationsDM = postTutorialLocalizationsDM;
			this.achievementLocalizationsDM = achievementLocalizationsDM;
			this.retentionLocalizationsDM = retentionLocalizationsDM;
			this.storeLocalizationDM = storeLocalizationDM;
			this.relicLocalizationsDM = relicLocalizationsDM;
			this.perkLocalizationsDM = perkLocalizationsDM;
			this.damageTypeSkillsDM = damageTypeSkillsDM;
			this.missionDifficultiesDM = missionDifficultiesDM;
			this.entitiesControlVarsDM = entitiesControlVarsDM;
			this.generalConfigDM = generalConfigDM;
			this.assetBundlesDM = assetBundlesDM;
			this.missionsControlVarsDM = missionsControlVarsDM;
			this.debrisCostsDM = debrisCostsDM;
			this.debrisEntitiesDM = debrisEntitiesDM;
			this.missionLivesPointsMultipliersDM = missionLivesPointsMultipliersDM;
			this.pointsMultipliersDM = pointsMultipliersDM;
			this.achievementCategoryDM = achievementCategoryDM;
			this.achievementsRewardsDM = achievementsRewardsDM;
			this.killAchievementsDM = killAchievementsDM;
			this.missionProgressAchievementsDM = missionProgressAchievementsDM;
			this.differentMissionsAchievementsDM = differentMissionsAchievementsDM;
			this.energyAchievementsDM = energyAchievementsDM;
			this.loginAchievementsDM = loginAchievementsDM;
			this.softCurrencyAchievementsDM = softCurrencyAchievementsDM;
			this.actionsAchievementsDM = actionsAchievementsDM;
			this.towerUpgradeAchievementDM = towerUpgradeAchievementDM;
			this.towerPlacementAchievementDM = towerPlacementAchievementDM;
			this.compositeAchievementsDM = compositeAchievementsDM;
			this.playerRankAchievementDM = playerRankAchievementDM;
			this.towersUnlockedByMissionDM = towersUnlockedByMissionDM;
			this.retentionMessageDM = retentionMessageDM;
			this.retentionRewardsDM = retentionRewardsDM;
			this.dynamicTutorialLocalizationsDM = dynamicTutorialLocalizationsDM;
			this.dynamicTutorialsDM = dynamicTutorialsDM;
			this.soundAssetsDM = soundAssetsDM;
			this.attackSoundsDM = attackSoundsDM;
			this.generalSoundsDM = generalSoundsDM;
			this.gachaRewardsDM = gachaRewardsDM;
			this.howToPlayEventPagesDM = howToPlayEventPagesDM;
			this.howToPlayLocalizationsDM = howToPlayLocalizationsDM;
			this.eventRouletteRewardSetsDM = eventRouletteRewardSetsDM;
			this.eventPointsDifficultyMultipliersDM = eventPointsDifficultyMultipliersDM;
			this.arenaHowToPlayEventPagesDM = arenaHowToPlayEventPagesDM;
			this.arenaHowToPlayFirstTimeHelpPagesDM = arenaHowToPlayFirstTimeHelpPagesDM;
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
			this.promoBannersDM = promoBannersDM;
			this.missionRevivesDM = missionRevivesDM;
			this.tasksDM = tasksDM;
			this.storeDM = storeDM;
			this.dailyStoreDM = dailyStoreDM;
			this.taskRewardSetsDM = taskRewardSetsDM;
			this.playerRankRequirementsDM = playerRankRequirementsDM;
			this.missionRewardSetsDM = missionRewardSetsDM;
			this.missionsInfoDM = missionsInfoDM;
			this.rouletteRewardSetsDM = rouletteRewardSetsDM;
			this.rouletteLotDM = rouletteLotDM;
			this.specificPerkListDM = specificPerkListDM;
			this.rankXPItemsDM = rankXPItemsDM;
			this.missionsXPDM = missionsXPDM;
			this.towerRankingsDM = towerRankingsDM;
			this.championLevelAchievementsDM = championLevelAchievementsDM;
			this.tipLocalizationsDM = tipLocalizationsDM;
			this.championDamageStatMultipliersDM = championDamageStatMultipliersDM;
			this.championHPStatMultipliersDM = championHPStatMultipliersDM;
			this.gachaBoxDM = gachaBoxDM;
			this.boxGachaRewardsDM = boxGachaRewardsDM;
			this.raidAchievementsDM = raidAchievementsDM;
			this.taskLocalizationsDM = taskLocalizationsDM;
			this.stepUpStoreOffersDM = stepUpStoreOffersDM;
			this.taskAchievementsDM = taskAchievementsDM;
			this.creditsFirstContentsDM = creditsFirstContentsDM;
			this.creditsScrollObjectsDM = creditsScrollObjectsDM;
		}
		
		/// <summary>
		/// Hooks that PostProcess calls at fixed points in its sequence. Because they are partial
		/// void methods, a call to one that has no body has no effect.
		/// </summary>
		partial void AchievementPostProcess();
		partial void BaseTowersPostProcess();
		partial void StorePostProcess();
		partial void StepUpOffersPostProcess();
		partial void GachaPostProcess();
		partial void ChampionPostProcess();
		partial void TaskPostProcess();
		partial void ChampionLuckPostProcess();
		
		public static int maxStars = 3;
		
		/// <summary>
		/// Only replaces the static current reference. It does not run PostProcess, so the caller
		/// decides whether the model is post-processed before or after it becomes current.
		/// </summary>
		public static void SetCurrent(ClientDataModel dataModel) {
			current = dataModel;
		}
		
		/// <summary>
		/// The steps run in a set order because later steps read what earlier ones build. If any
		/// step throws, for example on a missing id looked up by indexer, the rest are skipped, the
		/// profile is not re-read and postProcessFinished stays false.
		/// </summary>
		public void PostProcess() {
			Log.Info("Datamodel.PostProcess +");
			// Runs first, so enabledFeatures is a fresh list before anything else can call
			// IsFeatureEnabled.
			FeaturesPostProcess();
			ChampionLuckPostProcess();
			ChampionStatMultipliersPostProcess();
			ChampionRaritiesPostProcess();
			// SkillPostProcess and StatusPostProcess both rebuild amountList on shared EffectDM
			// objects. Because the status pass runs second, its list is the one left on effects
			// that a status references.
			SkillPostProcess();
			StatusPostProcess();
			DamageTypeSkillsPostProcess();
			// Fills relicsDM from the three separate relic tables, so any later step that needs a
			// relic by id must run after this.
			RelicsPostProcess();
			HeroXPReqPostProcess();
			PlayerRankReqPostProcess();
			MissionsPostProcess();
			WorldPostProcess();
			AchievementPostProcess();
			BaseTowersPostProcess();
			// Must precede ChallengesPostProcess, which looks challenge types up in the
			// challengeTypesDM dictionary created here.
			ChallengeTypesPostProcess();
			ChallengesPostProcess();
			StorePostProcess();
			GachaPostProcess();
			ChampionPostProcess();
			TaskPostProcess();
			StepUpOffersPostProcess();

			// Runs only after all links are resolved, so PostRead can rely on them. When no
			// profile is loaded, this step is skipped.
			UserProfile profile = UserProfileManager.instance.userProfile;
			if(profile != null)
				profile.PostRead();
			
			// Set last, so a true value means every step above completed without throwing.
			postProcessFinished = true;
			
			Log.Info("Datamodel.PostProcess -");
		}
		
		/// <summary>
		/// Caches the multiplier stored under the highest level key of each stat table. For
		/// example, damage keys {1, 2, 5} give highestLevel 5, so entry 5's multiplier becomes
		/// maxChampionDamageStatMultiplier. A null or empty table leaves its max field unchanged.
		/// </summary>
		void ChampionStatMultipliersPostProcess() {
			if(championDamageStatMultipliersDM != null && championDamageStatMultipliersDM.Count > 0) {
				// Starting at -1 means any key of 0 or more replaces it on the first pass. Keys
				// are expected to be at least -1, so the final lookup finds a real entry.
				int highestLevel = -1;
				foreach(int level in championDamageStatMultipliersDM.Keys) {
					if(level > highestLevel)
						highestLevel = level;
				}
				maxChampionDamageStatMultiplier = championDamageStatMultipliersDM[highestLevel].multiplier;
			}
			
			// Same highest-key search, applied to the HP multipliers.
			if(championHPStatMultipliersDM != null && championHPStatMultipliersDM.Count > 0) {
				int highestLevel = -1;
				foreach(int level in championHPStatMultipliersDM.Keys) {
					if(level > highestLevel)
						highestLevel = level;
				}
				maxChampionHPStatMultiplier = championHPStatMultipliersDM[highestLevel].multiplier;
			}
		}
		
		/// <summary>
		/// Gives each challenge a fresh challengeTypesDM list that follows the order of its
		/// reference list. Empty type ids are skipped silently, and ids not found in
		/// challengeTypesDM are logged and skipped. A reference that repeats an id adds the same
		/// ChallengeTypeDM twice.
		/// </summary>
		void ChallengesPostProcess() {
			if(challengesDM == null)
				return;
			
			foreach(ChallengeDM challengeDM in challengesDM.Values) {
				// A new list on every call means running this step again does not stack entries
				// onto the previous result.
				challengeDM.challengeTypesDM = new List<ChallengeTypeDM>();
				if(challengeDM.challengeTypeReferencesDM != null) {
					foreach(ChallengeTypeReferenceDM challengeTypeReferenceDM in challengeDM.challengeTypeReferencesDM) {
						if(string.IsNullOrEmpty(challengeTypeReferenceDM.challengeTypeId))
							continue;
						
						if(!challengeTypesDM.ContainsKey(challengeTypeReferenceDM.challengeTypeId)) {
							Log.Error("ChallengeDM of id {0}: client definition does not contain challenge Type of id {1}",
							          challengeDM.id,
							          challengeTypeReferenceDM.challengeTypeId);
						}
						else
							challengeDM.challengeTypesDM.Add(challengeTypesDM[challengeTypeReferenceDM.challengeTypeId]);
					}
				}
				
			}
		}
		
		/// <summary>
		/// Merges the six typed challenge-type tables into one dictionary keyed by each record's
		/// own id field rather than by its source key. Sources are read in the order shown, and a
		/// null source is skipped. On an id clash the record seen first stays and the later one is
		/// logged and dropped. For example, a locked-tower-spots type and a no-heroes type that
		/// share an id keep the locked-tower-spots record.
		/// </summary>
		void ChallengeTypesPostProcess() {
			challengeTypesDM = new Dictionary<string, ChallengeTypeDM>();
			
			if(lockedTowerSpotsChallengeTypesDM != null) {
				foreach(LockedTowerSpotsChallengeTypeDM lockedTowers in lockedTowerSpotsChallengeTypesDM.Values) {
					// Dictionary.Add throws ArgumentException on a duplicate key, so this check is
					// what turns a repeated id into a log line instead of an exception.
					if(challengeTypesDM.ContainsKey(lockedTowers.id)) {
						Log.Error("ChallengeTypesPostProcess: repeated ChallengeType id: " + lockedTowers.id);
						continue;
					}
					
					challengeTypesDM.Add(lockedTowers.id, lockedTowers);
				}
			}
			
			if(noHeroesChallengeTypesDM != null) {
				foreach(NoHeroesChallengeTypeDM noHeroes in noHeroesChallengeTypesDM.Values) {
					if(challengeTypesDM.ContainsKey(noHeroes.id)) {
						Log.Error("ChallengeTypesPostProcess: repeated ChallengeType id: " + noHeroes.id);
						continue;
					}
					
					challengeTypesDM.Add(noHeroes.id, noHeroes);
				}
			}
			
			if(initialScrapsChallengeTypesDM != null) {
				foreach(InitialScrapsChallengeTypeDM initialScraps in initialScrapsChallengeTypesDM.Values) {
					if(challengeTypesDM.ContainsKey(initialScraps.id)) {
						Log.Error("ChallengeTypesPostProcess: repeated ChallengeType id: " + initialScraps.id);
						continue;
					}
					
					challengeTypesDM.Add(initialScraps.id, initialScraps);
				}
			}
			
			if(allowedTowersChallengeTypesDM != null) {
				foreach(AllowedTowersChallengeTypeDM allowedTowers in allowedTowersChallengeTypesDM.Values) {
					if(challengeTypesDM.ContainsKey(allowedTowers.id)) {
						Log.Error("ChallengeTypesPostProcess: repeated ChallengeType id: " + allowedTowers.id);
						continue;
					}
					
					challengeTypesDM.Add(allowedTowers.id, allowedTowers);
				}
			}
			
			if(defensePointsChallengeTypesDM != null) {
				foreach(DefensePointsChallengeTypeDM defensePoints in defensePointsChallengeTypesDM.Values) {
					if(challengeTypesDM.ContainsKey(defensePoints.id)) {
						Log.Error("ChallengeTypesPostProcess: repeated ChallengeType id: " + defensePoints.id);
						continue;
					}
					
					challengeTypesDM.Add(defensePoints.id, defensePoints);
				}
			}
			
			if(noConsumablesChallengeTypesDM != null) {
				foreach(NoConsumablesChallengeTypeDM noConsumables in noConsumablesChallengeTypesDM.Values) {
					if(challengeTypesDM.ContainsKey(noConsumables.id)) {
						Log.Error("ChallengeTypesPostProcess: repeated ChallengeType id: " + noConsumables.id);
						continue;
					}
					
					challengeTypesDM.Add(noConsumables.id, noConsumables);
				}
			}
		}
		
		/// <summary>
		/// For each skill, resolves its effect, trigger and scope ids into objects. Effect ids,
		/// amount ids, the trigger id and a non-empty scope id are looked up by indexer, so an
		/// unknown one throws KeyNotFoundException. Missing assets and statuses only log a warning.
		/// effectIds, amountIds and statusIds must be non-null for the foreach loops.
		/// </summary>
		void SkillPostProcess() {
			foreach(KeyValuePair<string, SkillDM> entry in skillsDM) {
				entry.Value.effectList = new List<EffectDM>();
				foreach(string effect in entry.Value.effectIds) {
					// The EffectDM is shared by every skill that lists it, so its asset,
					// amountList and statusList are rebuilt once per referencing skill, each time
					// from the same ids.
					EffectDM tmpEffect = effectsDM[effect];
					// An asset id that is not found leaves tmpEffect.asset as it was; the warning
					// is the only signal.
					if(!string.IsNullOrEmpty(tmpEffect.assetDefId)) {
						if(assetDefsDM.ContainsKey(tmpEffect.assetDefId)) {
							tmpEffect.asset = assetDefsDM[tmpEffect.assetDefId];
						} else {
							Log.Warning("There is no definition for {0} in assetDefsDM", tmpEffect.assetDefId);
						}
					}
					
					tmpEffect.amountList = new List<AmountDM>();
					// Every amount id is expected to exist. Unlike status ids, a missing one
					// throws rather than being skipped.
					foreach(string amountId in tmpEffect.amountIds) {
						tmpEffect.amountList.Add(ammountsDM[amountId]);
					}
					
					tmpEffect.statusList = new List<StatusDM>();
					// Empty or unknown status ids are skipped, so statusList can be shorter than
					// statusIds.
					foreach(string statusId in tmpEffect.statusIds) {
						if(string.IsNullOrEmpty(statusId))
							continue;
						
						if(!statusesDM.ContainsKey(statusId)) {
							Log.Warning("There is no definition for {0} in statusesDM", statusId);
							continue;
						}
						
						tmpEffect.statusList.Add(statusesDM[statusId]);
					}
					
					// The list holds the shared EffectDM instance itself, so later changes to that
					// effect, such as the status pass replacing amountList, are seen through the
					// skill too.
					entry.Value.effectList.Add(tmpEffect);
				}
				
				// The trigger id must exist. The amountDMs list is rebuilt from the trigger's
				// amount ids, and amount ids that are not found are skipped without a log.
				SkillTriggerDM tmpTrigger = skillTriggersDM[entry.Value.skillTriggerId];
				// When amountIds is empty, the existing amountDMs list is kept as it is. That list
				// must already be non-null when ids are present, because it is cleared and
				// refilled in place.
				if(tmpTrigger.amountIds.Length > 0) {
					tmpTrigger.amountDMs.Clear();
					foreach(string amount in tmpTrigger.amountIds) {
						if(ammountsDM.ContainsKey(amount))
							tmpTrigger.amountDMs.Add(ammountsDM[amount]);
					}
					
				}
				// Skills with the same trigger id end up referencing one SkillTriggerDM object.
				entry.Value.trigger = tmpTrigger;
				
				// An empty scope id leaves scope unchanged, while a non-empty one must be present
				// in skillScopesDM.
				if(!string.IsNullOrEmpty(entry.Value.skillScopeId))
					entry.Value.scope = skillScopesDM[entry.Value.skillScopeId];
			}
		}
		
		/// <summary>
		/// Links each status to its effect, that effect's asset and its amounts, all by indexer.
		/// This makes the rules stricter than in the skill pass: an unknown asset id throws here
		/// instead of logging. Null or empty amountIds produce an empty amountList. statusList on
		/// the effect is not touched.
		/// </summary>
		void StatusPostProcess() {
			foreach(KeyValuePair<string, StatusDM> entry in statusesDM) {
				StatusDM tmpStatus = entry.Value;
				tmpStatus.effect = effectsDM[tmpStatus.effectId];
				
				if(!string.IsNullOrEmpty(tmpStatus.effect.assetDefId))
					tmpStatus.effect.asset = assetDefsDM[tmpStatus.effect.assetDefId];
				
				tmpStatus.effect.amountList = new List<AmountDM>();
				if(tmpStatus.effect.amountIds != null && tmpStatus.effect.amountIds.Length > 0) {
					foreach(string tmpAmount in tmpStatus.effect.amountIds) {
						tmpStatus.effect.amountList.Add(ammountsDM[tmpAmount]);
					}
				}
				
				
			}
		}
		
		/// <summary>
		/// Turns each skill's damagePerTypeArray into a lookup from enemy type to damage. For
		/// example, two array entries giving 1.5 and 0.5 for two different enemy types yield a
		/// dictionary with those two pairs. Two entries for the same enemy type make Add throw
		/// ArgumentException.
		/// </summary>
		void DamageTypeSkillsPostProcess() {
			foreach(KeyValuePair<string, DamageTypeSkillDM> entry in damageTypeSkillsDM) {
				entry.Value.damage = new Dictionary<EnemyType, float>();
				foreach(DamageTypeStruct dmgStruct in entry.Value.damagePerTypeArray) {
					entry.Value.damage.Add(dmgStruct.enemyType, dmgStruct.damage);
				}
			}
		}
		
		/// <summary>
		/// Combines the three relic tables, in the order shown, into relicsDM keyed by each
		/// RelicDM's id. Any id that appears twice across the tables makes Add throw, and none of
		/// the three tables may be null.
		/// </summary>
		void RelicsPostProcess() {			
			relicsDM = new Dictionary<string, RelicDM>();
			foreach(KeyValuePair<string, RelicDM> entry in tDamageRelicDM) {
				relicsDM.Add(entry.Value.id, entry.Value);
			}
			
			foreach(KeyValuePair<string, RelicDM> entry in tASpeedRelicDM) {
				relicsDM.Add(entry.Value.id, entry.Value);
			}
			
			foreach(KeyValuePair<string, RelicDM> entry in tCChanceRelicDM) {
				relicsDM.Add(entry.Value.id, entry.Value);
			}
		}
		
		/// <summary>
		/// Produces a zero-based list where index i holds cumulativeXP of the entry keyed (i + 1).
		/// For example, keys "1", "2", "3" with 0, 100 and 250 give [0, 100, 250], so list[1] is
		/// the XP for key "2". If a number is skipped, such as keys "1", "2", "4", the lookup of
		/// "3" throws.
		/// </summary>
		void HeroXPReqPostProcess() {
			championsXPRequirementsList = new List<int>();
			for (int i = 0; i < championsXPRequirementsDM.Count; i++) {
				// keys are from 1 to n, they are not 0-based
				championsXPRequirementsList.Add(championsXPRequirementsDM[(i + 1).ToString()].cumulativeXP);
			}
		}
		
		/// <summary>
		/// Same key-to-index mapping as the champion XP list, using cumulativePlayerRankXP. For
		/// example, list[0] comes from key "1".
		/// </summary>
		void PlayerRankReqPostProcess() {
			playerRankRequirementsList = new List<int>();
			for (int i = 0; i < playerRankRequirementsDM.Count; i++) {
				// keys are from 1 to n, they are not 0-based
				playerRankRequirementsList.Add(playerRankRequirementsDM[(i + 1).ToString()].cumulativePlayerRankXP);
			}
		}
		
		/// <summary>
		/// Only links wave dialogs to their champions. With no champions loaded it returns before
		/// touching any dialog, leaving each championDM as it was. A dialog whose championId is not
		/// found keeps its old championDM too.
		/// </summary>
		void MissionsPostProcess() {
			if(championsDM == null)
				return;
			if(championsDM.Count == 0)
				return;
			
			foreach(WaveDialogDM waveDialogDM in waveDialogsDM.Values) {
				ChampionDM championMD = championsDM.TryGetValue(waveDialogDM.championId);
			
				if(championMD != null)
					waveDialogDM.championDM = championMD;
			}
		}
		
		/// <summary>
		/// Rebuilds each world's mission list from its MissionDefs. Each def contributes up to two
		/// missions, its light-side and dark-side ids, and ids not found in missionsDM are logged
		/// and left out. The result is then sorted by missionIndex. For example, defs giving
		/// indexes (2, 3) and (0, 1) end up ordered 0, 1, 2, 3. List.Sort is not stable, so
		/// missions with equal indexes may appear in either order.
		/// </summary>
		void WorldPostProcess() {
			foreach(WorldDM world in worldsDM.Values) {
				List<MissionDM> missionList = new List<MissionDM>();
				foreach(MissionDef missionDef in world.missionDefs) {
					MissionDM missionLS = missionsDM.TryGetValue(missionDef.lightSide_missionId);
					if(missionLS == null) {
						Log.Warning("Couldn't find mission id {0} for world id {1}", missionDef.lightSide_missionId, world.id);
					} else {
						missionList.Add(missionLS);
					}
					MissionDM missionDS = missionsDM.TryGetValue(missionDef.darkSide_missionId);
					if(missionDS == null) {
						Log.Warning("Couldn't find mission id {0} for world id {1}", missionDef.darkSide_missionId, world.id);
					} else {
						missionList.Add(missionDS);
					}
				}
				missionList.Sort(SortMissionsByMissionIndexAsc);
				world.missions = missionList;
			}
		}
		
		/// <summary>
		/// Fills enabledFeatures with the types of feature entries that pass every filter: client
		/// version, a successful enum parse, and the platform flag for the current OS. The list is
		/// created before the early return, so an empty or null featuresDM still leaves a non-null,
		/// empty list.
		/// </summary>
		void FeaturesPostProcess() {
			enabledFeatures = new List<FeatureType>();
			
			if(featuresDM == null || featuresDM.Count == 0)
				return;
			
			foreach(KeyValuePair<string, FeatureDM> entry in featuresDM) {
				FeatureDM feature = entry.Value;
				
				// A negative comparison result means the client version orders before the entry's
				// minimumBinaryVersion, so the feature is left off this client.
				if(VersionUtility.CompareVersions(AppConfig.clientVersion, feature.minimumBinaryVersion) < 0)
					continue;
				
				FeatureType featureType = FeatureType.NONE;
				// Only the success of this parse decides whether the entry is kept; the list
				// receives feature.featureType itself.
				if(!ParseUtility.TryParseEnum<FeatureType>(feature.featureType.ToString(), ref featureType))
					continue;
				
				// clientOS is matched against the enum names as strings. A client OS equal to none
				// of the three names is not filtered by any platform flag.
				if(AppConfig.clientOS == ClientOS.apple.ToString() && !feature.enablediOS)
					continue;
				
				if(AppConfig.clientOS == ClientOS.google.ToString() && !feature.enabledAndroid)
					continue;
				
				if(AppConfig.clientOS == ClientOS.amazon.ToString() && !feature.enabledAmazon)
					continue;
				
				// Two entries of the same type both add it, giving a repeated value.
				// IsFeatureEnabled still answers the same either way.
				enabledFeatures.Add(feature.featureType);
			}
		}
		
		/// <summary>
		/// Resolves each rarity's perkIds into PerkDM objects in the same order. An unknown perk id
		/// throws KeyNotFoundException, and perkIds must be non-null.
		/// </summary>
		void ChampionRaritiesPostProcess() {
			foreach(ChampionRarityDM rarity in championRaritiesDM.Values) {
				rarity.perksDM = new List<PerkDM>();
				foreach(string perkId in rarity.perkIds) {
					rarity.perksDM.Add(perksDM[perkId]);
				}
			}
		}
		
		/// <summary>
		/// A linear search over enabledFeatures. It depends on FeaturesPostProcess having created
		/// that list.
		/// </summary>
		public bool IsFeatureEnabled(FeatureType featureType) {
			return enabledFeatures.IndexOf(featureType) >= 0;
		}
		
		/// <summary>
		/// Returns the id of the first entry in featuresDM enumeration order whose type matches,
		/// provided that type is in enabledFeatures. The enabled check is by type, so when several
		/// entries share a type, the first one found is returned whatever the filters decided for
		/// that particular entry.
		/// </summary>
		public string IdForFeature(FeatureType featureType) {
			if(featuresDM == null || featuresDM.Count == 0)
				return null;
			
			foreach(KeyValuePair<string, FeatureDM> entry in featuresDM) {
				FeatureDM feature = entry.Value;
				
				if(feature.featureType == featureType && enabledFeatures.Contains(featureType)) {
					return feature.id;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Uses the dictionary indexer, so an achievement type with no key in availableAchievements
		/// throws KeyNotFoundException rather than returning false.
		/// </summary>
		public bool IsAchievementEnabled(AchievementType achievementType) {
			return availableAchievements[achievementType];
		}
		
		#region Utils
		/// <summary>
		/// Orders missions by ascending missionIndex, with null entries placed before any non-null
		/// mission. For example, indexes 4 and 7 give 4 - 7 = -3, so the mission with index 4 sorts
		/// first.
		/// </summary>
		int SortMissionsByMissionIndexAsc(MissionDM a, MissionDM b) {
			if(a == null && b != null) {
				return -1;
			}
			
			if(a != null && b == null) {
				return 1;
			}
			
			if(a == null && b == null) {
				return 0;
			}
			
			return a.missionIndex - b.missionIndex;
		}
		#endregion
	}
