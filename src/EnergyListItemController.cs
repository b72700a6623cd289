/*
 * Row for the energy store list that shows either a purchasable energy offer, through the
 * soft-currency base row, or a row for asking friends once ConfigureAskFriends is called.
 */
using UnityEngine;

public class EnergyListItemController : SoftCurrencyListItemController {

	public GameObject normalContainer;
	public GameObject askFriendsContainer;

	public override void Configure(StoreOfferDM _storeOffer) {
		normalContainer.SetActive(true);
		askFriendsContainer.SetActive(false);
		saleFeature = FeatureType.ENERGY_SALE;
		base.Configure(_storeOffer);
	}

	public void ConfigureAskFriends() {
		normalContainer.SetActive(false);
		askFriendsContainer.SetActive(true);
	}

	protected override int GetQuantity() {
		RewardSetDM rewardSetDM = ClientDataModel.current.storeRewardsDM.TryGetValue(storeOffer.rewardSetId);
		if (rewardSetDM != null && rewardSetDM.rewardItems != null) {
			foreach (RewardItem rewardItem in rewardSetDM.rewardItems) {
				// Only the first energy currency reward counts. A missing reward set, or one with
				// no energy reward, gives 0, and the base row then hides its quantity label.
				if (rewardItem.rewardType == RewardType.CURRENCY && rewardItem.rewardId == KnownCurrency.playingEnergy.ToString()) {
					return rewardItem.rewardAmount;
				}
			}
		}
		return 0;
	}

}
