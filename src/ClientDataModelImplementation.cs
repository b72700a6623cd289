/*
 * Derives lookup tables and cross-links from the loaded client data, and exposes more of its
 * tables through properties that record assignment. Each post-process method reads raw
 * dictionaries already on the model and writes derived state back onto the model or onto the
 * entries themselves. That state includes a combined achievement index with per-category
 * availability flags, a base tower per tower class, millisecond timestamps parsed from date
 * strings, linked step-up offer chains, flattened gacha reward lists, champion rarity bounds, task
 * box amounts and a luck list sorted by minLuck. AchievementPostProcess relies on
 * TryGetAchievement, and StepUpOffersPostProcess writes links into entries of storeDM, so those
 * entries must already be loaded. Each property setter raises its __isset flag before storing the
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;
using UnityEngine;

public partial class ClientDataModel : TAbstractBase, TBase
{
    /// <summary>
    /// Rebuilds achievementsDM and availableAchievements from scratch, so running it again drops
    /// earlier results. For every key of each category dictionary, it asks TryGetAchievement for a
    /// fresh AchievementDM and stores that one instance both on the category entry and in
    /// achievementsDM. It raises the category's availability flag when the wrapped achievement is
    /// visible in the collection. For example, a kill table with one hidden and one visible entry
    /// yields two achievementsDM entries and KILL_ACHIEVEMENT set to true.
    /// </summary>
    partial void AchievementPostProcess()
    {
        // Keys must be unique across all category dictionaries, because achievementsDM.Add throws
        // ArgumentException when a later category repeats an id already added.
        achievementsDM = new Dictionary<string, AchievementDM>();
        availableAchievements = new Dictionary<AchievementType, bool>();
        // Seeding every AchievementType with false means a category with no visible entry, or with
        // no table at all, still reads false instead of failing on a missing key.
        foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
        {
            availableAchievements[type] = false;
        }
        // Each loop passes a key taken from the dictionary being iterated, so the lookup succeeds.
        // TryGetAchievement searches the categories in its own order, though, so if an id also
        // sits in an earlier-searched table, the wrapped data comes from that other category. Only
        // actionsAchievementsDM is checked for null in this method, so every other category
        // dictionary must be non-null here.
        foreach (var itm in killAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                // The flag only ever goes from false to true: one visible entry is enough, and
                // later hidden entries don't clear it.
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.KILL_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in championLevelAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.HERO_LEVEL_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in missionProgressAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if(tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.MISSION_PROGRESS_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in planetaryStarsAchievementDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.PLANETARY_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in compositeAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.COMPOSITE_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in energyAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.ENERGY_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in differentMissionsAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.DIFFERENT_MISSIONS_ACHIEVEMENT] = true;
            }
        }
        // This guard covers only the foreach that follows, so a null actions table contributes no
        // achievements and leaves ACTIONS_ACHIEVEMENT false.
        if (actionsAchievementsDM != null)
        foreach (var itm in actionsAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.ACTIONS_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in loginAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.LOGIN_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in softCurrencyAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.SOFT_CURRENCY_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in towerUpgradeAchievementDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.TOWER_UPGRADE_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in towerPlacementAchievementDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.TOWER_PLACEMENT_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in playerRankAchievementDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.PLAYER_RANK_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in collectionsAchievementDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.COLLECTIONS_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in activePerksAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.ACTIVE_PERK_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in championPromotesAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.CHAMPION_PROMOTE_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in specificPerkListDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.SPECIFIC_PERK_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in raidAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.RAID_ACHIEVEMENT] = true;
            }
        }
        foreach (var itm in taskAchievementsDM)
        {
            AchievementDM tmp;
            if (TryGetAchievement(itm.Key, out tmp))
            {
                itm.Value.achievementDM = tmp;
                achievementsDM.Add(itm.Key, tmp);
                if (tmp.isVisibleInCollection)
                    availableAchievements[AchievementType.TASK_ACHIEVEMENT] = true;
            }
        }
    }
    /// <summary>
    /// Looks the id up in the category dictionaries in a fixed order and returns on the first one
    /// that contains it. It wraps the stored entry in a new AchievementDM on every call, so two
    /// calls with the same id return distinct instances. The search order is kill, champion level,
    /// mission progress, planetary stars, different missions, energy, login, soft currency,
    /// actions, tower upgrade, tower placement, composite, player rank, collections, champion
    /// promotes, active perks, specific perk list, raid and task.
    /// </summary>
    public bool TryGetAchievement(string id, out AchievementDM ach)
    {
        // ach stays null whenever the method returns false. A null id makes the first ContainsKey
        // throw ArgumentNullException.
        ach = null;
        if (killAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(killAchievementsDM[id]);
            return true;
        }
        if (championLevelAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(championLevelAchievementsDM[id]);
            return true;
        }
        if (missionProgressAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(missionProgressAchievementsDM[id]);
            return true;
        }
        if (planetaryStarsAchievementDM.ContainsKey(id))
        {
            ach = new AchievementDM(planetaryStarsAchievementDM[id]);
            return true;
        }
        if (differentMissionsAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(differentMissionsAchievementsDM[id]);
            return true;
        }
        if (energyAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(energyAchievementsDM[id]);
            return true;
        }
        if (loginAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(loginAchievementsDM[id]);
            return true;
        }
        if (softCurrencyAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(softCurrencyAchievementsDM[id]);
            return true;
        }
        // actionsAchievementsDM is the only category tolerated as null here; a null table is
        // skipped and the search goes on to the next category.
        if (actionsAchievementsDM != null && actionsAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(actionsAchievementsDM[id]);
            return true;
        }
        if (towerUpgradeAchievementDM.ContainsKey(id))
        {
            ach = new AchievementDM(towerUpgradeAchievementDM[id]);
            return true;
        }
        if (towerPlacementAchievementDM.ContainsKey(id))
        {
            ach = new AchievementDM(towerPlacementAchievementDM[id]);
            return true;
        }
        if (compositeAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(compositeAchievementsDM[id]);
            return true;
        }
        if (playerRankAchievementDM.ContainsKey(id))
        {
            ach = new AchievementDM(playerRankAchievementDM[id]);
            return true;
        }
        if (collectionsAchievementDM.ContainsKey(id))
        {
            ach = new AchievementDM(collectionsAchievementDM[id]);
            return true;
        }
        if (championPromotesAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(championPromotesAchievementsDM[id]);
            return true;
        }
        if (activePerksAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(activePerksAchievementsDM[id]);
            return true;
        }
        if (specificPerkListDM.ContainsKey(id))
        {
            ach = new AchievementDM(specificPerkListDM[id]);
            return true;
        }
        if (raidAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(raidAchievementsDM[id]);
            return true;
        }
        if (taskAchievementsDM.ContainsKey(id))
        {
            ach = new AchievementDM(taskAchievementsDM[id]);
            return true;
        }
        // No category table holds the id.
        return false;
    }

    /// <summary>
    /// Picks one starting tower per tower class: a tower with no required_TowerId counts as a base
    /// tower, and only the first such tower met in towersDM enumeration order is kept for its
    /// class. For example, if towers X and Y of the same class both lack a requirement, whichever
    /// the dictionary yields first becomes the base and the other is ignored. A class whose towers
    /// all require another tower gets no entry, so reading it with the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    partial void BaseTowersPostProcess()
    {
        baseTowers = new Dictionary<TowerClass, TowerDM>();
        foreach (TowerDM tower in towersDM.Values)
        {
            // IsNullOrEmpty treats null and "" alike as having no prerequisite.
            if (string.IsNullOrEmpty(tower.required_TowerId) && !baseTowers.ContainsKey(tower.towerClass))
            {
                baseTowers.Add(tower.towerClass, tower);
            }
        }
    }

    /// <summary>
    /// Converts the start and end date strings of each store offer into millisecond timestamps
    /// stored beside them, so later checks can compare numbers instead of parsing strings again.
    /// </summary>
    partial void StorePostProcess()
    {
        foreach (StoreOfferDM item in storeDM.Values)
        {
            item.startTimeTs = TimeUtility.StringToMillisecondsTs(item.startTime);
            item.endTimeTs = TimeUtility.StringToMillisecondsTs(item.endTime);
        }
        // Hard currency offers only carry an end time, so only endTimeTs is derived for them.
        foreach (HardCurrencyOfferDM item in hardCurrencyStoreDM.Values)
        {
            item.endTimeTs = TimeUtility.StringToMillisecondsTs(item.endTime);
        }
    }

    /// <summary>
    /// Turns the steps array of each step-up offer into a navigable chain. Each step gets its array
    /// position, links to its neighbours, a two-way link with its main store offer, and an entry in
    /// storeOffersDict keyed by main_StoreOfferId. For steps [A, B, C], A gets index 0 and next B;
    /// B gets previous A and next C; and C gets index 2 and previous B. A's previousStepOffer and
    /// C's nextStepOffer are left as they were.
    /// </summary>
    partial void StepUpOffersPostProcess()
    {
        foreach (StepUpStoreOfferDM stepUpStoreOfferDM in stepUpStoreOffersDM.Values)
        {
            // Reusing and clearing the dictionary on a rerun keeps steps that were removed from
            // the array from lingering in it.
            if (stepUpStoreOfferDM.storeOffersDict == null)
            {
                stepUpStoreOfferDM.storeOffersDict = new Dictionary<string, StepUpOfferDM>();
            }
            else
            {
                stepUpStoreOfferDM.storeOffersDict.Clear();
            }

            // steps must be non-null. An empty array leaves storeOffersDict empty, and only the
            // timestamps below are set.
            int stepsLength = stepUpStoreOfferDM.steps.Length;
            for (int i = 0; i < stepsLength; i++)
            {
                StepUpOfferDM step = stepUpStoreOfferDM.steps[i];

                // A null result means no store offer has this id; the step then gets no
                // storeOfferDM here but still joins the chain and the dictionary. When one store
                // offer id appears in several step-up offers, the back-links on that store offer
                // point to the last one processed.
                StoreOfferDM storeOfferDM = storeDM.TryGetValue(step.main_StoreOfferId);
                if (storeOfferDM != null)
                {
                    storeOfferDM.stepUpStoreOffer = stepUpStoreOfferDM;
                    storeOfferDM.stepUpOffer = step;
                    step.storeOfferDM = storeOfferDM;
                }

                step.index = i;

                if (i > 0)
                {
                    step.previousStepOffer = stepUpStoreOfferDM.steps[i - 1];
                }

                if (i + 1 < stepsLength)
                {
                    step.nextStepOffer = stepUpStoreOfferDM.steps[i + 1];
                }

                // This uses indexer assignment rather than Add, so a repeated main_StoreOfferId
                // within one offer overwrites the earlier step in the dictionary instead of
                // throwing. Both steps stay in the chain.
                stepUpStoreOfferDM.storeOffersDict[step.main_StoreOfferId] = step;
            }

            // Timestamps are parsed for every step-up offer, whether or not any of its steps
            // matched a store offer.
            stepUpStoreOfferDM.startTimeTs = TimeUtility.StringToMillisecondsTs(stepUpStoreOfferDM.startTime);
            stepUpStoreOfferDM.endTimeTs = TimeUtility.StringToMillisecondsTs(stepUpStoreOfferDM.endTime);
        }
    }

    /// <summary>
    /// Rebuilds each gacha's rewards list from the lots whose key equals the gacha's lotKey. It
    /// collects their reward set ids and concatenates the items of every reward set found in
    /// gachaRewardsDM. For example, two matching lots pointing to sets of two and three items give
    /// five rewards, in lot enumeration order. Each gacha scans all lots, so the work grows with
    /// gachas times lots.
    /// </summary>
    partial void GachaPostProcess()
    {
        foreach (GachaDM gacha in gachaDM.Values)
        {
            // A new list on each run keeps repeated post-processing from appending duplicates onto
            // the old rewards.
            gacha.rewards = new List<RewardItem>();
            // ToArray materialises the matching ids before the lookups. A reward set named by two
            // lots is added twice.
            var rewardSets = gachaLotDM.Values.Where(lot => lot.key == gacha.lotKey).Select(lot => lot.rewardSetId).ToArray();
            foreach (string rewardSetId in rewardSets)
            {
                // Unknown reward set ids are skipped silently; only an empty total is reported
                // below.
                RewardSetDM rewardSet = gachaRewardsDM.TryGetValue(rewardSetId);
                if (rewardSet != null)
                {
                    gacha.rewards.AddRange(rewardSet.rewardItems);
                }
            }

            // A gacha with no rewards is logged as a warning but kept, holding an empty list
            // rather than null.
            if (gacha.rewards.Count == 0)
            {
                Log.Warning("No rewards found for gacha {0}", gacha.id);
            }
        }
    }

    /// <summary>
    /// Builds the badge-to-champion index. For each champion, it also finds the listed rarities
    /// with the highest and lowest rarityLevel, plus the rarity the champion starts at.
    /// </summary>
    partial void ChampionPostProcess()
    {
        // badgesToChampionDict must already exist. It is cleared, not recreated, so references
        // held elsewhere see the new contents.
        badgesToChampionDict.Clear();

        foreach (ChampionDM champion in championsDM.Values)
        {
            // If two champions share a badge currency id, the one enumerated last wins.
            badgesToChampionDict[champion.badge_currencyId] = champion;

            // Starting at -1 and int.MaxValue lets the first resolved rarity set both bounds. The
            // strict comparisons keep the first rarity seen on ties: with levels 2, 5, 5 and 1,
            // the first 5 is the max and the 1 is the min. Ids not found in championRaritiesDM are
            // skipped.
            int maxRarityLevel = -1;
            int minRarityLevel = int.MaxValue;
            foreach (string id in champion.championRarityIds)
            {
                ChampionRarityDM rarity = championRaritiesDM.TryGetValue(id);

                if (rarity != null && rarity.rarityLevel > maxRarityLevel)
                {
                    champion.maxChampionRarityDM = rarity;
                    maxRarityLevel = rarity.rarityLevel;
                }
                if (rarity != null && rarity.rarityLevel < minRarityLevel)
                {
                    champion.minChampionRarityDM = rarity;
                    minRarityLevel = rarity.rarityLevel;
                }
            }
            // A champion with no resolvable rarity is logged, but processing continues for it and
            // for the remaining champions. Code reading these bounds must therefore cope with them
            // being unset.
            if (champion.maxChampionRarityDM == null)
            {
                Log.Error("missing max champion rarity for championId: {0}", champion.id);
            }
            if (champion.minChampionRarityDM == null)
            {
                Log.Error("missing min champion rarity for championId: {0}", champion.id);
            }
            // Unlike the min and max checks above, no error is logged here when
            // starting_championRarityId does not resolve.
            champion.startingRarityDM = championRaritiesDM.TryGetValue(champion.starting_championRarityId);
        }
    }

    /// <summary>
    /// Parses each task's special start and end dates into millisecond timestamps. It then fills
    /// boxRewardAmounts from the gacha boxes that share the task's boxKey.
    /// </summary>
    partial void TaskPostProcess()
    {
        foreach (TaskDM task in tasksDM.Values)
        {
            task.specialStartTs = TimeUtility.StringToMillisecondsTs(task.specialStartDate);
            task.specialEndTs = TimeUtility.StringToMillisecondsTs(task.specialEndDate);

            // A task without a box still gets an empty dictionary, so readers can look up amounts
            // without a null check.
            if (string.IsNullOrEmpty(task.boxKey))
            {
                task.boxRewardAmounts = new Dictionary<string, int>();
            }
            else
            {
                // All boxes with a matching key are passed to RewardUtils.GroupBoxAmounts in one
                // call; a key matching no box passes an empty array.
                ClientGachaBoxDM[] boxes = gachaBoxDM.Values.Where(b => b.key == task.boxKey).ToArray();
                task.boxRewardAmounts = RewardUtils.GroupBoxAmounts(boxes);
            }
        }
    }

    /// <summary>
    /// Copies the luck increase entries into a list ordered by ascending minLuck, so readers can
    /// walk it from the lowest threshold upward. For minLuck values 30, 10 and 20, the list becomes
    /// 10, 20, 30.
    /// </summary>
    partial void ChampionLuckPostProcess()
    {
        championLuckIncreaseList = new List<ChampionLuckIncreaseDM>(championsLuckIncreaseDM.Values);
        // List.Sort is not stable, so entries with equal minLuck may come out in any order
        // relative to each other.
        championLuckIncreaseList.Sort((first, second) =>
        {
            if (first.minLuck > second.minLuck)
            {
                return 1;
            }
            if (first.minLuck < second.minLuck)
            {
                return -1;
            }
            return 0;
        });
    }

    /// <summary>
    /// Like every property below, the setter raises the matching __isset flag before storing the
    /// value, so assigning null still marks the field as set. The getter never touches the flag.
    /// </summary>
    public Dictionary<string, PromotionDM> promotionsDM
    {
        get { return _promotionsDM; }
        set
        {
            __isset.promotionsDM = true;
            _promotionsDM = value;
        }
    }
    public Dictionary<string, SWTDEventDM> eventsDM
    {
        get { return _eventsDM; }
        set
        {
            __isset.eventsDM = true;
            _eventsDM = value;
        }
    }
    public Dictionary<string, BoardDM> boardsDM
    {
        get { return _boardsDM; }
        set
        {
            __isset.boardsDM = true;
            _boardsDM = value;
        }
    }
    public Dictionary<string, ChallengeDM> challengesDM
    {
        get { return _challengesDM; }
        set
        {
            __isset.challengesDM = true;
            _challengesDM = value;
        }
    }
    public Dictionary<string, AssetScreenDM> eventScreensDM
    {
        get { return _eventScreensDM; }
        set
        {
            __isset.eventScreensDM = true;
            _eventScreensDM = value;
        }
    }

    // Types of challenges
    public Dictionary<string, LockedTowerSpotsChallengeTypeDM> lockedTowerSpotsChallengeTypesDM
    {
        get { return _lockedTowerSpotsChallengeTypesDM; }
        set
        {
            __isset.lockedTowerSpotsChallengeTypesDM = true;
            _lockedTowerSpotsChallengeTypesDM = value;
        }
    }
    public Dictionary<string, InitialScrapsChallengeTypeDM> initialScrapsChallengeTypesDM
    {
        get { return _initialScrapsChallengeTypesDM; }
        set
        {
            __isset.initialScrapsChallengeTypesDM = true;
            _initialScrapsChallengeTypesDM = value;
        }
    }
    public Dictionary<string, AllowedTowersChallengeTypeDM> allowedTowersChallengeTypesDM
    {
        get { return _allowedTowersChallengeTypesDM; }
        set
        {
            __isset.allowedTowersChallengeTypesDM = true;
            _allowedTowersChallengeTypesDM = value;
        }
    }
    public Dictionary<string, DefensePointsChallengeTypeDM> defensePointsChallengeTypesDM
    {
        get { return _defensePointsChallengeTypesDM; }
        set
        {
            __isset.defensePointsChallengeTypesDM = true;
            _defensePointsChallengeTypesDM = value;
        }
    }
    public Dictionary<string, NoHeroesChallengeTypeDM> noHeroesChallengeTypesDM
    {
        get { return _noHeroesChallengeTypesDM; }
        set
        {
            __isset.noHeroesChallengeTypesDM = true;
            _noHeroesChallengeTypesDM = value;
        }
    }

    public Dictionary<string, NoConsumablesChallengeTypeDM> noConsumablesChallengeTypesDM
    {
        get { return _noConsumablesChallengeTypesDM; }
        set
        {
            __isset.noConsumablesChallengeTypesDM = true;
            _noConsumablesChallengeTypesDM = value;
        }
    }
    public Dictionary<string, EventDayDM> eventDaysDM
    {
        get { return _eventDaysDM; }
        set
        {
            __isset.eventDaysDM = true;
            _eventDaysDM = value;
        }
    }
    /// <summary>
    /// Unlike the dictionaries around it, this holds a single special-wave object.
    /// </summary>
    public EventSpecialWaveDM eventSpecialWavesDM
    {
        get { return _eventSpecialWavesDM; }
        set
        {
            __isset.eventSpecialWavesDM = true;
            _eventSpecialWavesDM = value;
        }
    }
    public EventControlVarsDM eventControlVarsDM
    {
        get { return _eventControlVarsDM; }
        set
        {
            __isset.eventControlVarsDM = true;
            _eventControlVarsDM = value;
        }
    }
    public Dictionary<string, RewardSetDM> eventRewardSetDM
    {
        get { return _eventRewardSetDM; }
        set
        {
            __isset.eventRewardSetDM = true;
            _eventRewardSetDM = value;
        }
    }
    public RewardsGeneralConfigDM rewardsGeneralConfigDM
    {
        get { return _rewardsGeneralConfigDM; }
        set
        {
            __isset.rewardsGeneralConfigDM = true;
            _rewardsGeneralConfigDM = value;
        }
    }
    public Dictionary<string, AssetScreenDM> generalAssetsDM
    {
        get { return _generalAssetsDM; }
        set
        {
            __isset.generalAssetsDM = true;
            _generalAssetsDM = value;
        }
    }
    public Dictionary<string, PreBuiltEntityDM> preBuiltEntitiesDM
    {
        get { return _preBuiltEntitiesDM; }
        set
        {
            __isset.preBuiltEntitiesDM = true;
            _preBuiltEntitiesDM = value;
        }
    }
    /// <summary>
    /// This is one of the category tables read by AchievementPostProcess and TryGetAchievement.
    /// Assigning a new dictionary here does not update achievementsDM or availableAchievements
    /// until that post-process runs again.
    /// </summary>
    public Dictionary<string, PlanetaryStarsAchievementDM> planetaryStarsAchievementDM
    {
        get { return _planetaryStarsAchievementDM; }
        set
        {
            __isset.planetaryStarsAchievementDM = true;
            _planetaryStarsAchievementDM = value;
        }
    }

    public Dictionary<string, EventPointsRewardDM> eventPointsRewardDM
    {
        get { return _eventPointsRewardDM; }
        set
        {
            __isset.eventPointsRewardDM = true;
            _eventPointsRewardDM = value;
        }
    }
    public Dictionary<string, EventDayBracketRewardsDM> eventDayBracketRewardsDM
    {
        get { return _eventDayBracketRewardsDM; }
        set
        {
            __isset.eventDayBracketRewardsDM = true;
            _eventDayBracketRewardsDM = value;
        }
    }

    // How to play first time help page
    public Dictionary<string, HowToPlayFirstTimeHelpPageDM> howToPlayFirstTimeHelpPagesDM
    {
        get { return _howToPlayFirstTimeHelpPagesDM; }
        set
        {
            __isset.howToPlayFirstTimeHelpPagesDM = true;
            _howToPlayFirstTimeHelpPagesDM = value;
        }
    }
    // UI localizations for Events
    public Dictionary<string, LocalizationDM> eventUILocalizationsDM
    {
        get { return _eventUILocalizationsDM; }
        set
        {
            __isset.eventUILocalizationsDM = true;
            _eventUILocalizationsDM = value;
        }
    }
    /// <summary>
    /// Keyed by the Bracket value rather than by a string id, as is eventGroupMakingDM below.
    /// </summary>
    public Dictionary<Bracket, BracketPromotionDM> bracketPromotionsDM
    {
        get { return _bracketPromotionsDM; }
        set
        {
            __isset.bracketPromotionsDM = true;
            _bracketPromotionsDM = value;
        }
    }
    public Dictionary<Bracket, EventGroupMakingDM> eventGroupMakingDM
    {
        get { return _eventGroupMakingDM; }
        set
        {
            __isset.eventGroupMakingDM = true;
            _eventGroupMakingDM = value;
        }
    }

    // ARENA

    public Dictionary<string, ArenaDM> arenasDM
    {
        get { return _arenasDM; }
        set
        {
            __isset.arenasDM = true;
            _arenasDM = value;
        }
    }
    /// <summary>
    /// Keyed by an int rather than by a string id.
    /// </summary>
    public Dictionary<int, EliteEPMultiplierDM> eliteEPMultiplierDM
    {
        get { return _eliteEPMultiplierDM; }
        set
        {
            __isset.eliteEPMultiplierDM = true;
            _eliteEPMultiplierDM = value;
        }
    }
    /// <summary>
    /// Uses the same SWTDEventDM type as eventsDM but is a separate table with its own flag.
    /// </summary>
    public Dictionary<string, SWTDEventDM> arenaEventsDM
    {
        get { return _arenaEventsDM; }
        set
        {
            __isset.arenaEventsDM = true;
            _arenaEventsDM = value;
        }
    }
    public Dictionary<string, EventDayDM> arenaEventDaysDM
    {
        get { return _arenaEventDaysDM; }
        set
        {
            __isset.arenaEventDaysDM = true;
            _arenaEventDaysDM = value;
        }
    }
    public ArenaControlVarsDM arenaControlVarsDM
    {
        get { return _arenaControlVarsDM; }
        set
        {
            __isset.arenaControlVarsDM = true;
            _arenaControlVarsDM = value;
        }
    }
    public Dictionary<string, TowerSetupDM> towerSetupsDM
    {
        get { return _towerSetupsDM; }
        set
        {
            __isset.towerSetupsDM = true;
            _towerSetupsDM = value;
        }
    }
    public Dictionary<string, ArenaEnemyEventPointsDM> arenaEnemyEventPointsDM
    {
        get { return _arenaEnemyEventPointsDM; }
        set
        {
            __isset.arenaEnemyEventPointsDM = true;
            _arenaEnemyEventPointsDM = value;
        }
    }
    public Dictionary<string, EventPointsBoostDM> eventPointsBoostDM
    {
        get { return _eventPointsBoostDM; }
        set
        {
            __isset.eventPointsBoostDM = true;
            _eventPointsBoostDM = value;
        }
    }
    public Dictionary<string, ArenaTop100RewardDM> arenaTop100RewardsDM
    {
        get { return _arenaTop100RewardsDM; }
        set
        {
            __isset.arenaTop100RewardsDM = true;
            _arenaTop100RewardsDM = value;
        }
    }
    public Dictionary<string, ArenaWaveDM> arenaWaveConfigsDM
    {
        get { return _arenaWaveConfigsDM; }
        set
        {
            __isset.arenaWaveConfigsDM = true;
            _arenaWaveConfigsDM = value;
        }
    }
    public Dictionary<string, ArenaEnemyGroupDM> arenaEnemyGroupsDM
    {
        get { return _arenaEnemyGroupsDM; }
        set
        {
            __isset.arenaEnemyGroupsDM = true;
            _arenaEnemyGroupsDM = value;
        }
    }
    public Dictionary<string, ArenaEnemyGroupModifierDM> arenaEnemyGroupModifiersDM
    {
        get { return _arenaEnemyGroupModifiersDM; }
        set
        {
            __isset.arenaEnemyGroupModifiersDM = true;
            _arenaEnemyGroupModifiersDM = value;
        }
    }
    public Dictionary<string, ArenaEnemyFrenzyPointsDM> arenaEnemyFrenzyPointsDM
    {
        get { return _arenaEnemyFrenzyPointsDM; }
        set
        {
            __isset.arenaEnemyFrenzyPointsDM = true;
            _arenaEnemyFrenzyPointsDM = value;
        }
    }
    public Dictionary<string, ArenaPowerUpDM> arenaPowerUpsDM
    {
        get { return _arenaPowerUpsDM; }
        set
        {
            __isset.arenaPowerUpsDM = true;
            _arenaPowerUpsDM = value;
        }
    }
    public Dictionary<string, LocalizationDM> arenaLocalizationsDM
    {
        get { return _arenaLocalizationsDM; }
        set
        {
            __isset.arenaLocalizationsDM = true;
            _arenaLocalizationsDM = value;
        }
    }
    public Dictionary<string, ScenarioFeaturesConfigDM> scenarioFeaturesConfigsDM
    {
        get { return _scenarioFeaturesConfigsDM; }
        set
        {
            __isset.scenarioFeaturesConfigsDM = true;
            _scenarioFeaturesConfigsDM = value;
        }
    }
    /// <summary>
    /// Like eventSpecialWavesDM, this holds a single object rather than a dictionary.
    /// </summary>
    public ArenaEventSpecialWaveDM eventArenaSpecialWavesDM
    {
        get { return _eventArenaSpecialWavesDM; }
        set
        {
            __isset.eventArenaSpecialWavesDM = true;
            _eventArenaSpecialWavesDM = value;
        }
    }
    public Dictionary<string, AssetScreen2DM> arenaEventScreensDM
    {
        get { return _arenaEventScreensDM; }
        set
        {
            __isset.arenaEventScreensDM = true;
            _arenaEventScreensDM = value;
        }
    }
    public Dictionary<string, ArenaEntitiesMovementSpeedModDM> entitiesMovementSpeedModsDM
    {
        get { return _entitiesMovementSpeedModsDM; }
        set
        {
            __isset.entitiesMovementSpeedModsDM = true;
            _entitiesMovementSpeedModsDM = value;
        }
    }
    public Dictionary<string, RewardSetDM> arenaRewardSetDM
    {
        get { return _arenaRewardSetDM; }
        set
        {
            __isset.arenaRewardSetDM = true;
            _arenaRewardSetDM = value;
        }
    }
    public Dictionary<string, EventPointsRewardDM> arenaPointsRewardDM
    {
        get { return _arenaPointsRewardDM; }
        set
        {
            __isset.arenaPointsRewardDM = true;
            _arenaPointsRewardDM = value;
        }
    }
    public Dictionary<string, EventDayBracketRewardsDM> arenaDayBracketRewardsDM
    {
        get { return _arenaDayBracketRewardsDM; }
        set
        {
            __isset.arenaDayBracketRewardsDM = true;
            _arenaDayBracketRewardsDM = value;
        }
    }
    /// <summary>
    /// This is the last of the wrapped fields. Its flag is raised even when the assigned dictionary
    /// is empty or null.
    /// </summary>
    public Dictionary<string, RewardSetDM> arenaRouletteRewardSetsDM
    {
        get { return _arenaRouletteRewardSetsDM; }
        set
        {
            __isset.arenaRouletteRewardSetsDM = true;
            _arenaRouletteRewardSetsDM = value;
        }
    }
}
