using System.Collections.Generic;
using System;
using System.Linq;
using BridaFen.Common.Singleton;
using System.Text;
using UnityEngine;
using BridaFen.Common;

/// <summary>
/// Utils class that has methods that creates commonly used dictionaries
/// </summary>
public class ReportingUtils {
    public enum OfferType
    {
        NORMAL,
        LIMITED_TIME,
        LIMTIED_PURCHASES,
        LIMITED_TIME_AND_PURCHASES,
        DAILY,
        FTUP
    }

    public enum RateUsType
    {
        YES,
        NO,
        ASKLATER
    }

    public enum FriendInviteScene
    {
        STAGE,
        REQUEST_ENERGY
    }

    public enum InboxSource
    {
        ACHIEVEMENT,
        ENERGYREQUEST
    }

    public enum InboxRewardType
    {
        SOFT_CURRENCY,
        CREDIT,
        RELIC,
        CONSUMABLE,
        HERO,
        ENERGY
    }

    /// <summary>
    /// Minigame Report
    /// </summary>
	public class MinigameReport
	{
		public MissionDM missionDM;
		public string missionUid;
        public int remDefPoints;
        public MissionResult mResult;
        public int tSlotsUsed;
        public int tSlotsRem;
        public int remCredits;
        public int totalShieldsUsed;
        public int totalFrenzyActivations;
        public int eventPointsTotal;

        /// <summary>
        /// Use of hero skills per wavenumber recorded as: 
        /// [HeroSKill]_[WaveNum], [NumOfTimesSkillUsedInWave]
        /// </summary>
        public Dictionary<string, int> heroSkillUsedPerWaveNumber;
        /// <summary>
        /// Number of times hero skill is used in a level recoreded as:
        /// [HeroSkill], [NumOfTimesUsed]
        /// </summary>
        public Dictionary<string, int> heroSkillUsedNumber;

        /// <summary>
        /// Number of times a tower type is used in a level recorded as:
        /// [Towerdm.id], [NumOfTimesUsed]
        /// </summary>
        public Dictionary<string, int> towerUsedNumber;

        /// <summary>
        /// Number of times a tower is activated per wavenumber, recorded as:
        /// [TowerDM.id], [NumOfTimesActivated]
        /// </summary>
        public Dictionary<string, int> towerActivationsPerWaveNumber;

        /// <summary>
        /// Number of times a tower activated for the whole level, recorded as:
        /// [Towerdm.id], [NumOfTimesActivated]
        /// </summary>
        public Dictionary<string, int> towerActivationsNumber;

        /// <summary>
        /// String Value for tower spot and respective towerid
        /// </summary>
        public Dictionary<string, string> towerUsedStatus;

        /// <summary>
        /// Dict of itemcapture with the number of times it is used in whole level without wave distinction
        /// </summary>
        public Dictionary<string, int> itemsCaptureUsed;

        /// <summary>
        /// Itemcaptures with the number of captures per wave number
        /// </summary>
		public Dictionary<string, int> itemsCapturePerWaveUsed;
		public Dictionary<string, int> achvIdType;
        public Dictionary<string, int> relicIdRarity;
        public int championXP;
        public int playerRankXP;
        public int softCurrencyAmount;
        public bool isFirstTimeClear;
        public int enemKilledByTowers;
        public int enemKilledByHeroes;
        public int starRanking;
        public int creditsUsed;
        public int lastWave;
        public float timeSpent;
        public int escapedMonsterAmount;
        public int towerSold;
        public int creditsBySell;
        public int blockedSlots;
        public int unblockedSlots;
        public int score;
        public float specialEnemyMultiplier;
        public bool fastForward;
        public int reviveAmount;
        public bool autoPlay;
        
        /// <summary>
        /// Format: epValue_killed_totalSpawns_earlyTermination WHERE:
        ///     - epValue (int): EP value of Special wave as defined in VC
        ///     - killed (int): number of Special Enemies killed
        ///     - totalSpawns (int): combined spawn number of all enemies defiened the SW
        ///     - earlyTermination: True if SW has been interrupted by "early call", False otherwise
        /// "No" if there is no special wave.
        /// </summary>
        public string specialWave;

        /// <summary>
        /// Dictionary of rewards from unique roulette, where rewardid, amount are the defaul keyval pair
        /// </summary>
        public Dictionary<string, int> rouletteRewards;

        /// <summary>
        /// Dictionary of rewards from mission
        /// </summary>
        public Dictionary<string, int> missionRewards;

        /// <summary>
        /// Dict for first clear rewards of mission.
        /// </summary>
        public Dictionary<string, int> firstClearRewards;

        /// <summary>
        /// Dict of pre-built towers in the map in case there is any.
        /// </summary>
        public Dictionary<string, string> preBuiltTowers = new Dictionary<string, string>();

        /// <summary>
        /// Increments a tower by id
        /// </summary>
        /// <param name="towerId"></param> tower to build
        public void AddTowerBuild(string towerId)
		{
            // The per-level dictionaries start as null and are created on first use, so a report
            // with no activity keeps them null. DictToString turns null into an empty string.
            if (towerUsedNumber == null)
                towerUsedNumber = new Dictionary<string, int>();

            if (towerUsedNumber.ContainsKey(towerId))
            {
                towerUsedNumber[towerId] += 1;
            }
            else
            {
                towerUsedNumber[towerId] = 1;
            }
        }

        /// <summary>
        /// Adds a tower to the prebuilt towers.
        /// </summary>
        /// <param name="towerSpotId"></param>
        /// <param name="towerId"></param>
        public void AddTowerPreBuilt(string towerSpotId, string towerId)
        {
            // Dictionary.Add throws ArgumentException if the same spot is pre-built twice.
            preBuiltTowers.Add(towerSpotId, towerId);
        }

        /// <summary>
        /// Records the status and performance of the last level's special wave.
        /// </summary>
        /// <param name="killedSpecialEnemies"></param> number of special enemies killed
        /// <param name="specialEnemiesSpawns"></param> number of special enemies spawned
        /// <param name="didStopSpecialWave"></param> special wave was interrupted by an early call
        /// <param name="specialWaveId"></param> wave id of special wave
        public void SetSpecialWave(int killedSpecialEnemies, int specialEnemiesSpawns, bool didStopSpecialWave, string specialWaveId)
        {
            // With no special wave id, or an id not found in wavesDM, the result is the literal
            // "No" rather than an empty string.
            if (string.IsNullOrEmpty(specialWaveId))
            {
                specialWave = "No";
                return;
            }
            WaveDM wave = ClientDataModel.current.wavesDM.TryGetValue(specialWaveId);
            if (wave == null)
            {
                specialWave = "No";
                return;
            }

            int specialEnemySpawns = 0;
            
            // Subwaves or enemy groups missing from the data model are skipped, so their enemies
            // don't count toward the total.
            foreach (string subWaveId in wave.subwaveIds)
            {
                SubwaveDM subWave = ClientDataModel.current.subWavesDM.TryGetValue(subWaveId);
                if (subWave == null)
                    continue;

                EnemyGroupDM enemyGroup= ClientDataModel.current.enemyGroupsDM.TryGetValue(subWave.enemyGroupId);
                if (enemyGroup == null)
                    continue;

                foreach (EnemyChunkDM chunk in enemyGroup.enemyChunks)
                {
                    specialEnemySpawns += chunk.enemyAmount;
                }
            }

            // The format is epValue_killed_totalSpawns_earlyTermination. totalSpawns adds the
            // amounts defined in the wave's enemy chunks to the caller's spawn count. Example:
            // chunks of 5 and 3 plus specialEnemiesSpawns 2 give 10, which yields
            // "epValue_7_10_False". The bool prints as "True" or "False".
            specialWave = 
                ClientDataModel.current.eventControlVarsDM.specialWaveEPValue + "_" + // epValue
                killedSpecialEnemies + "_" + //killed
                (specialEnemySpawns + specialEnemiesSpawns) + "_" + // totalSpawns
                (didStopSpecialWave); // earlyTermination
        }

        /// <summary>
        /// Calculates the xp gain of the deck by comparing the deck then and now.
        /// </summary>
        /// <param name="oldDeck"></param> deck at the start of the minigame/level
        /// <param name="newDeck"></param> deck at the end of the minigame/level
        public void CalculateXpGain(List<ChampionInstance> oldDeck, Dictionary<string,ChampionInstance> newDeck)
        {
            // Reset first so that repeated calls don't accumulate. Champions missing from newDeck
            // add nothing, and a lower xp in newDeck makes the sum negative.
            championXP = 0;
            foreach (ChampionInstance oldChamp in oldDeck)
            {
                ChampionInstance newChamp;
                if(newDeck.TryGetValue(oldChamp.id, out newChamp))
                {
                    // Example: old xp 120 and new xp 200 add 80.
                    championXP += (newChamp.xp - oldChamp.xp);
                }
            }
        }

        /// <summary>
        /// Records the tower sold and credits from it.
        /// </summary>
        /// <param name="tower"></param>
        public void OnSellTower(TowerEntity tower)
        {
            towerSold += 1;
            creditsBySell += tower.sellPrice;
        }

        /// <summary>
        /// Counts the number of occupied buildable spot.
        /// This must be called in or after epilogue
        /// </summary>
        /// <param name="buildableSpots"></param>
        public void CalculateTowerBlockedSlots(List<BuildableSpot> buildableSpots)
        {
            blockedSlots = 0;
            for(int i = 0; i < buildableSpots.Count; i++)
            {
                BuildableSpot spot = buildableSpots[i];
                if (spot.isOccupied)
                {
                    // Only debris and towers placed on the map at start count as blocked.
                    // Player-built towers fill a slot but still count as unblocked, because
                    // unblocked is the total minus blocked.
                    if ((spot.occupant is DebrisEntity) || preBuiltTowers.ContainsKey(spot.name))
                    {
                        blockedSlots += 1;
                    }
                }
            }
            unblockedSlots = buildableSpots.Count - blockedSlots;
        }

        /// <summary>
        /// Counts the number of towers currently placed in the field. This must be done in epilogue.
        /// </summary>
        /// <param name="buildableSpots"></param>
        public void CalculateTowerSlots(List<BuildableSpot> buildableSpots)
        {
            // Unlike CalculateTowerBlockedSlots, these counters are not reset, so calling this
            // twice for one report doubles tSlotsUsed and tSlotsRem. A spot occupied by anything
            // other than a tower adds to neither.
            for(int i = 0; i < buildableSpots.Count; i++)
            {
                BuildableSpot spot = buildableSpots[i];
                if (spot.isOccupied && (spot.occupant is TowerEntity))
                {
                    tSlotsUsed += 1;
                }
                else
                {
                    if (!spot.isOccupied)
                    {
                        tSlotsRem += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps track of the towers used and their corresponding spot. After an epilogue, check here for current state of the towers in the field
        /// </summary>
        public void UpdateTowerSlotsStatus()
        {
            if (towerUsedStatus == null)
            {
                towerUsedStatus = new Dictionary<string, string>();
            }

            // Cleared on every call, so the status always reflects only the current field.
            towerUsedStatus.Clear();

            foreach (TowerEntity tower in DisposableSingleton<EntityFactory>.instance.towers)
            {
                // Only towers that are still the occupant of their spot are listed. Towers whose
                // spot now holds something else are ignored.
                if (tower == (tower.occupiedSpot.occupant as TowerEntity))
                {
                    // A spot name seen twice keeps the first tower and logs a warning instead of
                    // throwing on Add.
                    if (!towerUsedStatus.ContainsKey(tower.occupiedSpot.name))
                    {
                        towerUsedStatus.Add(tower.occupiedSpot.name, tower.towerDM.id);
                    }
                    else
                    {
                        Log.Warning("tower spot already occupied by towerId [{0}] unable to set new towerId [{1}]", towerUsedStatus[tower.occupiedSpot.name], tower.towerDM.id);
                    }
                }
            }

            // Spots with no live tower are filled with "OFF", so every buildable spot of the map
            // appears in the status.
            foreach (BuildableSpot spot in DisposableSingleton<MissionController>.instance.map.buildableSpots)
            {
                if (!towerUsedStatus.ContainsKey(spot.name))
                {
                    towerUsedStatus.Add(spot.name, "OFF"); 
                }
            }
        }
        

        /// <summary>
        /// Calculates the number of enemies killed by towers as stored in the dictionary.
        /// It returns the total count of enemies killed.
        /// </summary>
        /// <param name="towerKills"></param>
        /// <returns></returns>
        public int CalculateTowerKill(Dictionary<TowerClass, TowerKills> towerKills)
		{
            // The total is stored on the report as well as returned, and it is reset so that
            // repeated calls don't accumulate. The kills per enemy and the kills per spawn are
            // summed together.
            enemKilledByTowers = 0;
            if (towerKills == null || towerKills.Count == 0)
            {
                return 0;
            }

            foreach(TowerKills kills in towerKills.Values)
            {
                if (kills.enemies != null)
                {
                    foreach (int killsPerEnem in kills.enemies.Values)
                    {
                        enemKilledByTowers += killsPerEnem;
                    }
                }
                if (kills.spawns != null)
                {
                    foreach (int killsPerSpawn in kills.spawns.Values)
                    {
                        enemKilledByTowers += killsPerSpawn;
                    }
                }
            }

            return enemKilledByTowers;
		}

        /// <summary>
        /// Calculates the number of enemies killed by heroes as stored in the dictionary.
        /// It returns the total count of enemies killed.
        /// </summary>
        /// <param name="heroKills"></param>
        /// <returns></returns>
		public int CalculateHeroKill(Dictionary<string, HeroKills> heroKills)
		{
            // Same as CalculateTowerKill: the total is stored and returned, and reset first. The
            // kills per enemy and per spawn are summed together.
            enemKilledByHeroes = 0;
            if (heroKills == null || heroKills.Count == 0)
            {
                return 0;
            }

            foreach(HeroKills hero in heroKills.Values)
            {
                if (hero.enemies != null)
                {
                    foreach (int killsPerEnem in hero.enemies.Values)
                    {
                        enemKilledByHeroes += killsPerEnem;
                    }
                }
                if (hero.spawns != null)
                {
                    foreach (int killsPerSpawn in hero.spawns.Values)
                    {
                        enemKilledByHeroes += killsPerSpawn;
                    }
                }
            }
            return enemKilledByHeroes;
		}

        /// <summary>
        /// Records each distinct relic reward with its rarity as an int. Ids that are not in
        /// relicsDM are dropped.
        /// </summary>
        public void AddFreeRelics(RewardItem[] rewards)
        {
            if (rewards == null || rewards.Length == 0)
                return;

            if (relicIdRarity == null)
                relicIdRarity = new Dictionary<string, int>();

            // Skips relics already recorded, so that repeated calls for the same level neither
            // re-add nor throw. Distinct guards against duplicates inside one reward array, which
            // would otherwise make Add throw.
            string[] rewardIds = rewards.Where(
                r => r.rewardType == RewardType.RELICS && !relicIdRarity.ContainsKey(r.rewardId)) //Because this function can be called multiple times
                .Select(r => r.rewardId)
                .Distinct()
                .ToArray();

            foreach(string rewardId in rewardIds)
            {
                RelicDM relicDM = ClientDataModel.current.relicsDM.TryGetValue(rewardId);
                if (relicDM != null)
                {
                    relicIdRarity.Add(relicDM.id, (int)relicDM.relicRarity);
                }
            }
        }

        /// <summary>
        /// Method for calculating and its storage in a dictionary for unlocked achievements in a given level.
        /// Must be called after message exchange/acknowleding the achievement is unlocked at the end of the level
        /// </summary>
        /// <param name="oldAchievements"> Passed upon epilogue for old achievement states</param>
        /// <param name="newAchievements"> Passed upon end of exchange of messages in epilogue</param>
        public void CalculateDeltaAchievements(Dictionary<string, Achievement> oldAchievements, Dictionary<string, Achievement> newAchievements)
        {
            achvIdType = AchievementUtils.instance.DeltaAchievements(oldAchievements, newAchievements);
        }

        /// <summary>
        /// Increment the number of times a tower activated that wave.
        /// </summary>
        /// <param name="id">the tower dm id of the tower being activated</param>
        public void AddTowerActivation(string id)
        {
            if (towerActivationsPerWaveNumber == null)
                towerActivationsPerWaveNumber = new Dictionary<string, int>();

            if (towerActivationsPerWaveNumber.ContainsKey(id))
                towerActivationsPerWaveNumber[id] += 1;
            else
                towerActivationsPerWaveNumber.Add(id, 1);
        }

        /// <summary>
        /// Aggregates tower activations per wave into tower activations for the whole level
        /// </summary>
        public void ResetTowerActivationNumber()
        {
            // Must run at the end of each wave. It folds the wave counts into the level totals and
            // then starts a fresh dictionary for the next wave. Skipping it loses nothing, but the
            // per-wave counts keep growing.
            AddValuesToDict(ref towerActivationsNumber, towerActivationsPerWaveNumber);
            towerActivationsPerWaveNumber = new Dictionary<string, int>();
        }

        /// <summary>
        /// Keeps track of how many times a hero skill is used.
        /// </summary>
        public void AddHeroSkillUsed(string id)
        {
            if (heroSkillUsedPerWaveNumber == null)
                heroSkillUsedPerWaveNumber = new Dictionary<string, int>();

            if (heroSkillUsedPerWaveNumber.ContainsKey(id))
                heroSkillUsedPerWaveNumber[id] += 1;
            else
                heroSkillUsedPerWaveNumber.Add(id, 1);
        }

        /// <summary>
        /// Aggregates the skills used per wave into skills used per level.
        /// </summary>
        public void ResetHeroesSkillsUsed()
        {
            // Same per-wave to per-level fold as the tower activations. The dictionary is replaced
            // rather than cleared, so any reference to the old one keeps the old counts.
            AddValuesToDict(ref heroSkillUsedNumber, heroSkillUsedPerWaveNumber);
            heroSkillUsedPerWaveNumber = new Dictionary<string, int>();
        }

        /// <summary>
        /// Increments the capture item usage this level.
        /// </summary>
        /// <param name="id">the capture item used</param>
        public void AddItemCapturePerWaveNumber(string id)
        {
            if (itemsCapturePerWaveUsed == null)
                itemsCapturePerWaveUsed = new Dictionary<string, int>();

            if (itemsCapturePerWaveUsed.ContainsKey(id))
                itemsCapturePerWaveUsed[id] += 1;
            else
                itemsCapturePerWaveUsed.Add(id, 1);
        }

        /// <summary>
        /// Aggregates the item captures used this wave into the total amounts used this level.
        /// </summary>
        public void ResetItemsCapturePerWaveUsed()
        {
            // Same per-wave to per-level fold as the tower activations.
            AddValuesToDict(ref itemsCaptureUsed, itemsCapturePerWaveUsed);
            itemsCapturePerWaveUsed = new Dictionary<string, int>();
        }
    }

    /// <summary>
    /// Gets the Tower level by force side as stored in the parameter dicitonary.
    /// </summary>
    /// <param name="towersDict">dictionary of towers</param>
    /// <returns>the tower level of the tower class in a given force side</returns>
    public static string GetTowerLevels(Dictionary<ForceSide, ForceSideTowers> towersDict)
    {
        if (towersDict == null || towersDict.Count == 0)
        {
            return string.Empty;
        }

        string towerLevels = string.Empty;
		// Each side adds side_level_xp, after a separator from the side before.
		towersDict.Keys.ToList().ForEach(forceSide => 
		{ 
			if(!string.IsNullOrEmpty(towerLevels))
			{
				towerLevels += ",";
			}
			towerLevels += string.Format("{0}_{1}_{2}", (int)forceSide, towersDict[forceSide].level, towersDict[forceSide].xp);
		});

        return RemoveLastChar(towerLevels);
    }

    /// <summary>
    /// Removes the last character specefically a comma for reporting purposes.
    /// </summary>
    /// <param name="toReturn"></param>
    /// <returns></returns>
    public static string RemoveLastChar(string toReturn, char removeChar = ',')
    {
        // Removes at most one trailing separator. An empty input returns unchanged, and a null
        // input throws.
        if (toReturn.Length > 0 && toReturn[toReturn.Length - 1] == removeChar)
        {
            toReturn = toReturn.Substring(0, toReturn.Length - 1);
        }

        return toReturn;
    }

    /// <summary>
    /// Checks if app is genuine. This happens after defs are downloaded since treservices is initialized after defs are downloaded.
    /// </summary>
    /// <returns></returns>
    public static string CheckGenuine()
    {
        // Format is genuine_checkAvailable, each "1" or "0". A "0" for genuine means little when
        // the check is not available.
        return string.Format("{0}_{1}", Application.genuine ? "1" : "0", Application.genuineCheckAvailable ? "1" : "0");
    }

    /// <summary>
    /// Method to return distinct number of relics in strings formatted as relicID:Amount
    /// </summary>
    /// <param name="relicsDict"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetRelicsAmountPerType(Dictionary<string, RelicInstance> relicsDict, RelicType type)
    {
        if (relicsDict == null || relicsDict.Count == 0)
        {
            return string.Empty;
        }

        Dictionary<string, int> relicsCounter = new Dictionary<string,int>();
        foreach (KeyValuePair<string, RelicInstance> entry in relicsDict)
        {
            if (entry.Value.relicDM == null)
            {
                Log.Warning("Unable to read invalid relic. {0}", entry.Value.relicId);
                continue;
            }

            if (entry.Value.relicDM.relicType != type)
                continue;

            // Relic instances are keyed by instance, so one relicId can occur many times. The
            // count gives relicId:amount.
            if (relicsCounter.ContainsKey(entry.Value.relicId))
            {
                relicsCounter[entry.Value.relicId] = relicsCounter[entry.Value.relicId] + 1;
            }
            else
            {
                relicsCounter[entry.Value.relicId] = 1;
            }
        }

        string relicAmounts = string.Empty;
        relicsCounter.Keys.ToList().ForEach(r => 
		{ 
			if(!string.IsNullOrEmpty(relicAmounts))
			{
				relicAmounts += ",";
			}

			relicAmounts += string.Format("{0}:{1}", r, relicsCounter[r]);
		});

        return RemoveLastChar(relicAmounts);
    }

    /// <summary>
    /// Gets the slotted relics per instance of a tower for reporting.
    /// </summary>
    /// <param name="towers"> the towers of the players dict</param>
    /// <returns>tower relics formatted as forceSide_towerId_relicId</returns>
    public static string UserTowerRelics(Dictionary<ForceSide, ForceSideTowers> towers)
    {
        string userTowerRelis = string.Empty;
        if (towers == null)
        {
            return userTowerRelis;
        }

        foreach (KeyValuePair<ForceSide, ForceSideTowers> forceSide in towers)
        {
            if (forceSide.Value.towers == null)
            {
                continue;
            }

            foreach (TowerClassInfo tower in forceSide.Value.towers)
            {
                if (tower.relics == null)
                {
                    continue;
                }

                foreach (RelicEquipSlot relic in tower.relics)
                {
                    if (relic.relicDM == null)
                    {
                        continue;
                    }

                    userTowerRelis = string.Format("{0}{1}_{2}_{3},", userTowerRelis, (int)forceSide.Key, tower.id, relic.relicDM.id);
                }
            }
        }

        return RemoveLastChar(userTowerRelis);
    }

    /// <summary>
    /// Returns the level of every hero instance in the deck
    /// </summary>
    /// <param name="forceSide"></param>
    /// <returns>
    /// A string concat of hero id, level and max level of each hero in the deck, formatted as id_level_maxLevel.
    /// </returns>
    public static string HeroesLevel(ForceSide forceSide)
    {
        string heroesLevel = string.Empty;
        UserProfile profile = UserProfileManager.instance.userProfile;

        // Any side other than LIGHT_SIDE reads the dark-side deck.
        Dictionary<string, ChampionInstance> deck = forceSide == ForceSide.LIGHT_SIDE
            ? profile.decks.lightSideDeckInstances
            : profile.decks.darkSideDeckInstances;

        if (deck == null)
        {
            return string.Empty;
        }

        foreach (KeyValuePair<string, ChampionInstance> entry in deck)
        {
            if (entry.Value == null)
            {
                Log.Error("Unable to process hero with id: {0}. Doesn't exists in datamodel", entry.Key);
                continue;
            }

            // Each entry has the form id_level_maxLevel, followed by a comma that RemoveLastChar
            // strips at the end.
            heroesLevel = string.Format("{0}{1}_{2}_{3},", heroesLevel, entry.Value.championDM.id, entry.Value.level, entry.Value.currentMaxLevel);
        }

        return RemoveLastChar(heroesLevel);
    }

    /// <summary>
    /// Returns the string encapsulated perks unlocked of a champion in CSV format.
    /// The format is Id1,Id2,Id3 where Id1, Id2 and Id3 are all different perk ids unlocked by the champion
    /// </summary>
    /// <param name="champ"></param>
    /// <returns></returns>
    public static string PerksUnlocked(ChampionInstance champ)
    {
        string perksUnlocked = string.Empty;

        if (champ == null || champ.unlockedPerks == null)
        {
            return perksUnlocked;
        }

        foreach (KeyValuePair<string, PerkList> entry in champ.unlockedPerks)
        {
            if (entry.Value.perks == null)
            {
                continue;
            }

            foreach (string perk in entry.Value.perks)
            {
                perksUnlocked = perksUnlocked + perk + ",";
            }
        }

        return RemoveLastChar(perksUnlocked);
    }

    /// <summary>
    /// Returns the cost of a perk in CSV format. The format is Cost1,Cost2,Cost3 where each cost is currencyId_amount of a required item.
    /// </summary>
    /// <param name="perkDM"></param>
    /// <returns></returns>
    public static string PerkCost(PerkDM perkDM)
    {
        string cost = string.Empty;

        if (perkDM == null)
        {
            return cost;
        }

        foreach (CurrencyAmount reqItem in perkDM.reqItems)
        {
            cost = cost + reqItem.currencyId + "_" + reqItem.amount + ",";
        }

        return RemoveLastChar(cost);
    }

    /// <summary>
    /// Gets the sum of total FTUP stars per world per force side
    /// </summary>
    /// <param name="side"></param>
    /// <returns>
    /// Returns a string of number of stars in CSV format. the format goes like (Key)_(Value),(Key1)_(Value1),(Key2)_(Value2)
    /// where Key is the world Id, Value is the number of stars, Key1 is the second world Id and Value1 is the number of stars and so forth.
    /// </returns>
	public static string GetTotalStarsPerWorld(ForceSide side)
	{
		string totalStars = string.Empty;
		// Only worlds of the given side with at least one star are listed, as worldId_stars.
		List<string> masterCollectionWorlds = ClientDataModel.current.worldsDM.Where(w => w.Value.forceSide == side).Select(s => s.Key).ToList();
		
		for (int i = 0, length = masterCollectionWorlds.Count; i < length ; i++)
		{
			int stars = MissionUtils.TotalStarsAcquiredInWorld(masterCollectionWorlds[i]);
			if (stars > 0)
			{
				totalStars += string.Format("{0}_{1},", masterCollectionWorlds[i], stars.ToString());
			}
		}

		return RemoveLastChar(totalStars);
	}

    /// <summary>
    /// Determines if the champion obtained is their first time.
    /// </summary>
    /// <param name="heroObtained"></param>
    /// <returns></returns>
    public static string IsFirstHeroSpin(ChampionInstance heroObtained)
    {
        // Reports "1" only when the rarity level is 1. The name says first spin, but the code
        // checks rarity.
        return heroObtained.rarityLevel == 1 ? "1" : "0";
    }

    /// <summary>
    /// Returns the attack and HP of the champion formatted as ChampId_Atk_HP
    /// </summary>
    /// <param name="champion"></param>
    /// <returns></returns>
    public static string HeroAtkHP(ChampionInstance champion)
    {
        int hp = champion.hp;
        int atk = champion.attack;

        return champion.championDM.id + "_" + atk + "_" + hp;
    }

    /// <summary>
    /// Gets the rarity level of the deck.
    /// </summary>
    /// <param name="deck">Deck to check</param>
    /// <returns>
    /// The deck will be in CSV format detailing Rarity Id at the end of the string. Format will be Rarity1,Rarity2,Rarity3,Rarity4
    /// where Rarity1 to n is the rarity id of each champion from left to right.
    /// </returns>
    public static string HeroTeam(Dictionary<string, ChampionInstance> deck)
    {
        string decks = string.Empty;
        if (deck == null || deck.Count == 0)
        {
            return decks;
        }

        foreach (KeyValuePair<string, ChampionInstance> champ in deck)
        {
            decks = decks + champ.Value.championRarityDM.id + ",";
        }

        return RemoveLastChar(decks);
    }

    /// <summary>
    /// Gets the rarity level of the deck via champoin id.
    /// </summary>
    /// <param name="deck">Deck to check</param>
    /// <returns>
    /// The deck will be in CSV format detailing Rarity Id at the end of the string. Format will be Rarity1,Rarity2,Rarity3,Rarity4
    /// where Rarity1 to n is the rarity id of each champion from left to right.
    /// </returns>
    public static string HeroTeam(string[] deck)
    {
        string decks = string.Empty;
        if (deck == null || deck.Length == 0)
        {
            return decks;
        }

        UserProfile profile = UserProfileManager.instance.userProfile;
        foreach (string champ in deck)
        {
            // The indexer throws KeyNotFoundException if an id in the deck is no longer in the
            // profile's champions.
            ChampionInstance instance= profile.champions[champ];
            decks = decks + instance.championRarityDM.id + ",";
        }

        return RemoveLastChar(decks);
    }

    /// <summary>
    /// Determines if the deck changed within two points in the code.
    /// This is because the champion id sometimes dynamically changes if you equip perks to it, thus it is not reported anymore.
    /// </summary>
    /// <param name="oldDeck">Old deck</param>
    /// <param name="newDeck">New Deck</param>
    /// <returns>
    /// Returns true if the decks are different
    /// Returns false if the decks are the same.
    /// </returns>
    public static bool DeckChanged(string[] oldDeck, Dictionary<string, ChampionInstance> newDeck)
    {
        // A null on either side counts as unchanged, not as changed.
        if (oldDeck == null || newDeck == null)
        {
            return false;
        }

        if (oldDeck.Length != newDeck.Count)
        {
            return true;
        }

        int i = 0;
        // The comparison depends on the position in the Dictionary's enumeration order, so the
        // same ids in a different order count as a change.
        foreach (KeyValuePair<string, ChampionInstance> champIns in newDeck)
        {
            if (champIns.Key != oldDeck[i++])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the total champions the player has at each rarity level in CSV format.
    /// The format is as follows: Num_Rarity, Num_Rarity. Example: 1_1, 2_2, 3_3 where Num is the number of champions of that Rarity.
    /// </summary>
    /// <param name="profile"> The profile of the current player</param>
    /// <returns></returns>
    public static string TotalChampionsPerRarity(UserProfile profile)
    {
        Dictionary<int, int> champPerRarity = new Dictionary<int, int>();
        foreach (KeyValuePair<string, ChampionInstance> champ in profile.champions)
        {
            if (champPerRarity.ContainsKey(champ.Value.rarityLevel))
            {
                champPerRarity[champ.Value.rarityLevel]++;
            }
            else
            {
                champPerRarity.Add(champ.Value.rarityLevel, 1);
            }
        }

        string towerRarities = string.Empty;
        foreach (KeyValuePair<int, int> pair in champPerRarity)
        {
            // Note the order: the count comes first, then the rarity. Example: three champions of
            // rarity 2 give "3_2".
            towerRarities = towerRarities + string.Format("{0}_{1},", pair.Value, pair.Key);
        }

        return RemoveLastChar(towerRarities);
    }

    /// <summary>
    /// Method that gets the champions of one force side or another.
    /// The format is champId_level_xp_rarityLevel, champId_level_xp_rarityLevel.
    /// Sample format would be 101_1_1_2,101_2_2_2,103_3_3_3... where 101, 101, 103 refer to the champion ids, 1, 2, 3 refer to the champion levels (not increase in rarities)
    /// and so forth.
    /// </summary>
    /// <param name="profile">Profile of the player</param>
    /// <param name="forceSide">Light or Darkside champ to tally</param>
    /// <returns></returns>
    public static string GetForceSideChamps(UserProfile profile, ForceSide forceSide)
    {
        if (profile == null || profile.champions == null)
        {
            return string.Empty;
        }

        string championList = string.Empty;
        foreach (KeyValuePair<string, ChampionInstance> champ in profile.champions)
        {
            if (champ.Value.championDM.forceSide != forceSide)
            {
                continue;
            }

            championList = championList + string.Format("{0}_{1}_{2}_{3},", champ.Value.championDM.id, champ.Value.level, champ.Value.xp, champ.Value.rarityLevel);
        }

        return RemoveLastChar(championList);
    }

    /// <summary>
    /// Gets the champions current statistics per the amount specified in championsList
    /// </summary>
    /// <param name="championsList">List of champions. Returned in CSV format upon exit. The format would be given as id_level_xp_rariyLevel, id_level_xp_rariyLevel,... where the id is id of the champion, level is the the level of the champion and so on</param>
    /// <returns></returns>
    public static string CurrentHeroesLevel(List<ChampionInstance> championsList)
    {
        if (championsList == null || championsList.Count == 0)
        {
            return string.Empty;
        }

        string champList = string.Empty;
        foreach (ChampionInstance champ in championsList)
        {
            champList = champList + string.Format("{0}_{1}_{2}_{3},", champ.championDM.id, champ.level, champ.xp, champ.rarityLevel);
        }

        return RemoveLastChar(champList);
    }

    /// <summary>
    /// Gets what type of tower is preset to be in the mission.
    /// The format would be towerId
    /// </summary>
    /// <param name="missionId">mission id, what mission is this known by</param>
    /// <param name="difficulty">the difficulty of the mission i.e what difficulty is this known by</param>
    /// <returns></returns>
	public static string PresetTower(string missionId, int difficulty)
	{
		MissionInfoDM mission = ClientDataModel.current.missionsInfoDM.TryGetValue(missionId);
		if (mission == null)
		{
			return string.Empty;
		}

		// difficulty is 1-based and used as an array index. A value of 0, or one above the entries
		// in info, throws.
		return mission.info[difficulty - 1].preset_TowerClass.ToString();
	}

    /// <summary>
    /// Formats the revive reporting,
    /// This is in format of reviveAmount_totalCost i.e 2_30
    /// </summary>
    /// <param name="missionRevives">the amount of revives</param>
    /// <returns></returns>
	public static string ReviveUtil(int missionRevives)
	{
        List<MissionReviveDM> missionReviveDMs = new List<MissionReviveDM>(ClientDataModel.current.missionRevivesDM.Values);
        // Sorting by sortIndex makes the first N entries the prices of the first N revives, in
        // order; the subtraction comparer assumes sortIndex values stay far from int overflow.
        missionReviveDMs.Sort((a, b) =>
        {
            return a.sortIndex - b.sortIndex;
        });

        int totalCost = 0;
        // Sums the prices of the first missionRevives entries. Example: sorted prices 10, 20, 40
        // with missionRevives = 2 gives totalCost 30 and returns "2_30". A count above the number
        // of revive entries throws ArgumentOutOfRangeException.
        for (int i = 0; i < missionRevives; i++)
        {
            totalCost += missionReviveDMs[i].price;
        }
        return missionRevives + "_" + totalCost;
	}

    /// <summary>
    /// Returns the perks in deck. Format goes as follows, Id1,Id2,Id3 where Id1, Id2 and Id3 are different perks from the deck.
    /// Format will look like perk1,perk2,perk3, perk4 where perk1 to n are the unlocked perks/skills
    /// from the five different rarity champion decks.
    /// </summary>
    /// <param name="champions"> Five rarity champion deck.</param>
    /// <returns></returns>
    public static string PerksInDeck(List<ChampionInstance> champions)
    {
        string perks = string.Empty;
        foreach (ChampionInstance champ in champions)
        {
            if (champ.unlockedPerks == null)
            {
                continue;
            }

            foreach (PerkList perklist in champ.unlockedPerks.Values)
            {
                if (perklist.perks == null)
                {
                    continue;
                }

                foreach (string perkId in perklist.perks)
                {
                    perks = perks + perkId + ',';
                }
            }
        }

        return RemoveLastChar(perks);
    }

    /// <summary>
    /// Gets the defensive points remaining in a map.
    /// </summary>
    /// <param name="ruleBook">ruleBook, used it to get the limit of defensive points and the number of enemies through to the end of the map.</param>
    /// <returns>Remaining number of defensive points</returns>
	public static int DefensivePointsRemaing(BaseRuleBook ruleBook)
	{
		int remainingDefPts = 0;

		if (ruleBook is EscapeRuleBook)
		{
			EscapeRuleBook rule = ruleBook as EscapeRuleBook;
			remainingDefPts = rule.escapeLimit - rule.livesTaken;
		}

		return remainingDefPts;
	}

    /// <summary>
    /// Gets the number of enemies that went past the map
    /// </summary>
    /// <param name="ruleBook"></param>
    /// <returns>the number of times the tower defense let an enemy past</returns>
	public static int EnemiesEscaped(BaseRuleBook ruleBook)
	{
		if (ruleBook is EscapeRuleBook)
		{
			EscapeRuleBook rule = ruleBook as EscapeRuleBook;
			return rule.escapedEnemies;
		}

		return 0;
	}

    /// <summary>
    /// Returns stars thus far in mission. Format is as follows:
    /// 0 if there is no progress for the mission or the cleared difficulty is lower than the given difficulty
    /// (starsAmount of user profile + 1) if the cleared difficulty equals the given difficulty
    /// max stars if the cleared difficulty is higher than the given difficulty
    /// </summary>
    /// <param name="difficulty"></param>
    /// <param name="missionDM"></param>
    /// <returns></returns>
    public static string ActualStars(int difficulty, MissionDM missionDM)
    {
		if(UserProfileManager.instance.userProfile.missions == null)
		{
			return "0";
		}

        MissionProgress progress;
        // A mission with no progress entry reports "0".
        if (UserProfileManager.instance.userProfile.missions.TryGetValue(missionDM.id, out progress))
        {
            if (progress.difficulty < difficulty)
            {
                // An unfinished higher difficulty always reports 0 stars.
                return "0"; //Always zero if earning stars for a higher difficulty then previously cleared
            }
            else if (progress.difficulty == difficulty)
            {
                // The profile has not been updated yet, so one star is added for this clear.
                return (progress.starsAmount + 1) + ""; //amount += 1 if first time clear
            }
            else
            {
                return ClientDataModel.maxStars + ""; //max stars if a higher difficulty was already cleared
            }
        }

        return "0";
    }

    /// <summary>
    /// Gets the final soft currency of the user based on the number of champions equipped during the level, and the number of credits sold.
    /// </summary>
    /// <param name="startingCoins"> The number of soft currency the use has after epilogue</param>
    /// <param name="champions"> List of champions used in the level. used for computation of final credits of the user</param>
    /// <returns>The number of credits the user got with a bonus of the amount of soft currency spent in the level</returns>
    public static string FinalCoins(int startingCoins, List<ChampionInstance> champions)
    {
        float finalCredits = startingCoins;
        foreach (ChampionInstance champ in champions)
        {
            // Each champion's bonus applies to the starting amount, not to the running total.
            // Example: 100 coins with bonuses 0.1 and 0.05 gives 115. The result is rounded up.
            finalCredits += (startingCoins * champ.scrapBonusPercentage);
        }

        return finalCredits.CeilToInt().ToString();
    }

    /// <summary>
    /// Retrieves the energy cost of the mission.
    /// </summary>
    /// <param name="missionId"></param>
    /// <param name="difficulty"></param>
    /// <returns></returns>
    public static string EnergyCost(string missionId, int difficulty)
    {
        MissionInfoDM missionInfoDM = ClientDataModel.current.missionsInfoDM.TryGetValue(missionId);

        if (missionInfoDM == null)
        {
            return "0";
        }

        // Looks up by the difficulty field rather than by index, unlike PresetTower. An unknown
        // difficulty gives "0".
        MissionInfoObjectDM missionInfoObj = missionInfoDM.info.FirstOrDefault(r => r.difficulty == difficulty);
        return missionInfoObj == null ? "0" : missionInfoObj.energyCost + "";
    }

    /// <summary>
    /// Formats a dictionary that is meant to be dict<string, int> e.g <champid, amount> to reporting format
    /// </summary>
    /// <param name="genericDict"></param>
    /// <returns></returns>
    public static string DictToString(Dictionary<string, int> genericDict, char separator = ',')
    {
        if (genericDict == null || genericDict.Count == 0)
        {
            return string.Empty;
        }

        StringBuilder sb = new StringBuilder();
        foreach (var item in genericDict)
        {
			// Each pair is key_value followed by the separator, and the last separator is trimmed.
			// Example: {a:2, b:5} gives "a_2,b_5".
			sb.AppendFormat("{0}_{1}{2}", item.Key, item.Value, separator);
        }

        return RemoveLastChar(sb.ToString(), separator);
    }

    /// <summary>
    /// Converts the items of the hashset into a string that is separated by a user defined separator. The default separator is the semi colon.
    /// </summary>
    /// <param name="hashSet"> hashset where the strings are taken from</param>
    /// <param name="separator"> the user defined separator </param>
    /// <returns> The resultant string in string format </returns>
    public static string HashSetToString(HashSet<string> hashSet, char separator = ';')
    {
        if (hashSet == null || hashSet.Count == 0)
        {
            return string.Empty;
        }

        StringBuilder sb = new StringBuilder();
        foreach (var item in hashSet)
        {
            sb.AppendFormat("{0}{1}", item, separator);
        }

        return RemoveLastChar(sb.ToString(), separator);
    }

    /// <summary>
    /// Adds the values of the dictionary to aggregate in respective keys
    /// </summary>
    /// <param name="dictToAddTo"></param>
    /// <param name="dictToAddFrom"></param>
	public static void AddValuesToDict(ref Dictionary<string, int> dictToAddTo, Dictionary<string, int> dictToAddFrom)
	{
        // A null source leaves the target unchanged, even when the target is null. A null target
        // is created through ref, so the caller's field receives the new dictionary.
        if (dictToAddFrom == null)
        {
            return;
        }

        if (dictToAddTo == null)
        {
            dictToAddTo = new Dictionary<string, int>();
        }

        foreach (KeyValuePair<string, int> itemToAdd in dictToAddFrom)
		{
			if (dictToAddTo.ContainsKey(itemToAdd.Key))
			{
				dictToAddTo[itemToAdd.Key] += itemToAdd.Value;
			}
			else
			{
				dictToAddTo.Add(itemToAdd.Key, itemToAdd.Value);
			}
		}
	}

    /// <summary>
    /// Formats a dictionary that is meant to be dict<string, string> e.g <spotId, towerId> to reporting format
    /// </summary>
    /// <param name="genericDict"></param>
    /// <returns></returns>
    public static string DictToString(Dictionary<string, string> genericDict)
    {
        if (genericDict == null || genericDict.Count == 0)
        {
            return string.Empty;
        }

        string format = string.Empty;
        foreach (var item in genericDict)
        {
            format = format + item.Key + "_" + item.Value + ",";
        }

        return RemoveLastChar(format, ',');
    }

    /// <summary>
    /// Method for forming the string for a rewardset i.e rewardid_rewardtype_rewardAmount
    /// </summary>
    /// <param name="rewards"></param>
    /// <returns></returns>
    public static string RewardSetUtil(RewardSetDM rewards)
    {
        if (rewards == null || rewards.rewardItems == null || rewards.rewardItems.Length == 0)
        {
            return string.Empty;
        }

        string toReturn = string.Empty;
        foreach (var reward in rewards.rewardItems)
        {
            toReturn += RewardItemToString(reward) + ",";
        }

        return RemoveLastChar(toReturn, ',');
    }

    /// <summary>
    /// Reports rewards in string format for appropriate reporting
    /// </summary>
    /// <param name="rewardItem"></param>
    /// <returns></returns>
    public static string RewardItemToString(RewardItem rewardItem)
    {
        if (rewardItem == null)
        {
            return string.Empty;
        }

        return rewardItem.rewardId + "_" + (int)rewardItem.rewardType + "_" + rewardItem.rewardAmount;
    }

    /// <summary>
    /// Reports an offer reward in string format with appropriate format defined in the prayer team.
    /// </summary>
    /// <param name="rewards"></param>
    /// <returns>reported string with format defined in prayer team</returns>
    public static string OfferRewardSet(RewardItem[] rewards)
    {
        // The false flag is passed to GroupRewardAmounts. OfferGachaRewards passes true instead, so
        // drawn champions are reported with their rarity.
        return DictToString(RewardUtils.GroupRewardAmounts(rewards, false));
    }

    /// <summary>
    /// Offer Gacha report.
    /// </summary>
    /// <param name="allRewards"></param>
    /// <param name="fixedRewards"></param>
    /// <returns></returns>
    public static string OfferGachaRewards(RewardItem[] allRewards, RewardItem[] fixedRewards)
    {
        if (allRewards == null)
        {
            return string.Empty;
        }

        //All random rewards
        if (fixedRewards == null)
        {
            return DictToString(RewardUtils.GroupRewardAmounts(allRewards, true));
        }

        // Grouping sums amounts per rewardId, so subtracting each fixed amount leaves only the
        // part that came from random rolls. Example: allRewards holds gold 100 and gold 50 and
        // fixedRewards holds gold 100, so gold becomes 150 - 100 = 50.
        Dictionary<string, RewardItem> random = RewardUtils.GroupRewards(allRewards);
        foreach (var fixedReward in fixedRewards)
        {
            if (!random.ContainsKey(fixedReward.rewardId))
            {
                continue; //should never happen
            }

            // Fixed rewards with the same id subtract one after another from the same grouped
            // entry.
            random[fixedReward.rewardId].rewardAmount -= fixedReward.rewardAmount;
        }

        // Entries that are fully covered by fixed rewards, or go below zero, are dropped so they
        // don't appear as zero or negative amounts. The keys are copied to an array first because
        // removing from a Dictionary while enumerating it throws.
        string[] zeroKeys = random.Where(r => r.Value.rewardAmount <= 0).Select(r => r.Key).ToArray();
        foreach (string key in zeroKeys)
        {
            random.Remove(key);
        }

        return DictToString(RewardUtils.GroupRewardAmounts(random.Values.ToArray(), true));
    }

    /// <summary>
    /// Gets champion tokens upon duplication of champion
    /// </summary>
    /// <param name="duplicateChampions">The list of champion ids that are duplicates</param>
    /// <returns></returns>
    public static string DuplicateChampionReward(string[] duplicateChampions)
    {
        Dictionary<string, int> duplicateChampionRewards = new Dictionary<string, int>();
        // A null array is treated as empty. Ids not found in championsDM are skipped, and repeated
        // ids add their badges again.
        foreach (var champId in duplicateChampions ?? new string[0])
        {
            ChampionDM champdm = ClientDataModel.current.championsDM.TryGetValue(champId);
            if (champdm == null)
            {
                continue;
            }

            if (duplicateChampionRewards.ContainsKey(champdm.id))
            {
                duplicateChampionRewards[champdm.id] += champdm.duplicateConversionBadges;
            }
            else
            {
                duplicateChampionRewards.Add(champdm.id, champdm.duplicateConversionBadges);
            }
        }

        return DictToString(duplicateChampionRewards);
    }

    /// <summary>
    /// Gets the store offer type.
    /// </summary>
    /// <param name="offer"></param>
    /// <returns></returns>
    public static string StoreOfferType(StoreOfferDM offer)
    {
        OfferType toReturn = OfferType.NORMAL;
        // An end time and a purchase limit are checked on their own and combine into
        // LIMITED_TIME_AND_PURCHASES. DAILY and FTUP are never returned here. The result is the
        // enum's int value.
        if (offer.endTimeTs > 0)
        {
            toReturn = OfferType.LIMITED_TIME;
        }

        if (offer.limitPerUser > 0)
        {
            if (toReturn == OfferType.LIMITED_TIME)
            {
                toReturn = OfferType.LIMITED_TIME_AND_PURCHASES;
            }
            else
            {
                toReturn = OfferType.LIMTIED_PURCHASES;
            }
        }

        return ((int)toReturn).ToString();
    }

    /// <summary>
    /// Converts the list of InboxRecords to reportable string
    /// </summary>
    /// <param name="acceptedMessages">List of InboxRecords</param>
    /// <returns></returns>
    public static string ClaimRewards(List<InboxRecord> acceptedMessages)
    {
        string rewards = string.Empty;
        foreach (InboxRecord record in acceptedMessages)
        {
            if (record.rewardItem == null)
            {
                continue;
            }

            // -1 marks a reward type that InboxRewardType does not cover. CONSUMABLE is never
            // chosen here.
            int rewardType = -1;
            if (record.rewardItem.rewardType == RewardType.CURRENCY)
            {
                if (record.rewardItem.rewardId == KnownCurrency.softCurrency.ToString())
                {
                    rewardType = (int)InboxRewardType.SOFT_CURRENCY;
                }
                else if (record.rewardItem.rewardId == KnownCurrency.playingEnergy.ToString())
                {
                    rewardType = (int)InboxRewardType.ENERGY;
                }
                else
                {
                    rewardType = (int)InboxRewardType.CREDIT;
                }
            }
            else
            {
                switch (record.rewardItem.rewardType)
                {
                    case RewardType.CHAMPION:
                        rewardType = (int)InboxRewardType.HERO;
                        break;
                    case RewardType.RELICS:
                        rewardType = (int)InboxRewardType.RELIC;
                        break;
                }
            }

            // -1 marks a source that is neither a reward nor an energy request. A reward is
            // checked first, so energy given as a reward counts as ACHIEVEMENT.
            int type = -1;
            if (record.inboxType == InboxType.REWARD)
            {
                type = (int)InboxSource.ACHIEVEMENT;
            }
            else if (record.rewardItem.rewardId == KnownCurrency.playingEnergy.ToString())
            {
                type = (int)InboxSource.ENERGYREQUEST;
            }

            // Each entry has the form rewardId_rewardType_source_amount.
            rewards = rewards + record.rewardItem.rewardId + "_" + rewardType + "_" + type + "_" + record.rewardItem.rewardAmount;
            rewards = rewards + ",";
        }

        return RemoveLastChar(rewards);
    }

    /// <summary>
    /// Reports the towerstat of the tower class with buff inclusive.
    /// </summary>
    /// <param name="forceSide"></param>
    /// <param name="champions"></param>
    /// <returns></returns>
    public static string TowerStats(ForceSide forceSide, List<ChampionInstance> champions)
    {
        string towerStats = string.Empty;
        foreach (TowerDM towerDM in ClientDataModel.current.baseTowers.Values)
        {
            float buffPercentage = towerDM.GetIncreasePercentage(champions);
            int attackDamage = towerDM.CalculateBaseDamage(forceSide, TowerDM.StatModifier.All);
            float attackSpeed = towerDM.CalculateBaseAttackSpeed(forceSide, TowerDM.StatModifier.All);
            float detectionRange = towerDM.CalculateBaseDetectionRange(forceSide);
            float accuracy = towerDM.CalculateBaseAccuracy(forceSide);
            float armorPen = towerDM.CalculateBaseArmorPenetration(forceSide);
            float shieldPen = towerDM.CalculateBaseShieldPenetration(forceSide);

            // Each entry has the form id_buff_damage_speed_range_accuracy_armorPen_shieldPen. The
            // floats use default formatting, so the output depends on the current culture's
            // decimal separator.
            towerStats = string.Format("{0}{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8},", towerStats, towerDM.id, buffPercentage, attackDamage, attackSpeed, detectionRange, accuracy, armorPen, shieldPen);
        }

        return RemoveLastChar(towerStats);     
    }

    /// <summary>
    /// formats the values of a Dictionary<TowerClass, List<RelicEquipSlot>> from TowerManager to report when the user enters an epilogue
    /// It's because we need to report the equipped tower relics before it gets reset to 0 due to in between tower manager created in world map.
    /// </summary>
    /// <param name="side"></param>
    /// <param name="towerRelic"></param>
    /// <returns>Format is forceSide_towerClass_RelicId,forceSide_towerClass_RelicId,forceSide_towerclass_RelicId</returns>
    public static string EquipTowerRelics(ForceSide side, Dictionary<TowerClass, List<RelicEquipSlot>> towerRelic)
    {
        string unequippedTowerRelics = string.Empty;
        foreach (var item in towerRelic)
        {
            foreach (RelicEquipSlot relicId in item.Value)
            {
                // The side is written as its int value, while the tower class is written by its
                // enum name.
                unequippedTowerRelics = unequippedTowerRelics + (int)side + "_" + item.Key + "_" + relicId.relicDM.id + ",";
            }
        }

        return RemoveLastChar(unequippedTowerRelics);
    }

    /// <summary>
    /// Reports the list of Unlocked Tasks in an epilogue. The format is id--taskType--ForceSide,id1--taskType1--ForceSide1
    /// </summary>
    /// <param name="tasksUnlocked"></param>
    /// <returns></returns>
    public static string TasksUnlocked(TaskDM[] tasksUnlocked)
    {
        string unlockedTasks = string.Empty;
        foreach (TaskDM taskDM in tasksUnlocked)
        {
            // Fields are separated by "--" rather than "_", and the enums are written by name.
            unlockedTasks = string.Format("{0}{1}--{2}--{3},", unlockedTasks, taskDM.id, taskDM.taskType, taskDM.forceSide);
        }

        return RemoveLastChar(unlockedTasks);
    }

    /// <summary>
    /// Reports the tasks box rewards in an epilogue. If there were more rewards in the lateMissionBoxRewards compared to the original
    /// progress.boxRewards of the tasksDM, it means that the user acquired something new from the task.
    /// 
    /// Format follows: RewardId1--taskAmount--taskAmount,RewardId2--taskAmount--taskAmount
    /// </summary>
    ///<param name="taskDM"></param>
    /// <returns></returns>
    public static string TaskBox(TaskDM taskDM)
    {
        string taskBox = string.Empty;
        Dictionary<string, int> missionBoxRewards = RewardUtils.GroupRewardAmounts(taskDM.progress.boxRewards.ToArray(), false);
        foreach (var taskBoxAmt in taskDM.boxRewardAmounts)
        {
            // A box reward that did not come out of this mission reports 0 through TryGetValue.
            int amtInMission = missionBoxRewards.TryGetValue(taskBoxAmt.Key);
            taskBox =string.Format("{0}{1}--{2}--{3},", taskBox, taskBoxAmt.Key, amtInMission, taskBoxAmt.Value);
        }

        return RemoveLastChar(taskBox);
    }

    /// <summary>
    /// Method for reporting current event daily points .
    /// </summary>
    /// <returns></returns>
    public static string EventDailyPoints()
    {
        // "OFF" means no event is running. "0" means an event is running but no controller exists
        // yet.
        if (SWTDEventManager.instance.currentEvent == null)
        {
            return "OFF";
        }

        if (SWTDEventManager.instance.managerController == null)
        {
            return "0";
        }

        return SWTDEventManager.instance.managerController.GetUserAccumulatedEventPoints() ?? "0";
    }

    /// <summary>
    /// Gets the int value of event daily points of user.
    /// </summary>
    /// <returns></returns>
    public static int EventDailyPointsValue()
    {
        if (SWTDEventManager.instance.currentEvent == null)
        {
            return 0;
        }

        if (SWTDEventManager.instance.managerController == null)
        {
            return 0;
        }

        return SWTDEventManager.instance.managerController.GetUserAccumulatedEventPointsValue();
    }

    /// <summary>
    /// Method for reporting the user's current event daily rank position.
    /// </summary>
    /// <returns></returns>
    public static string EventDailyPosition()
    {
        if (SWTDEventManager.instance.currentEvent == null)
        {
            return "OFF";
        }

        // There is no null check on managerController, unlike EventDailyPoints.
        return SWTDEventManager.instance.managerController.GetUserRankPosition() ?? "OFF";
    }

    /// <summary>
    /// Gets the current event day number.
    /// </summary>
    /// <returns></returns>
    public static string EventDay()
    {
        EventDayDM currentDay = SWTDEventManager.instance.currentEventDay;
        return currentDay == null ? "OFF" : currentDay.dayIndex.ToString();
    }

    /// <summary>
    /// Method for reporting the user's current event bracket
    /// </summary>
    /// <returns></returns>
    public static string EventBracket()
    {
        int currentBracketId = SWTDEventManager.instance.currentBracket;
        // A currentBracket of -1 means there is no bracket.
        return currentBracketId == -1 ? "OFF" : currentBracketId + "";
    }

    /// <summary>
    /// Method for reporting current event's participating challenge types.
    /// </summary>
    /// <param name="challenge"></param>
    /// <returns></returns>
    public static string EventChallengeTypes(ChallengeDM challenge)
    {
        string toReturn = string.Empty;
        if (challenge == null)
        {
            return toReturn;
        }

        foreach (var challengeRef in challenge.challengeTypeReferencesDM)
        {
            toReturn += challengeRef.challengeType + ",";
        }

        return RemoveLastChar(toReturn);
    }

    /// <summary>
    /// Gets a list of event players in the top holding page in either arena or challenge mode.
    /// </summary>
    /// <returns></returns>
    private static BaseUserScore[] EventPlayers()
    {
        EventManagerController managerController = SWTDEventManager.instance.managerController;
        if (managerController == null)
        {
            return new BaseUserScore[0];
        }

        // Only the challenge and arena controllers expose top scores. Any other controller, or
        // none, gives an empty array, so the aggregates below return 0.
        if (managerController is EventManagerChallengeController)
        {
            return (managerController as EventManagerChallengeController).topScores;
        }

        if (managerController is EventManagerArenaController)
        {
            return (managerController as EventManagerArenaController).topScores;
        }

        return new BaseUserScore[0];
    }

    /// <summary>
    /// Gets number of players that has more than 0 points.
    /// </summary>
    /// <returns></returns>
    public static string ActiveEventPlayers()
    {
        BaseUserScore[] players = EventPlayers();
        return players.Count(s => s.basePoints > 0).ToString();
    }

    /// <summary>
    /// Gets Average event points from available users
    /// </summary>
    /// <returns></returns>
    public static string AverageEventPoints()
    {
        BaseUserScore[] players = EventPlayers();
        int totalPoints = 0;
        int noOfPlayers = players.Length;
        foreach (var player in players)
        {
            totalPoints += player.basePoints;
        }

        // An empty list averages to 0 instead of dividing by zero. The "0.####" format keeps up to
        // four decimals and drops trailing zeros.
        float averagePoints = noOfPlayers == 0 ? 0 : (1f * totalPoints / noOfPlayers);
        return averagePoints.ToString("0.####");
    }

    /// <summary>
    /// Gets Max event points from available users.
    /// </summary>
    /// <returns></returns>
    public static string MaxEventPoints()
    {
        // Starting from 0 keeps the result at 0 or above, even with no players or only negative
        // scores.
        int maxPoints = 0;
        foreach (var item in EventPlayers())
        {
            maxPoints = Mathf.Max(maxPoints, item.basePoints);
        }

        return maxPoints.ToString();
    }

    /// <summary>
    /// Gets the user's best performing daily score as stored in the arena user data.
    /// </summary>
    /// <returns></returns>
    public static string BestDailyScore()
    {
        ArenaEventBasicData arenaEventData = UserProfileManager.instance.userProfile.arenaEventUserData;
        if (arenaEventData == null)
        {
            return "0";
        }

        return arenaEventData.maxDailyEventPoints + "";
    }
}
