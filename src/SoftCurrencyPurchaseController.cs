/*
 * Popup that lists soft-currency offers once the app is online. Start drops offers whose per-user
 * limit is used up, sorts the rest by sortIndex and loads them into a scrollable table, and each
 * row's tap hands its offer to the IAP manager. A successful purchase is reported and closes the
 * popup; an error leaves it open.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoftCurrencyPurchaseController : PopupController {

	public ScrollableList 	table;
	
	protected List<StoreOfferDM> offersDM;

	public GameObject leftArrowSprite;
	public GameObject rightArrowSprite;

	protected override void Start() {
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, () => {
			// Raising the list camera's depth draws the table above the popup's camera.
			table.camera.depth = camera.depth + 1;

			// Paired with the decrement in OnDestroy.
			PopupManager.popupIdCounter++;

			offersDM = new List<StoreOfferDM>(ClientDataModel.current.softCurrencyStoreDM.Values);
			offersDM.RemoveAll(item => item.limitPerUser > 0 && !Singleton<UserProfileManager>.instance.userProfile.HasPurchasesLeft(item));
			offersDM.Sort(delegate(StoreOfferDM a, StoreOfferDM b) {		
				return a.sortIndex - b.sortIndex;
			});
			table.SetConfigureInstanceDelegate(ConfigureInstance);
			table.ReloadData(offersDM.Count);			
			table.GotoTop();
		});
	}

	protected override void Update() {
		base.Update();
		// Each arrow shows only while the list can still scroll toward that side.
		if (table != null) {
			leftArrowSprite.SetActive(!table.IsOnBeginningPosition());
			rightArrowSprite.SetActive(!table.IsOnEndPosition());
		} else {
			leftArrowSprite.SetActive(false);
			rightArrowSprite.SetActive(false);
		}
	}

	private void ConfigureInstance(Transform t, int pos) {
		SoftCurrencyListItemController controller = t.GetComponent<SoftCurrencyListItemController>();
		controller.Configure(offersDM[pos]);
		controller.onClick = OnItemTapped;
	}

	private void OnItemTapped(StoreOfferDM offerDM, bool sale) {
		Singleton<IAPManager>.instance.PurchaseItem(offerDM, sale, delegate(IAPManager.Result result) {
			if (result == IAPManager.Result.Error) { return; }
			Reporting.BuyItem(offerDM, ReportingUtils.BuyItemType.SOFT_CURRENCY);
			OnLeftButton();
        });
    }

	private void OnDestroy() {
		PopupManager.popupIdCounter--;
	}
}
