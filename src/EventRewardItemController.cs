/*
 * Shows one reward, or a tier promotion, inside a list item; the two modes toggle separate child
 * objects. For a reward it creates an icon under a container, starts loading the icon
 * asynchronously and sets an "X" quantity label. The name comes from the data model entry for the
 * reward's type, with a localized name for soft currency and for the event's free currency.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class EventRewardItemController : MonoBehaviour {

	public UILabel rewardItemLabel;
	public UILabel rewardQuantityLabel;
	public UILabel tierLabel;
	public GameObject rewardItemObject;
	public GameObject tierPromotionObject;

	public Transform rewardIconContainer;
	public RewardIconHandler rewardIconHandlerPrefab;

	RewardItem rewardItem;


	public void SetRewardItem(RewardItem rewardItem) {
		this.rewardItem = rewardItem;
		this.rewardItemObject.SetActive(true);
		this.tierPromotionObject.SetActive(false);
		ConfigureReward();
	}

	public void SetTierPromotion(Bracket bracket) {
		this.rewardItemObject.SetActive(false);
		this.tierPromotionObject.SetActive(true);
		this.tierLabel.SetLocalizationParameters(AppLocalization.instance.Get("Bracket_" + (int)bracket));
	}

	void ConfigureReward() {
		// Created at the container's position and then made its child, so the icon starts where
		// the container is.
		RewardIconHandler newObj = Instantiate(this.rewardIconHandlerPrefab, this.rewardIconContainer.position, Quaternion.identity) as RewardIconHandler;
		this.rewardIconContainer.MakeChild(newObj.gameObject.transform);

		// The icon loads in a coroutine on this object, so it may appear after the labels are set.
		StartCoroutine(newObj.SetIcon(rewardItem.rewardType, rewardItem.rewardId));
		var currentEvent = SWTDEventManager.instance.currentEvent;

		// An amount of 5 shows as "X5".
		rewardQuantityLabel.text = "X" + rewardItem.rewardAmount;
		var datamodel = ClientDataModel.current;
		switch (rewardItem.rewardType) {
			case RewardType.CURRENCY:
				// Soft currency is checked first, then the current event's free currency and only
				// then the currency table; with no active event the free-currency check is
				// skipped.
				if (rewardItem.rewardId == KnownCurrency.softCurrency.ToString())
					rewardItemLabel.text = AppLocalization.instance.Get("UI_Event_Roulette_RewardCurrency_SoftCurrency");
				else if (currentEvent != null && rewardItem.rewardId == currentEvent.free_CurrencyId)
					rewardItemLabel.text = AppLocalization.instance.Get("FreeTicket");
				else {
					CurrencyDM currency = null;
					if (ClientDataModel.current.currenciesDM.TryGetValue(rewardItem.rewardId, out currency)) {
						rewardItemLabel.text = currency.name;
					} else {
						Log.Error ("Currency unknown, id {0}", rewardItem.rewardId);
						rewardItemLabel.text = "Currency unknown";
					}
				}
				break;
			case RewardType.RELICS:
				RelicDM reliDM;
				if (datamodel.relicsDM.TryGetValue(rewardItem.rewardId, out reliDM)) {
					rewardItemLabel.text = string.Format(AppLocalization.instance.Get("UI_Event_Roulette_RewardRelic"), reliDM.name);
				} else {
					Log.Error("Can't get Relic rewardItem.rewardId:" + rewardItem.rewardId);
				}
				break;
			case RewardType.CHAMPION:
				ChampionDM champDM;
				if (datamodel.championsDM.TryGetValue(rewardItem.rewardId, out champDM)) {
					rewardItemLabel.text = champDM.name;
				} else {
					Log.Error("Could not find champion: {0}", rewardItem.rewardId);
				}
				break;
			// Types other than currency, relics and champions get no name and are logged as
			// errors.
			default:
				Log.Error("Reward type not found rewardItem.rewardId:" + rewardItem.rewardId);
				break;
		}
	}
}
