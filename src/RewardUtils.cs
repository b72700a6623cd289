/*
 * Builds random mission rewards and merges reward lists by id into dictionaries of summed amounts.
 * Reward sets and champions are looked up in ClientDataModel.current. GroupMissionRewards and
 * GroupRewardAmounts both pass through GroupRewards, so all of them share the same rule: equal ids
 * merge and their amounts add.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Utils methods to process mission rewards.
/// </summary>
public class RewardUtils
{
    public static RewardItem CreateRandomReward()
    {
        RewardItem rewardItem = new RewardItem();

        int rewardType = Random.Range(0, 4);
        if (rewardType == 0)
        {
            rewardItem.rewardId = KnownCurrency.asc.ToString();
            rewardItem.rewardType = RewardType.CURRENCY;
            rewardItem.rewardAmount = 10;
        }
        else if (rewardType == 1)
        {
            rewardItem.rewardId = KnownCurrency.softCurrency.ToString();
            rewardItem.rewardType = RewardType.CURRENCY;
            rewardItem.rewardAmount = 100;
        }
        else if (rewardType == 2)
        {
            // GetRandomElement picks a relic entry from relicsDM, and only its id is stored as the
            // reward id.
            rewardItem.rewardId = ClientDataModel.current.relicsDM.GetRandomElement().id;
            rewardItem.rewardType = RewardType.RELICS;
            rewardItem.rewardAmount = 1;
        }
        else if (rewardType == 3)
        {
            rewardItem.rewardId = "HL0001"; // DO NOT RANDOMIZE!
            rewardItem.rewardType = RewardType.CHAMPION;
            rewardItem.rewardAmount = 1;
        }
        else if (rewardType == 4)
        {
            rewardItem.rewardId = "PremiumGacha";
            rewardItem.rewardType = RewardType.CURRENCY;
            rewardItem.rewardAmount = 1;
        }

        return rewardItem;
    }

    /// <summary>
    /// Each entry is drawn on its own, so the same reward can appear more than once. An amount of
    /// zero or less returns an empty array.
    /// </summary>
    public static RewardItem[] CreateRandomRewards(int amount)
    {
        List<RewardItem> retVal = new List<RewardItem>();
        for(int i = 0; i < amount; i++)
        {
            retVal.Add(CreateRandomReward());
        }

        return retVal.ToArray();
    }


    /// <summary>
    /// Returns dictionary of format (reward id, rewardItem) counting the rewards in the
    /// rewardSet.
    /// Two rewards are considered equal if they have the same reward id.
    /// </summary>
    public static Dictionary<string, RewardItem> GroupMissionRewards(string rewardSetId)
    {
        // An unknown set id returns an empty dictionary rather than null, so callers can iterate
        // the result without a check.
        RewardSetDM rewardSet = ClientDataModel.current.missionRewardSetsDM.TryGetValue(rewardSetId);

        if (rewardSet != null)
        {
            return GroupRewards(rewardSet.rewardItems);
        }

        return new Dictionary<string, RewardItem>();
    }

    /// <summary>
    /// Groups rewards by id.
    /// </summary>
    public static Dictionary<string, RewardItem> GroupRewards(RewardItem[] rewardItems)
    {
        // A null array also yields an empty dictionary. Because each first occurrence is stored as
        // a new RewardItem, the later additions change only that copy and never the caller's
        // items. The first item's rewardType is the one kept. Example: ids X(3), Y(1), X(4) give X
        // = 7 and Y = 1.
        Dictionary<string, RewardItem> result = new Dictionary<string, RewardItem>();
        if (rewardItems != null)
        {
            foreach (RewardItem reward in rewardItems)
            {
                if (result.ContainsKey(reward.rewardId))
                {
                    result[reward.rewardId].rewardAmount += reward.rewardAmount;
                }
                else
                {
                    result.Add(reward.rewardId, new RewardItem()
                    {
                        rewardId = reward.rewardId,
                        rewardAmount = reward.rewardAmount,
                        rewardType = reward.rewardType
                    });
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Groups rewards and returns a dictionary (id, quantity), making champions return the Rarity.
    /// </summary>
    public static Dictionary<string, int> GroupRewardAmounts(RewardItem[] rewardItems, bool filterChampions)
    {
        Dictionary<string, RewardItem> result = GroupRewards(rewardItems);

        Dictionary<string, int> resultAmounts = new Dictionary<string, int>();
        foreach (RewardItem rewardItem in result.Values)
        {
            // When filterChampions is set, a champion entry maps to the rarity level of its
            // starting rarity, keyed by the champion's id, instead of to a count. Champions that
            // are not found in championsDM are left out of the result.
            if (filterChampions && rewardItem.rewardType == RewardType.CHAMPION)
            {
                ChampionDM championDM = ClientDataModel.current.championsDM.TryGetValue(rewardItem.rewardId);
                if (championDM != null)
                {
                    resultAmounts.Add(championDM.id, championDM.startingRarityDM.rarityLevel);
                }
            }
            else
            {
                resultAmounts.Add(rewardItem.rewardId, rewardItem.rewardAmount);
            }
        }

        return resultAmounts;
    }

    /// <summary>
    /// Sums the box amount for each rewardSetId. Example: boxes A(2), B(1), A(3) give A = 5 and B =
    /// 1. A null array gives an empty dictionary.
    /// </summary>
    public static Dictionary<string, int> GroupBoxAmounts(ClientGachaBoxDM[] boxDM)
    {
        Dictionary<string, int> result = new Dictionary<string, int>();
        if(boxDM != null)
        {
            foreach (ClientGachaBoxDM box in boxDM)
            {
                if(!result.ContainsKey(box.rewardSetId))
                    result.Add(box.rewardSetId, 0);
                   
                result[box.rewardSetId] += box.amount;
            }
            
        }
        return result;
    }
}
