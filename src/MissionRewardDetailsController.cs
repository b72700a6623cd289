/*
 * Fills a reward detail panel with an item's name, description, amount and icon. The icon handler
 * is instantiated once under iconParent and reused by later calls. Each Configure stops the
 * previous icon load before starting a new one.
 */
using UnityEngine;

public class MissionRewardDetailsController : MonoBehaviour
{
	public AnimatedSlideWithOffset modal;

	public UILabel title;
	public UILabel descriptionLabel;
	public UILabel amountLabel;

	public RewardIconHandler rewardIconPrefab;
	public Transform iconParent;

	RewardIconHandler iconHandlerInstance;
	
	public void Configure(RewardItem item)
	{
		StopAllCoroutines();

		title.text = item.name;
		descriptionLabel.text = item.description;
		amountLabel.text = item.rewardAmount.ToString();

		if (iconHandlerInstance == null)
		{
			// Created on first use only, so repeated Configure calls don't stack icons.
			iconHandlerInstance = Instantiate(rewardIconPrefab) as RewardIconHandler;
			iconParent.MakeChild(iconHandlerInstance.transform, iconParent.gameObject.layer);
		}

        StartCoroutine (iconHandlerInstance.SetIcon(item.rewardType, item.rewardId));
	}
}
