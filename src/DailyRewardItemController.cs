/*
 * Shows one reward tier of a daily ranking bracket. It looks up the tier's reward set through the
 * event manager, fills one display slot per reward item and hides the slots it does not need. It
 * then sets the rank range label. A null tier or a missing reward set hides the whole item.
 */
using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class DailyRewardItemController : MonoBehaviour {

	public List<RewardDisplayController> items;
	public UILabel positionLabel;

	public void Configure(EventRewardSceneController.DailyTier dailyTier) {
		if (dailyTier == null || dailyTier.eventDayBracketRewardsTierDM == null) {
			this.gameObject.SetActive(false);
			return;
		}
		this.gameObject.SetActive(true);
		Configure(dailyTier.eventDayBracketRewardsTierDM);
	}

	public void Configure(EventDayBracketRewardsTierDM eventDayBracketRewardsTierDM) {
		if (eventDayBracketRewardsTierDM == null) {
			this.gameObject.SetActive(false);
			return;
		}
		// A failed lookup gives null, which hides this item and logs a warning instead of filling
		// it.
		RewardSetDM aRewardSetDM = SWTDEventManager.instance.managerController.GetRewardSet(eventDayBracketRewardsTierDM.rewardSetId);
		this.gameObject.SetActive(aRewardSetDM != null);
		if (aRewardSetDM != null) {
			for (int idx = 0; idx < items.Count; idx++) {
				RewardDisplayController rewardDisplayController = items[idx];
				// There is a fixed number of slots: slots past the set's item count are hidden,
				// and items past the slot count are not shown.
				rewardDisplayController.gameObject.SetActive(idx < aRewardSetDM.rewardItems.Length);
				if (idx < aRewardSetDM.rewardItems.Length) {
					rewardDisplayController.Configure(aRewardSetDM.rewardItems[idx]);
				}
			}
			// The label takes the top and bottom rank of the tier as its two localized parameters.
			this.positionLabel.SetLocalizationParameters(eventDayBracketRewardsTierDM.topRank, eventDayBracketRewardsTierDM.bottomRank);
		} else {
			Log.Warning("RewardSetId: {0} not found in ClientDataModel.eventRewardSetDM", eventDayBracketRewardsTierDM.rewardSetId);
		}
	}
}
