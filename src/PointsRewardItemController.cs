/*
 * Shows one points threshold of an event. It shows the earned or the active container by comparing
 * the user's points with the threshold. It fills display slots from the event manager's reward set
 * and passes the threshold to the points label. The item hides itself when the level or its reward
 * set is missing.
 */
using BridaFen.Common.Singleton;
using System.Collections.Generic;
using UnityEngine;

public class PointsRewardItemController : MonoBehaviour
{
	public GameObject earnedContainer;
	public GameObject activeContainer;
	public List<RewardDisplayController> items;

	public UILabel pointsLabel;

	public void Configure(EvenPointsRewardLevels evenPointsRewardLevels, int userPoints)
	{
		if (evenPointsRewardLevels == null)
		{
			gameObject.SetActive(false);
			return;
		}

		bool isEarned = IsEarned(evenPointsRewardLevels, userPoints);

		earnedContainer.SetActive(isEarned);
		activeContainer.SetActive(!isEarned);

		RewardSetDM rewardSet = Singleton<SWTDEventManager>.instance.managerController.GetRewardSet(evenPointsRewardLevels.rewardSetId);


		gameObject.SetActive(rewardSet != null);

		if (rewardSet == null)
		{
			Log.Warning("RewardSetId: {0} not found in ClientDataModel.eventRewardSetDM", evenPointsRewardLevels.rewardSetId);
			return;
		}

		// Slots beyond the reward count are hidden, and rewards beyond the slot count are not
		// shown: with 4 slots and 2 rewards, slots 0 and 1 are configured and 2 and 3 hidden.
		for (int i = 0; i < items.Count; i++)
		{
			RewardDisplayController item = items[i];
			item.gameObject.SetActive(i < rewardSet.rewardItems.Length);
			if (i < rewardSet.rewardItems.Length)
			{
				item.Configure(rewardSet.rewardItems[i]);
			}
		}

		pointsLabel.SetLocalizationParameters(new object[] { evenPointsRewardLevels.points });
	}

	/// <summary>
	/// Reaching the threshold exactly counts as earned: 100 points against a threshold of 100
	/// returns true.
	/// </summary>
	private bool IsEarned(EvenPointsRewardLevels evenPointsRewardLevels, int userPoints)
	{
		if (userPoints < evenPointsRewardLevels.points)
		{
			return false;
		}

		return true;
	}

}
