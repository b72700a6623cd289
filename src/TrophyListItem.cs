/*
 * Fills one of several inspector-assigned slots with an achievement's name, medal, progress ring
 * and rewards. The public Configure checks the slot index and the private overload does the work.
 * Reward icon widgets are instantiated once per slot, tracked in prefabsInstantiated, and reused
 * on later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrophyListItem : MonoBehaviour
{
    [System.Serializable]
    public struct ItemData
    {
        public GameObject root;
        public UISprite medalSprite;
        public UISprite lockedSprite;
        public UILabel nameLabel;
        public UILabel descriptionLabel;
        public UISprite lockedIconSprite;
        public AchievementRewardController[] achievementRewardList;
        public UILabel percentageLabel;
        public GameObject circularPercentageContainer;
        public UISprite circularFilledSprite;
        public Transform[] rewardIconContainer;
    }

    public ItemData[] items;

    public RewardIconHandler rewardIconHandlerPrefab;

    List<ItemData> prefabsInstantiated = new List<ItemData>();

    public void Configure(int instanceId, AchievementDM ach, Achievement achievement)
    {
        // Indexes past the array are ignored; a negative index would throw.
        if (instanceId < items.Length)
        {
            Configure(items[instanceId], ach, achievement);
        }
    }

    void Configure(ItemData item, AchievementDM achDM, Achievement achievement)
    {
        // Used to manage reward widget pool
        for (int i = 0; i < item.achievementRewardList.Length; i++)
        {
            item.achievementRewardList[i].gameObject.SetActive(true);

            // ItemData is a struct, so Contains compares field by field; the first pass of the
            // outer loop creates widgets for every reward slot, and later passes skip because the
            // slot is then listed.
            if (!prefabsInstantiated.Contains(item))
            {
                prefabsInstantiated.Add(item);
                for (int j = 0; j < item.achievementRewardList.Length; j++)
                {
                    RewardIconHandler widget = Instantiate(rewardIconHandlerPrefab) as RewardIconHandler;
                    item.rewardIconContainer[j].gameObject.transform.MakeChild(widget.gameObject.transform);
                    item.rewardIconContainer[j].gameObject.SetLayerOnAllRecursive(gameObject.layer);
                    // The struct is a copy, but achievementRewardList is a shared array, so the
                    // assigned handler persists on the real controller.
                    item.achievementRewardList[j].rewardIconHandler = widget;
                }
            }
        }

        // Counts as completed only when progress is exactly 1.
        bool dmDoesExist = achievement != null && achievement.progress == 1;

        // The slot is hidden first and shown again only when achievement data is present.
        item.root.SetActive(false);
        if (achDM != null)
        {
            item.root.SetActive(true);
            item.nameLabel.text = achDM.name;
            item.descriptionLabel.text = achDM.description;

            item.medalSprite.gameObject.SetActive(dmDoesExist);
            item.lockedSprite.gameObject.SetActive(!dmDoesExist);

            item.medalSprite.spriteName = AchievementUtils.GetMedalSpriteName(achDM.trophyType);
            item.lockedSprite.spriteName = item.medalSprite.spriteName;
            item.lockedIconSprite.gameObject.SetActive(!dmDoesExist);

            // Configure progress related data
            var progress = achievement == null ? 0 : achievement.progress;
            item.circularFilledSprite.fillAmount = progress;
            item.circularPercentageContainer.gameObject.SetActive(progress < 1);
            // Progress is scaled to a percentage, so 0.5 is shown as 50.
            item.percentageLabel.SetLocalizationParameters(progress * 100);
            item.percentageLabel.gameObject.SetActive(progress < 1);

            for (int i = 0; i < item.achievementRewardList.Length; i++)
            {
                item.achievementRewardList[i].gameObject.SetActive(false);
            }

            // Completed achievements show no rewards, so every reward widget stays hidden.
            if (dmDoesExist)
                return;

            if (achDM.rewards == null 
                || achDM.rewards.rewardItems == null 
                || achDM.rewards.rewardItems.Length == 0)
                return;

            // Display the rewards
            for (int i = 0; i < achDM.rewards.rewardItems.Length; i++)
            {
                // Rewards beyond the number of slots are dropped; 4 rewards and 3 slots show 3.
                if (i >= item.achievementRewardList.Length)
                    break;

                item.achievementRewardList[i].gameObject.SetActive(true);

                RewardItem achievementReward = achDM.rewards.rewardItems[i];
                item.achievementRewardList[i].Configure(achievementReward.rewardType,
                                                        achievementReward.rewardId,
                                                        achievementReward.rewardAmount);
            }
        }
    }
}
