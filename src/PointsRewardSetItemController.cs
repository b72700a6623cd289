/*
 * Configures each threshold item with the level at the same index, so the levels array needs at
 * least as many entries as there are items.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointsRewardSetItemController : MonoBehaviour
{
	public List<PointsRewardItemController> items;

	public void Configure(EvenPointsRewardLevels[] evenPointsRewardLevels,int userPoints)
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].Configure(evenPointsRewardLevels[i],userPoints);
		}
	}
}
