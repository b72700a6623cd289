/*
 * Routes store purchases by offer type: store offers paid in a chosen currency go to the session
 * server's buy call, daily offers go to its daily-offer call, and hard-currency offers go through
 * the LCD bank item purchase. Each path runs as a coroutine that waits on a callback flag, keeps
 * any server payload in currentResponse, reports the purchase, and ends by handing a Result to the
 * caller's callback. Null or expired offers, the relic limit, and the chosen currency alternative
 * are checked before any request. When the player cannot pay, the matching not-enough-currency
 * popup is shown, and most of these lead on to a purchase popup for that currency.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

// In-App Purchase manager for LCD and BridaFen store
public class IAPManager : Singleton<IAPManager> {
	/// <summary>
	/// Payload of the latest server buy call. It is cleared at the start of each PurchaseItem, set
	/// by the buy callbacks, then passed to Reporting; hard-currency purchases never set it.
	/// </summary>
	public BankBuyOfferResponseObject currentResponse;

	#region Public Methods
	/// <summary>
	/// Outcome passed to the PurchaseItem callback; RelicLimit and TimeExpired let callers tell
	/// those rejections apart from a general Error.
	/// </summary>
	public enum Result
	{
		Success,
		Error,
		RelicLimit,
		TimeExpired
	}

	// PurchaseItem
	public void PurchaseItem(BaseOfferDM offer, string currencyId, Action<Result> cb)
	{
		// Cleared first so the payload of an earlier purchase does not linger into this one.
		currentResponse = null;
		if (offer == null) {
			Log.Warning("Offer is null!!!");
			cb(Result.Error);
			return;
		}
		
		// Expired offers are rejected before any coroutine starts, so no request is sent.
		if (offer.hasExpired) {
			cb(Result.TimeExpired);
			return;
		}
		
		// Type tests pick one of three PurchaseItemCoroutine overloads, and the callback then runs
		// from that coroutine, possibly frames later. Any other BaseOfferDM subclass is answered
		// with Error at once.
		if (offer is StoreOfferDM) {
			StartCoroutine(PurchaseItemCoroutine(offer as StoreOfferDM, currencyId, cb));
		} else if (offer is DailyStoreOfferDM)  {
			StartCoroutine(PurchaseItemCoroutine(offer as DailyStoreOfferDM, cb));
		} else if (offer is HardCurrencyOfferDM) {
			StartCoroutine(PurchaseItemCoroutine(offer as HardCurrencyOfferDM, cb));
		} else  {
			Log.Error("Undefined offer type for offer id: {0}", offer.baseId);
			cb(Result.Error);
        }
	}

	// Check wether a reward set exceeds the users relics limit
	private bool ExceedsRelicLimit(string rewardSetId) {
		// A reward set that cannot be found counts as not exceeding the limit.
		RewardSetDM rewards = ClientDataModel.current.storeRewardsDM.TryGetValue(rewardSetId);
		if (rewards == null) {
			return false;
		}

		// Calculate current relics and relics after rewards granted
		int relicCount = UserProfileManager.instance.userProfile.relics.Count;
		// Only RELICS items add to the count. Example: 48 owned relics plus two RELICS items of 1
		// each give 50; with maxRelicsAmount 50 that passes, while 51 would fail, since the check
		// is strictly greater.
		foreach (RewardItem reward in rewards.rewardItems) {
			if (reward.rewardType == RewardType.RELICS) {
				relicCount += reward.rewardAmount;
			}
		}

		// Check whether total exceeds limit
		return relicCount > ClientDataModel.current.generalConfigDM.maxRelicsAmount;
	}

	

	// Update hard currency aniually (LCD)
	public IEnumerator UpdateHardCurrency(int deltaAmount)
	{
		Log.Info("IAPManager.UpdateHardCurrency: {0} + ", UserProfileManager.instance.userProfile.hardCurrentyAmount);
		// A nonzero delta is applied locally and the coroutine ends at once; only a zero delta
		// asks the LCD wallet for its balance. Example: 120 with delta -30 gives 90 without a
		// request.
		if (deltaAmount != 0) {
			UserProfileManager.instance.userProfile.hardCurrentyAmount += deltaAmount;
			Log.Info("IAPManager.UpdateHardCurrency: {0} - ", UserProfileManager.instance.userProfile.hardCurrentyAmount);
			yield break;
		}
		
		// Set by the wallet callback on both success and error, so the loop below always ends; on
		// error the local amount is kept.
		bool ready = false;
		LCD.Bank.Wallet.GetCurrentBalance((LCD.Bank.Wallet wallet, LCD.LCDError error) => {
			if (error == null) {
				Log.Info("IAPManager.LCD.UpdateHardCurrency: {0}", wallet.balance.ToString());
				UserProfileManager.instance.userProfile.hardCurrentyAmount = wallet.balance;
			} else {
				Log.Error("IAPManager.LCD.UpdateHardCurrency error on updating. Error type: {0}. Msg: {1}. Code: {2}", error.errorType, error.errorMessage, error.errorCode);
			}
			
			ready = true;
		} );
		
		while (!ready) {
			yield return null;
		}
		
		Log.Info("IAPManager.UpdateHardCurrency: {0} - ", UserProfileManager.instance.userProfile.hardCurrentyAmount);
	}
	#endregion

	#region Popups
	public void ShowNotEnoughSoftCurrency() {
		// Pressing Ok opens the soft-currency purchase popup; the dismiss button added below lets
		// the player close the popup without opening it.
		Action notEnoughSoftCurrencyPopup = () =>
		{
			PopupManager.ShowPopup(PopupDataModel.CurrencyPurchasePopup(OfferCategory.SOFT_CURRENCY, 0, null, null));
		};
		PopupDataModel popup = PopupDataModel.Ok(AppLocalization.instance.Get("Popup_NotEnoughSoftCurrency_title"), AppLocalization.instance.Get("Popup_NotEnoughSoftCurrency_message"), notEnoughSoftCurrencyPopup, SceneRegistry.GenericPopUpScene);
		popup.addDismissButton = true;
		PopupManager.ShowPopup(popup);
	}

	/// <summary>
	/// Cases are checked in order: soft currency, the asc currency, playing energy, then the
	/// current event's free or paid currency; anything else gets the generic popup, which has no
	/// follow-up action.
	/// </summary>
	public void ShowNotEnoughCurrency(string currencyId) {
		// Show popup regarding KnownCurrency purchase popup if the currency is softCurrency or ascensionPiece (hard currency). Show Generic popup otherwise
		// Playing Energy case
		if (currencyId == KnownCurrency.softCurrency.ToString()) {
			ShowNotEnoughSoftCurrency();
		} else if (currencyId == KnownCurrency.asc.ToString()) {
			ShowNotEnoughtHardCurrency();
		} else if (currencyId == KnownCurrency.playingEnergy.ToString()) {
			ShowNotEnoughtEnergyPopup();
		} else {
			// Check for event currencies
			var evtg = SWTDEventManager.instance.currentEvent;
			// Event currencies are recognized only while an event is current; with no event, they
			// fall through to the generic popup.
			if (evtg != null && (currencyId == evtg.free_CurrencyId || currencyId == evtg.paid_CurrencyId)) {
				ShowNotEnoughtEventCurrency();
			} else {
				// General case
				PopupDataModel popup = PopupDataModel.Ok(AppLocalization.instance.Get("Popup_NotEnoughGenericCurrency_title"), AppLocalization.instance.Get("Popup_NotEnoughGenericCurrency_message"), SceneRegistry.GenericPopUpScene);
				popup.addDismissButton = true;
				PopupManager.ShowPopup(popup);
			}
		}
	}

	public void ShowNotEnoughtHardCurrency() {
		Action notEnoughHardCurrencyPopup = () =>
		{
			PopupManager.ShowPopup(PopupDataModel.CurrencyPurchasePopup(OfferCategory.HARD_CURRENCY, 0, null, null));
		};
		// The localized hard-currency name fills the format placeholders in both the title and the
		// message.
		PopupDataModel popup = PopupDataModel.Ok(string.Format(AppLocalization.instance.Get("Popup_NotEnoughHardCurrency_title"), AppLocalization.instance.localizedHardCurrency), 
		                                         string.Format(AppLocalization.instance.Get("Popup_NotEnoughHardCurrency_message"), AppLocalization.instance.localizedHardCurrency), notEnoughHardCurrencyPopup, SceneRegistry.GenericPopUpScene);
		popup.addDismissButton = true;
		PopupManager.ShowPopup(popup);
	}
	
	public void ShowNotEnoughtEnergyPopup() {
		Action notEnoughHardCurrencyPopup = () =>
		{
			PopupManager.ShowPopup(PopupDataModel.CurrencyPurchasePopup(OfferCategory.ENERGY, 0, null, null));
		};
		// Also formats with the hard-currency name; Ok opens the energy purchase popup.
		PopupDataModel popup = PopupDataModel.Ok(string.Format(AppLocalization.instance.Get("Popup_NotEnoughEnergy_title"), AppLocalization.instance.localizedHardCurrency), 
		                                         string.Format(AppLocalization.instance.Get("Popup_NotEnoughEnergy_message"), AppLocalization.instance.localizedHardCurrency), notEnoughHardCurrencyPopup, SceneRegistry.GenericPopUpScene);
		popup.addDismissButton = true;
		PopupManager.ShowPopup(popup);
	}

	public void ShowNotEnoughtEventCurrency() {
		// An empty action, so Ok only closes the popup and no purchase popup follows for event
		// currencies.
		Action doNothing = () =>
		{

		};
		PopupDataModel popup = PopupDataModel.Ok(AppLocalization.instance.Get("Popup_NotEnoughEventCurrency_title"), AppLocalization.instance.Get("Popup_NotEnoughEventCurrency_message"), doNothing, SceneRegistry.GenericPopUpScene);
		popup.addDismissButton = true;
		PopupManager.ShowPopup(popup);
	}

	#endregion
	
	#region IAP Coroutines
	
	private IEnumerator PurchaseItemCoroutine(StoreOfferDM offerDM, string currencyId, Action<Result> cb) {

        // Checks run in order: relic limit, any currency alternatives at all, a currency id given,
        // a matching alternative, and enough funds. Each failure calls back once with RelicLimit
        // or Error and ends the coroutine.
        if (ExceedsRelicLimit(offerDM.rewardSetId)) {
			cb(Result.RelicLimit);
			yield break;
		}

		if (offerDM.currencyAlternatives.Length == 0) {
			Log.Error("Undefined alternative currencies for offer id: {0}", offerDM.id);
			cb(Result.Error);
			yield break;
		}
		
		// A null or empty id shows a not-enough-currency popup before Error is returned.
		if (string.IsNullOrEmpty(currencyId))
		{
			ShowNotEnoughCurrency(currencyId);
			cb(Result.Error);
			yield break;
		} 
		
		
		CurrencyAlternativeDM currencyAlt = null;
		// The first alternative whose currencyId equals the chosen id wins; later duplicates are
		// ignored.
		foreach (CurrencyAlternativeDM alt in offerDM.currencyAlternatives) {
			if (alt.currencyId == currencyId) {
				currencyAlt = alt; 
				break;
			}
		}
		
		// Verificar que la alternativa exista
		if (currencyAlt == null) {
			Log.Error("Undefined currency alternative {0} for offer id {1}", currencyId, offerDM.id);
			cb(Result.Error);
			yield break;
		}
		
		// Verificar que tenemos credito
		if (!currencyAlt.IsAvailable(offerDM.saleCurrencyId == currencyId)) {
			ShowNotEnoughCurrency(currencyId);
			cb(Result.Error);
			yield break;
		}
		
		// The flag tells the alternative whether the chosen currency is the offer's sale currency;
		// it is used both for the availability check above and for the amount charged.
		int amount = currencyAlt.GetCurrentAmount(offerDM.saleCurrencyId == currencyId);
		// Comprar
		if (currencyId == KnownCurrency.asc.ToString())
		{
			// Paying with asc goes through PurchaseWithAsc, which also logs the spend and lowers
			// the local hard-currency amount by the price; other currencies only send the buy
			// request.
			yield return StartCoroutine(PurchaseWithAsc(offerDM.id, amount));
		}else{
			yield return StartCoroutine(PurchaseWithCurrency(offerDM.id, currencyId));
		}

		// Runs after the buy coroutine has finished, so currentResponse holds its payload; Success
		// is returned without inspecting that payload.
		Reporting.BuyOffer(offerDM, currencyId, amount, currentResponse);
		cb(Result.Success);
	}

	private IEnumerator PurchaseItemCoroutine(DailyStoreOfferDM offerDM, Action<Result> cb)
	{
        if (ExceedsRelicLimit(offerDM.rewardSetId)) {
			cb(Result.RelicLimit);
			yield break;
		}

		bool ready = false;
		// Waits on the daily-offer callback with the same flag pattern; the relic check is the
		// only check made before a daily-offer request.
		SessionManager.instance.BuyDailyOffer(offerDM.id, (resp) => {
			currentResponse = resp.payload;
			ready = true;
		});
		
		while (!ready)
		{
			yield return null;
		}
		
		Reporting.BuyOffer(offerDM, currentResponse);
		cb(Result.Success);
	}
	
	private IEnumerator PurchaseItemCoroutine(HardCurrencyOfferDM offerDM, Action<Result> cb)
	{
		if (offerDM.itemData == null) {
			Log.Error("Undefined LCD item for offer id: {0}", offerDM.id);
			cb(Result.Error);
			yield break;
		}
		
		// A small loading popup covers the store flow and is cleared first thing in the purchase
		// callback, on both success and error.
		int loadingPopupId = LoadingPopupManager.ShowLoadingPopup(0, LoadingParams.Small);
		
		bool ready = false;
		bool userCancel = false;
		offerDM.itemData.Purchase(((LCD.Bank.Wallet wallet, LCD.LCDError lcdError) => 
		{
			LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
			// On success, the wallet balance returned by LCD replaces the profile amount rather
			// than being added to it.
			if (lcdError == null) {
				Log.Info("IAPManager.PurchaseItemCoroutine: wallet.balance {0}", wallet.balance.ToString());
				UserProfileManager.instance.userProfile.hardCurrentyAmount = wallet.balance;
				Reporting.BuyCredits(offerDM.itemData);
			} else if (lcdError.errorType == LCD.LCDError.ErrorType.USER) {
				userCancel = true;
			} else {
				userCancel = true;
				Log.Error("Error on the purchase. Error type: {0}. Log: {1}", lcdError.errorType, lcdError.errorMessage);
			}
			
			ready = true;
		}));
		
		while (!ready) {
			// Yielding 0 waits one frame, as yielding null does.
			yield return 0;
		}
		
		if (userCancel) {
			cb(Result.Error);
		} else {
			cb(Result.Success);
		}
	}

	// Request purchase
	private IEnumerator PurchaseWithAsc(string offerId, int amount)
	{
		Log.Info("IAPManager.PurchaseWithAsc: offerId: {0}, amount: {1}, gems before {2}", offerId, amount, UserProfileManager.instance.userProfile.hardCurrentyAmount);
		bool ready = false;
		
		// The asc id is sent as the currency; the amount is used only for the spend event and the
		// local balance update.
		SessionManager.instance.BuyOffer(offerId, KnownCurrency.asc.ToString(), (resp) => {
			currentResponse = resp.payload;
			ready = true;
		});
		
		while (!ready)
		{
			yield return null;
		}

		// spentGems - fires an event when the users spends gems
		FB.AppEvents.LogEvent("spentGems", (float)amount, new Dictionary<string, object> {{"fb_content_type","Gems"}});

		// Passes -amount so UpdateHardCurrency takes its local branch: 200 gems and a price of 50
		// leave 150 without a wallet request. A price of 0 would fetch the balance from the LCD
		// wallet instead.
		yield return StartCoroutine(UpdateHardCurrency(-amount));
		Log.Info("IAPManager.PurchaseWithAsc: gems after {0}", UserProfileManager.instance.userProfile.hardCurrentyAmount);
	}

	// Request purchase
	private IEnumerator PurchaseWithCurrency(string offerId, string currencyId)
	{
		// Uses the same wait pattern as PurchaseWithAsc, but no local balance is changed here.
		bool ready = false;
		
		SessionManager.instance.BuyOffer(offerId, currencyId, (resp) => {
			currentResponse = resp.payload;
			ready = true;
		});
		
		while (!ready)
		{
			yield return null;
		}
		
	}

	
	#endregion
}
