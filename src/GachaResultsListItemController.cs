/*
 * A results-list entry for a reward. Awake creates its icon once. Configure, which can be
 * repeated, either plays the entrance animation from zero scale or shows the item at full scale,
 * then restarts the icon load and sets the labels. Clicks pass the stored reward to the callback.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class GachaResultsListItemController : MonoBehaviour
{
	public RewardIconHandler rewardIconPrefab;
	public Transform rewardIconContainer;

	public UILabel rewardNameLabel;
	public UILabel rewardAmountLabel;

	System.Action<RewardItem> onClickAction;

	RewardItem reward;
	RewardIconHandler rewardIcon;

	void Awake()
	{
		rewardIcon = Instantiate(rewardIconPrefab) as RewardIconHandler;
		rewardIconContainer.MakeChild(rewardIcon.transform, gameObject.layer);
	}

	public void Configure(RewardItem _reward, bool playAnimation, System.Action<RewardItem> _onClickAction)
	{
		reward = _reward;
		onClickAction = _onClickAction;

		// Cancels an earlier icon load before the item is reconfigured.
		StopAllCoroutines();

		Animation animation = GetComponent<Animation>();
		if (playAnimation)
		{
			transform.localScale = Vector3.zero;
			animation.enabled = true;
			animation.Play();
		}
		else
		{
			animation.enabled = false;
			transform.localScale = Vector3.one;
		}

		// The animation state is already set by this point, so a null reward still shows the item,
		// with its previous labels and icon.
		if (reward == null)
		{
			Log.Error("GachaResultsListItemController.Configure null reward item");
			return;
		}

		StartCoroutine(rewardIcon.SetIcon(reward.rewardType, reward.rewardId));
		rewardNameLabel.text = reward.name;
		rewardAmountLabel.text = reward.rewardAmount.ToString();
	}

	public void OnRewardClick()
	{
		if (reward != null && onClickAction != null)
		{
			onClickAction(reward);
		}
	}
}
