/*
 * Keeps a label in step with the user's hard currency. It waits until online, shows the current
 * amount, and subscribes to changes, unsubscribing in OnDestroy. Later changes animate the label
 * and fire a buy or spend animator trigger. When the sale feature is on, it also loads a sale
 * asset into the proxy.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

using HOTween = Holoville.HOTween.HOTween;
using Tweener = Holoville.HOTween.Tweener;

public class HardCurrencyAmountController : MonoBehaviour {

	/*=====================================*\ 
		PROTECTED / PRIVATE APIs
	\*=====================================*/
	const string saleAssetId = "hardCurrencySaleAsset";

	/// <summary>
	/// -1 marks that no amount has been shown yet, so the first update sets the label without
	/// animation or trigger.
	/// </summary>
	int cachedAmount;

	//======================================//

	/*=====================================*\ 
		PUBLIC APIs
	\*=====================================*/

	public UILabel hardCurrencyLabel;

	public float labelChangeTime = 1f;

	public PrefabProxy saleProxy;

	public Animator animator;

	public string buyAnimationTrigger;
	public string spendAnimationTrigger;

	//======================================//

	IEnumerator Start() {
		// Waits for the online state before touching the user profile.
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		cachedAmount = -1;
		UpddateAmount(UserProfileManager.instance.userProfile.hardCurrentyAmount);
		UserProfileManager.instance.userProfile.onHardCurrencyChanged += UpddateAmount;
		if (ClientDataModel.current.IsFeatureEnabled(FeatureType.HARD_CURRENCY_SALE) && saleProxy != null) {
			var asset = ClientDataModel.current.generalAssetsDM.TryGetValue(saleAssetId);
			if (asset == null) {
				Log.Warning("HardCurrencyAmountController: Couldn't find sale asset!!!!!");
			} else {
				StartCoroutine(saleProxy.ChangeAssetCoroutine(asset.assetName, asset.bundleId, -1, true));
			}
		}
	}

	/// <summary>
	/// Example: cached 50, new 80 animates 50→80 and fires the buy trigger; new 30 fires spend.
	/// Negative new amounts are clamped to 0 before both.
	/// </summary>
	void UpddateAmount(int hardCurrency) {
		if (cachedAmount < 0) {
			hardCurrencyLabel.SetLocalizationParameters(hardCurrency);
		} else if(cachedAmount != hardCurrency) {
			var old = cachedAmount;
			hardCurrency = Mathf.Max(0, hardCurrency);
			UIAnimationsService.instance.AnimateLabelFromToInt(hardCurrencyLabel, old, hardCurrency, labelChangeTime);
		}
		if(cachedAmount >= 0 && cachedAmount != hardCurrency && animator != null) {
			animator.SetTrigger((cachedAmount < hardCurrency) ? buyAnimationTrigger : spendAnimationTrigger);
		}
		cachedAmount = hardCurrency;
	}

	public void OnItemClicked()
	{
		PopupManager.ShowPopup(PopupDataModel.CurrencyPurchasePopup(OfferCategory.HARD_CURRENCY));
	}

	private void OnDestroy()
	{
		UserProfileManager.instance.userProfile.onHardCurrencyChanged -= UpddateAmount;
	}
}
