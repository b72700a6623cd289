/*
 * Popup that lists event-currency offers once the app is online. Start decides whether a hero
 * promotion row is shown, filters and sorts the store offers, and loads them into a scrollable
 * table, where ConfigureInstance maps each row to the hero or to an offer. Tapping an offer checks
 * event eligibility before buying through the IAP manager, and tapping the hero row opens the
 * promotion scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventCurrencyPurchaseController : PopupController {

	public ScrollableList 	table;
	
	protected List<StoreOfferDM> offersDM;

	public GameObject leftArrowSprite;
	public GameObject rightArrowSprite;

	private bool showHeroOffer;
	private string eventHeroId;

	protected override void Start() {
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, () => {
			table.camera.depth = camera.depth + 1;

			PopupManager.popupIdCounter++;

			EventControlVarsDM varsDM = ClientDataModel.current.eventControlVarsDM;
			eventHeroId = varsDM.heroOffer;

			// The hero row appears only when the hero id is non-empty and the server time is still
			// before heroOfferEndTs.
			showHeroOffer = !string.IsNullOrEmpty(eventHeroId) && TimeUtility.ServerTs < varsDM.heroOfferEndTs;

			offersDM = new List<StoreOfferDM>(ClientDataModel.current.eventCurrencyStoreDM.Values);
			// Same per-user limit filter and ascending sortIndex order as the other store popups.
			offersDM.RemoveAll(item => item.limitPerUser > 0 && !Singleton<UserProfileManager>.instance.userProfile.HasPurchasesLeft(item));
			offersDM.Sort(delegate(StoreOfferDM a, StoreOfferDM b) {		
				return a.sortIndex - b.sortIndex;
			});

			int rowCount = offersDM.Count;

			if (showHeroOffer) {
				rowCount++;
			}

			table.SetConfigureInstanceDelegate(ConfigureInstance);
			table.ReloadData(rowCount);
			
			table.GotoTop();
		});
	}

	protected override void Update() {
		base.Update();
		if (table != null) {
			leftArrowSprite.SetActive(!table.IsOnBeginningPosition());
			rightArrowSprite.SetActive(!table.IsOnEndPosition());
		} else {
			leftArrowSprite.SetActive(false);
			rightArrowSprite.SetActive(false);
		}
	}
	
	private void ConfigureInstance(Transform t, int pos) {
		EventCurrencyListItemController controller = t.GetComponent<EventCurrencyListItemController>();

		// With the hero row present, row 0 is the hero and row n shows offersDM[n-1]; without it,
		// rows map straight onto offersDM.
		if (!showHeroOffer) {
			controller.Configure(offersDM[pos]);
			controller.onClick = OnItemTapped;
		} else if (pos == 0) {
			HeroDM hero = ClientDataModel.current.heroesDM.TryGetValue(eventHeroId);
			controller.Configure(hero);
			controller.onClick = GoToGacha;
		} else {
			controller.Configure(offersDM[pos-1]);
			controller.onClick = OnItemTapped;
		}
	}
	
	private void OnItemTapped(StoreOfferDM offerDM, bool sale) {
		if (!Singleton<UserProfileManager>.instance.userProfile.CanParticipateInEvent()) {
			PopupManager.ShowPopup(PopupDataModel.CantParticipateEvent());
			return;
		}

		// Only a result other than an error reports the purchase and closes the popup.
		Singleton<IAPManager>.instance.PurchaseItem(offerDM, sale, delegate(IAPManager.Result result) {
			if (result == IAPManager.Result.Error) { return; }
			Reporting.BuyItem(offerDM, ReportingUtils.BuyItemType.TICKETS);
			OnLeftButton();
		});
	}

	private void GoToGacha(StoreOfferDM offerDM, bool sale) {
		// The offer and sale arguments are ignored; they exist only to match the row's onClick
		// signature.
		SceneTransitionManager.PushToScene(SceneRegistry.EventChampionPromotion);
		OnLeftButton();
	}

	private void OnDestroy() {
		PopupManager.popupIdCounter--;
	}
}
