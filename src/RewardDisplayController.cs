/*
 * A reward slot that keeps its reward item after configuring the base display, and on click opens
 * the event reward popup for that item.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class RewardDisplayController : AchievementRewardController
{
	private RewardItem rewardItem;

	public void Configure(RewardItem _rewardItem)
	{
		rewardItem = _rewardItem;
		Configure(rewardItem.rewardType, rewardItem.rewardId, rewardItem.rewardAmount);
	}

	public void OnButtonClick()
	{
		EventRewardPopupController.Model model = new EventRewardPopupController.Model();;
		{
			model.rewardItem = rewardItem;
			model.scene = SceneRegistry.EventRewardPopupScene;
		}
		PopupManager.ShowPopup(model);
	}
}
