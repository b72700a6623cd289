/*
 * Works out where the player can get each tracked item: every relic and every currency flagged
 * showHowToGet. Start waits for the online state, creates one empty entry per tracked id, records
 * mission reward sets and unfinished achievements once, then runs the profile-dependent pass and
 * subscribes to profile updates. That pass adds roulette chance rewards, first-clear rewards and
 * store offers. Rewards whose id is not already a key are dropped, so the key set never grows
 * after Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using BridaFen.Common.Singleton;

public class ItemLocationManager : Singleton<ItemLocationManager>
{
	/// <summary>
	/// Keyed by currency or relic id. Every write goes through itemLocations[rewardId] on an
	/// existing key, which AddRewardLocations guarantees by checking ContainsKey before calling
	/// back.
	/// </summary>
	public Dictionary<string, ItemLocation> itemLocations;
    /// <summary>
    /// Set in Awake and cleared only at the end of a full UpdateItemLocations pass, so it stays
    /// true through the whole asynchronous setup in Start.
    /// </summary>
    public bool isLoading { get; private set; }

	void Awake()
	{
        isLoading = true;
        // Created here rather than in Start so the dictionary exists before Start begins waiting
        // for the online state.
        itemLocations = new Dictionary<string, ItemLocation>();
	}

    IEnumerator Start()
    {
        // The data model and the user profile read below are only used once the online state is
        // reached; WaitForOnline polls once per frame.
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
        
        // Currencies are filtered on showHowToGet, while relics below are all tracked.
        CurrencyDM[] currencies = ClientDataModel.current.currenciesDM.Values.Where(c => c.showHowToGet).ToArray();
        foreach(CurrencyDM currency in currencies)
        {
            itemLocations[currency.id] = new ItemLocation();
        }
        
        foreach (RelicDM relic in ClientDataModel.current.relicsDM.Values)
	    {
		    itemLocations[relic.id] = new ItemLocation();
	    }
	    
	    foreach (WorldDM world in ClientDataModel.current.worldsDM.Values)
	    {
            // The tutorial world is skipped here and again in the profile pass, so its missions
            // never appear as a location.
            if (world.id == TutorialHardcodeManager.tutorialWorldId)
                continue;

            // Fixed mission rewards, tagged MISSIONREWARD, are added only here and are not added
            // again by the later passes.
            world.missions.ForEach(delegate(MissionDM mission)
            {
                MissionInfoDM missionInfo = ClientDataModel.current.missionsInfoDM.TryGetValue(mission.id);
                if (missionInfo != null)
		        {
                    foreach (MissionInfoObjectDM leaderBoardInfo in missionInfo.info)
                    {
                        RewardSetDM rewardSet = ClientDataModel.current.missionRewardSetsDM.TryGetValue(leaderBoardInfo.rewardSetId);
                        AddRewardLocations(rewardSet, delegate (string rewardId)
                        {
                            itemLocations[rewardId].AddMissionItem(mission.id, leaderBoardInfo.difficulty, ItemLocation.MissionItemPriority.MISSIONREWARD);
                        });
                    }
		        }
            });
	    }


        foreach (AchievementDM achievementDM in ClientDataModel.current.achievementsDM.Values)
        {
            // Achievements whose category is missing from achievementCategoryDM are ignored, and
            // so are ones the profile already shows at progress 1.
            if (!ClientDataModel.current.achievementCategoryDM.ContainsKey(achievementDM.category))
                continue;

            Achievement achievement = UserProfileManager.instance.userProfile.achievements.TryGetValue(achievementDM.id);
            if (achievement != null && achievement.progress == 1f)
            {
                continue;
            }

            AddRewardLocations(achievementDM.rewards, delegate(string rewardId)
            {
                itemLocations[rewardId].AddAchievementItem(achievementDM.id);
            });
        }

        
        // The first pass runs inline with firstCall true, which skips the pruning of completed
        // achievements because the loop above already filtered them. The subscription picks the
        // one-argument overload.
        UpdateItemLocations(UserProfileManager.instance.userProfile, firstCall:true);
        UserProfileManager.instance.Updated += UpdateItemLocations;
    }

    void UpdateItemLocations(UserProfile profile)
    {
        // Set before the work is queued, so readers see the loading state as soon as the update
        // arrives rather than when the queued work starts.
        isLoading = true;

        WorkQueue.Do(delegate
        {
            foreach (ItemLocation location in itemLocations.Values)
            {
                // Each entry is cleared before the pass rebuilds it, so offers or rewards that no
                // longer apply drop out.
                location.Reset();
            }

            UpdateItemLocations(profile, firstCall:false);
        });
    }

    void UpdateItemLocations(UserProfile profile, bool firstCall)
	{
		System.DateTime updateItemDebugStart = System.DateTime.Now;
		Log.Debug("ItemLocationManager: Starting UpdateItemLocations");

        foreach (WorldDM world in ClientDataModel.current.worldsDM.Values)
        {
            if (world.id == TutorialHardcodeManager.tutorialWorldId)
                continue;

            world.missions.ForEach(delegate(MissionDM mission)
            {
                MissionInfoDM missionInfo = ClientDataModel.current.missionsInfoDM.TryGetValue(mission.id);
                if (missionInfo != null)
                {
                    // Only the difficulty MissionUtils reports as highest can add a first-clear
                    // reward. For example, if it returns 3, the entries for difficulties 1 and 2
                    // add only chance rewards.
                    int highestDifficulty = MissionUtils.GetMissionHighestDifficulty(mission);

                    foreach (MissionInfoObjectDM info in missionInfo.info)
                    {
                        // Every roulette lot is scanned for each info entry. Each lot whose key
                        // matches adds its reward set with CHANCE priority for that difficulty.
                        ClientGachaLotDM[] rouletteLots = ClientDataModel.current.rouletteLotDM.Values.Where(r => r.key == info.rouletteLotKey).ToArray();
                        foreach (ClientGachaLotDM rouletteLot in rouletteLots)
                        {
                            RewardSetDM rewardSet = ClientDataModel.current.rouletteRewardSetsDM.TryGetValue(rouletteLot.rewardSetId);
                            AddRewardLocations(rewardSet, delegate(string rewardId)
                            {
                                itemLocations[rewardId].AddMissionItem(mission.id, info.difficulty, ItemLocation.MissionItemPriority.CHANCE);
                            });
                        }

                        // The first-clear reward stays listed only until that difficulty is
                        // completed; the next pass after completion leaves it out.
                        if (info.difficulty == highestDifficulty && !MissionUtils.IsMissionDifficultyCompleted(mission, info.difficulty))
                        {
                            RewardSetDM rewardSet = ClientDataModel.current.missionRewardSetsDM.TryGetValue(info.firstTimeClear_RewardSetId);
                            AddRewardLocations(rewardSet, delegate (string rewardId)
                            {
                                itemLocations[rewardId].AddMissionItem(mission.id, info.difficulty, ItemLocation.MissionItemPriority.FIRSTCLEAR);
                            });
							
                        }
                        
                    }
                        
                }
            });
        }


        // A regular offer contributes its store reward set and both gacha pools, all recorded
        // under the same offer id.
        foreach (StoreOfferDM offer in ClientDataModel.current.storeDM.Values)
        {
            if (!IsOfferAvailable(offer, profile)) continue;

            RewardSetDM storeRewardSet = ClientDataModel.current.storeRewardsDM.TryGetValue(offer.rewardSetId);
            AddRewardLocations(storeRewardSet, delegate(string rewardId)
            {
                itemLocations[rewardId].AddStoreItem(offer.id);
            });

            GachaDM gacha = ClientDataModel.current.gachaDM.TryGetValue(offer.regular_GachaId);
            if (gacha != null)
            {
                AddRewardLocations(gacha.rewards.ToArray(), delegate (string rewardId)
                {
                    itemLocations[rewardId].AddStoreItem(offer.id);
                });
            }

            gacha = ClientDataModel.current.gachaDM.TryGetValue(offer.guaranteed_GachaId);
            if (gacha != null)
            {
                AddRewardLocations(gacha.rewards.ToArray(), delegate (string rewardId)
                {
                    itemLocations[rewardId].AddStoreItem(offer.id);
                });
            }
        }

        // Daily offers are added without any availability check.
        foreach (DailyStoreOfferDM offer in ClientDataModel.current.dailyStoreDM.Values)
        {
            RewardSetDM storeRewardSet = ClientDataModel.current.storeRewardsDM.TryGetValue(offer.rewardSetId);
            AddRewardLocations(storeRewardSet, delegate(string rewardId)
            {
                itemLocations[rewardId].AddStoreItem(offer.id);
            });

            GachaDM gacha = ClientDataModel.current.gachaDM.TryGetValue(offer.regular_GachaId);
            if (gacha != null)
            {
                AddRewardLocations(gacha.rewards.ToArray(), delegate (string rewardId)
                {
                    itemLocations[rewardId].AddStoreItem(offer.id);
                });
            }

            gacha = ClientDataModel.current.gachaDM.TryGetValue(offer.guaranteed_GachaId);
            if (gacha != null)
            {
                AddRewardLocations(gacha.rewards.ToArray(), delegate (string rewardId)
                {
                    itemLocations[rewardId].AddStoreItem(offer.id);
                });
            }
        }

        // On profile updates, achievements the profile now shows at progress 1 are removed from
        // every entry.
        if (!firstCall)
        {
            foreach (ItemLocation i in itemLocations.Values)
            {
                // The ids are copied first so that removing from i.achievements does not change
                // the collection being iterated.
                List<string> keys = new List<string>(i.achievements);
                keys.ForEach(delegate (string k)
                {
                    Achievement achievement = profile.achievements.TryGetValue(k);
                    if(achievement != null && achievement.progress == 1f)
                    {
                        i.achievements.Remove(k);
                    }                    
                });
            }
        }

        System.DateTime updateItemDebugEnd = System.DateTime.Now;
		// The elapsed time uses wall-clock DateTime and is only logged.
		float updateItemDebugDiff = (float)((updateItemDebugEnd - updateItemDebugStart).TotalSeconds);
		Log.Debug("ItemLocationManager: Finished UpdateItemLocations in {0} seconds", updateItemDebugDiff.ToString("N2"));
        isLoading = false;
	}

    void AddRewardLocations(RewardSetDM rewardSet, System.Action<string> cb)
    {
        // A missing reward set, from a failed TryGetValue lookup, adds nothing.
        if (rewardSet == null) return;

        AddRewardLocations(rewardSet.rewardItems, cb);
    }

    void AddRewardLocations(RewardItem[] rewards, System.Action<string> cb)
    {
        if (rewards == null) return;

        foreach (RewardItem reward in rewards)
        {
            // Rewards for untracked ids are skipped. For example, a currency without showHowToGet
            // never gets a callback even when an offer grants it.
            if (itemLocations.ContainsKey(reward.rewardId))
            {
                cb(reward.rewardId);
            }
        }
    }

    bool IsOfferAvailable(StoreOfferDM offer, UserProfile profile)
    {
        // Only SPECIAL, HERO and ITEM offers count, and then only if the offer reports itself as
        // available. Daily offers do not go through this check.
        if(offer.offerCategory != OfferCategory.SPECIAL && offer.offerCategory != OfferCategory.HERO && offer.offerCategory != OfferCategory.ITEM)
            return false;
        return offer.IsAvailable;
    }
}
