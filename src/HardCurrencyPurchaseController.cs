/*
 * Popup that lists hard-currency packs fetched from the platform SDK once the app is online.
 * Fetched items are kept only if hardCurrencyStoreDM has their id, then sorted by that offer's
 * sortIndex and shown in a scrollable table. Tapping a pack checks the monetization flag. A
 * coroutine then runs the SDK purchase, refreshes the hard-currency balance and closes the popup.
 * isLoading blocks closing while the list or a purchase is in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HardCurrencyPurchaseController : PopupController {

	public ScrollableList 	table;
	
	protected List<Mobage.ItemData> items;

	public GameObject leftArrowSprite;
	public GameObject rightArrowSprite;

	/// <summary>
	/// Starts as true so the popup can't be closed before the first item fetch returns.
	/// </summary>
	private bool isLoading = true;

	protected override void Start() {
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, () => {
			table.camera.depth = camera.depth + 1;

			PopupManager.popupIdCounter++;
			int loadingPopUpId = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);

			Mobage.SocialService.getASCItems((Mobage.SimpleAPIStatus status, Mobage.Error error, List<Mobage.ItemData> _items) => {
				items = new List<Mobage.ItemData>();
				if (status != Mobage.SimpleAPIStatus.SimpleAPIStatusError && error == null) {
					foreach (Mobage.ItemData item in _items) {
						if (ClientDataModel.current.hardCurrencyStoreDM.ContainsKey(item.itemId)) {
							items.Add(item);
						}
					}
					items.Sort(delegate(Mobage.ItemData a, Mobage.ItemData b) {
						HardCurrencyOfferDM aHardCurrencyOfferDM = null;
						ClientDataModel.current.hardCurrencyStoreDM.TryGetValue(a.itemId, out aHardCurrencyOfferDM);
						HardCurrencyOfferDM bHardCurrencyOfferDM = null;
						ClientDataModel.current.hardCurrencyStoreDM.TryGetValue(b.itemId, out bHardCurrencyOfferDM);
						if (aHardCurrencyOfferDM == null && bHardCurrencyOfferDM == null) { return 0; }
						// After the filter above every item has an offer, so these null branches
						// only guard the lookup.
						if (aHardCurrencyOfferDM == null) { return -1; }
						if (bHardCurrencyOfferDM == null) { return 1; }				
						return aHardCurrencyOfferDM.sortIndex - bHardCurrencyOfferDM.sortIndex;
					});
					table.SetConfigureInstanceDelegate(ConfigureInstance);
					table.ReloadData(items.Count);					
					table.GotoTop();
				} else {
					// isLoading is cleared and the loading popup removed before the error popup is
					// shown, so that popup's OnLeftButton callback isn't blocked and closes this
					// popup.
					isLoading = false;
					LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);
					PopupManager.ShowPopup(PopupDataModel.NetworkErrorNonFatal(OnLeftButton));
					return;
				}
				LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);
				isLoading = false;
			});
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
		HardCurrencyListItemController controller = t.GetComponent<HardCurrencyListItemController>();
		controller.ConfigureWithAction(items[pos], OnItemTapped);
	}

	private void OnItemTapped(Mobage.ItemData itemData) {
		if (!ClientDataModel.current.generalConfigDM.enableAndroidMonetization) {
			string msgTitle = Singleton<AppLocalization>.instance.Get("MonetizationNotEnableAndroid_Title");
			string msgContent = Singleton<AppLocalization>.instance.Get("MonetizationNotEnableAndroid_Msg");
			PopupManager.ShowPopup(PopupDataModel.Ok(msgTitle, msgContent, true, SceneRegistry.PopUpScene));
		} else {
			StartCoroutine(OnItemTappedCoroutine(itemData));
		}
	}

	private IEnumerator OnItemTappedCoroutine(Mobage.ItemData itemData) {
		isLoading = true;

		int loadingPopupId = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);

		// The SDK callback only sets these flags; the loop below polls them once per frame until
		// the callback has fired.
		bool ready = false;
		Mobage.Error mobageError = null;
		// Defaults to cancel, so only an explicit success status with no error counts as a
		// purchase.
		Mobage.CancelableAPIStatus mobageStatus = Mobage.CancelableAPIStatus.CancelableAPIStatusCancel;

		Mobage.SocialService.purchaseASCItem (itemData, delegate(Mobage.CancelableAPIStatus status, Mobage.Error error) {
			mobageStatus = status;
			mobageError = error;
			ready = true;
		});

		while (!ready) {
			yield return null;
		}

		bool purchaseSuccess = (mobageError == null) && (mobageStatus == Mobage.CancelableAPIStatus.CancelableAPIStatusSuccess);

		if (purchaseSuccess) {
			// The balance refresh finishes while the loading popup is still up, before this popup
			// closes.
			yield return StartCoroutine(Singleton<IAPManager>.instance.UpdateHardCurrency());
		}

		LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
		// Cleared before OnLeftButton, which would otherwise return without closing.
		isLoading = false;
		if (purchaseSuccess) {
			Reporting.BuyCredits(itemData);
			OnLeftButton();
		}
	}

	public override void OnLeftButton() {
		// Ignores close requests during a fetch or a purchase, or while any loading popup blocks
		// input.
		if (isLoading || LoadingPopupManager.ShouldBlockInput) { return; }
		base.OnLeftButton();
	}

	private void OnDestroy() {
		PopupManager.popupIdCounter--;
	}
}
