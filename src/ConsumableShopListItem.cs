/*
 * Store list item for consumable offers that switches between a normal layout and an ask-friends
 * layout, and reports the amount of the offer's first consumable reward as its quantity.
 */
using UnityEngine;

public class ConsumableShopListItem : SoftCurrencyListItemController {

	public GameObject normalContainer;
	public GameObject askFriendsContainer;
	
	public override void Configure(StoreOfferDM _storeOffer) {
		normalContainer.SetActive(true);
		askFriendsContainer.SetActive(false);
		base.Configure(_storeOffer);
	}
	
	public void ConfigureAskFriends() {
		normalContainer.SetActive(false);
		askFriendsContainer.SetActive(true);
	}

	protected override void AfterInitialize() { }
 
	/// <summary>
	/// Walks the offer's reward set in order and returns the amount of the first CONSUMABLE item
	/// whose id is in the consumables table. A missing set, missing items or no match yields 0.
	/// </summary>
	protected override int GetQuantity () {
		RewardSetDM rewardSetDm = ClientDataModel.current.storeRewardsDM.TryGetValue(storeOffer.rewardSetId);
		if (rewardSetDm != null && rewardSetDm.rewardItems != null) {
			foreach (RewardItem item in rewardSetDm.rewardItems) {
				if (item.rewardType == RewardType.CONSUMABLE && ClientDataModel.current.consumablesDM.ContainsKey(item.rewardId)) {
					return item.rewardAmount;
				}
			}
		}
		
		return 0;
	}
}
