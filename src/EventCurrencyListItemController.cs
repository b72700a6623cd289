/*
 * Row for the event-currency store. Offers go through the soft-currency base row with the event
 * sale feature, while Configure(HeroDM) switches to a hero container and loads the hero's cropped
 * art. The quantity shown is the reward paid in the current event's paid currency, or 0 when no
 * event is running.
 */
using UnityEngine;

public class EventCurrencyListItemController : SoftCurrencyListItemController {

	public GameObject		shopContainer;
	public GameObject 		heroContainer;
	public PrefabProxy 		heroProxy;

	public override void Configure(StoreOfferDM _storeOffer) {
		shopContainer.SetActive(true);
		heroContainer.SetActive(false);
		saleFeature = FeatureType.EVENT_CURRENCY_SALE;
		base.Configure(_storeOffer);
	}

	public void Configure(HeroDM hero) {
		shopContainer.SetActive(false);
		heroContainer.SetActive(true);
		// Stops an earlier hero art load so that it can't finish and overwrite this row's art.
		StopAllCoroutines();

		if (hero != null) {
			StartCoroutine(heroProxy.ChangeAssetCoroutine(hero.croppedMetaGameAsset, hero.metaGameBundleId, -1, true));
		}
	}
	
	protected override int GetQuantity() {
		RewardSetDM rewardSetDM = ClientDataModel.current.storeRewardsDM.TryGetValue(storeOffer.rewardSetId);
		SWTDEventDM currentEventDM = Singleton<SWTDEventManager>.instance.currentEvent;
		if (rewardSetDM != null && rewardSetDM.rewardItems != null && currentEventDM != null) {
			foreach (RewardItem rewardItem in rewardSetDM.rewardItems) {
				if (rewardItem.rewardType == RewardType.CURRENCY && rewardItem.rewardId == currentEventDM.paid_CurrencyId) {
					return rewardItem.rewardAmount;
				}
			}
		}
		return 0;
	}

}
