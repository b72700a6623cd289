/*
 * Shows one reward: the amount as text and, when a handler is set, an icon loaded by its SetIcon
 * coroutine run on this component.
 */
using UnityEngine;

public class AchievementRewardController : MonoBehaviour
{
    public UILabel amountLabel;
    public RewardIconHandler rewardIconHandler;

    public void Configure(RewardType rewardType, string rewardId, int amount)
    {
        amountLabel.text = amount.ToString();

        if (rewardIconHandler != null)
        {
            StartCoroutine(rewardIconHandler.SetIcon(rewardType, rewardId, 0));
        }
    }
}
