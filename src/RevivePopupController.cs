/*
 * Offers a paid revive. Once online, Initialize reads the revive price and currency, compares the
 * price with the player's balance, and starts a countdown whose expiry triggers the left action.
 * The right button goes through the base handler when the player can afford it. For a shortfall in
 * a store-backed currency, it replaces this popup with a not-enough-currency notice that leads to
 * a purchase popup for the missing amount.
 */
using UnityEngine;

public class RevivePopupController : PopupController {

	public CurrencyProxy[] currencyProxies;
	public TimerController timer;

	Model popupModel;
	int currencyDiff;
	OfferCategory storeCategory;

	protected override void  Start ()
	{
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

		if (model == null && Application.isEditor) {
			// In the editor with no model, this also brings the game online so the popup can be
			// opened on its own.
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
	}

	void Initialize() {

		popupModel = model as Model;

		if (popupModel == null) {
			popupModel = new Model();
			popupModel.reviveDM = ClientDataModel.current.missionRevivesDM[1];
		}

		string currencyId = popupModel.reviveDM.currencyId;

		foreach(CurrencyProxy cp in currencyProxies) {
			StartCoroutine(cp.ChangeAssetCoroutine(currencyId));
		}

		UIButton btn = rightButton.GetComponent<UIButton>();

		int currentCurrency = UserProfileManager.instance.userProfile.currencies.TryGetValue(currencyId);

		// A positive value is a shortfall: a price of 50 with 30 held gives 20.
		currencyDiff = popupModel.reviveDM.price - currentCurrency;

		storeCategory = CurrencyPurchasePopupController.CurrencyToCategory(currencyId);

		if(btn != null) {
			// The SPECIAL category has no store, so the button is disabled only when that currency
			// is short.
			btn.isEnabled = storeCategory != OfferCategory.SPECIAL || currencyDiff <= 0;
		}

		message.text = currentCurrency.ToString();
		rightLabel.SetLocalizationParameters(popupModel.reviveDM.price);

		timer.SetEndTime(TimeUtility.ServerTs + 1000 * popupModel.reviveDM.countdownTime);
		timer.onReachedZero += OnLeftButton;
	}

	void OnDestroy() {
		timer.onReachedZero -= OnLeftButton;
	}

	public override void OnRightButton ()
	{
		// Unsubscribes first so the countdown cannot fire the left action after the player has
		// chosen.
		timer.onReachedZero -= OnLeftButton;

		if (currencyDiff > 0) {
			
			if(storeCategory == OfferCategory.SPECIAL) {
				
				Log.Error("No store defined for currencyId {0}", popupModel.reviveDM.currencyId);
				
				OnLeftButton();
				
				return;
			}
			
			var popup = PopupDataModel.CurrencyPurchasePopup(storeCategory, currencyDiff, popupModel.rightAction, popupModel.leftAction);
			
			var notEnoughCurrencyPopup = PopupDataModel.Ok(AppLocalization.instance.Get("Popup_NotEnoughGenericCurrency_title"),
			                                               AppLocalization.instance.Get("Popup_NotEnoughGenericCurrency_message"),
			                                               () => {PopupManager.ShowPopup(popup);},
			                                               SceneRegistry.GenericPopUpScene);

			OnDismissButton();

			PopupManager.ShowPopup(notEnoughCurrencyPopup);
		} else {
			base.OnRightButton ();
		}
	}

	public class Model : PopupDataModel {
		public MissionReviveDM reviveDM;
	}
}
