/*
 * Passes each entry of a tier array to the matching child item by index, for either the scene's
 * DailyTier wrapper or the raw tier data.
 */
using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
public class DailyRewardSetItemController : MonoBehaviour {

	public List<DailyRewardItemController> items;

	public void Configure(EventRewardSceneController.DailyTier[] dailyTiers) {
		// The array must hold at least items.Count entries; extra entries are ignored.
		for (int idx = 0; idx < items.Count; idx++) {
			items[idx].Configure(dailyTiers[idx]);
		}
	}

	public void Configure(EventDayBracketRewardsTierDM[] eventDayBracketRewardsTierDM) {
		for (int idx = 0; idx < items.Count; idx++) {
			items[idx].Configure(eventDayBracketRewardsTierDM[idx]);
		}
	}
}
