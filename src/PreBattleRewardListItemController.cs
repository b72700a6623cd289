/*
 * Fills one reward row: it owns its own icon instance, shows a roulette or first-clear tag and the
 * amount, and passes the stored reward to the click callback.
 */
using UnityEngine;
using System;

public class PreBattleRewardListItemController : MonoBehaviour
{
	public RewardIconHandler rewardIconPrefab;
	public Transform iconContainer;
	public UILabel amountLabel;
	public GameObject gacha;
	public GameObject firstClear;

	private RewardItem currentRewardItem;
	private RewardIconHandler rewardIcon;

	private Action<RewardItem> onRewardClick;

	void Awake()
	{
		// Instantiate new sprite each time to not share references to materials (causes issues with alpha)
		rewardIcon = Instantiate(rewardIconPrefab) as RewardIconHandler;

		// Parents the icon under iconContainer on the row's layer.
		this.iconContainer.MakeChild(rewardIcon.transform, gameObject.layer);
	}

	public void Configure(RewardItem reward, ForceSide side, MiniGameEndingRewardsListItemController.ListItemType itemType, Action<RewardItem> onRewardClickCb)
	{
		currentRewardItem = reward;
		onRewardClick = onRewardClickCb;

		// Rows are reused by the list, so a pending icon load for a previous reward is cancelled
		// before the new one starts.
		StopAllCoroutines();
		this.gameObject.SetForceSide(side);
		gacha.SetActive(itemType == MiniGameEndingRewardsListItemController.ListItemType.ROULETTE);
		firstClear.SetActive(itemType == MiniGameEndingRewardsListItemController.ListItemType.FIRST_CLEAR);

		// Champion rewards show no amount.
		if (reward.rewardType == RewardType.CHAMPION)
		{
			amountLabel.text = string.Empty;
		}
		else
		{
			amountLabel.text = reward.rewardAmount.ToString();
		}

		StartCoroutine( rewardIcon.SetIcon(reward.rewardType, reward.rewardId, 0) );
	}

	public void OnRewardClick()
	{
		if (onRewardClick != null)
		{
			onRewardClick(currentRewardItem);
		}
	}
}
