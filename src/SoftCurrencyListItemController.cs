/*
 * Base store row that turns a StoreOfferDM into an itemData snapshot and draws it: title,
 * quantity, bonus, purchases left, a soft or hard price, sale prices, an offer timer, and the
 * offer's asset loaded into prefabProxy. Configure fills itemData and calls Initialize, which
 * draws the labels and ends with AfterInitialize. Subclasses override GetQuantity, Initialize,
 * AfterInitialize and ChangeAssetCoroutine to change parts of that flow. A click reports the offer
 * and its sale flag through onClick.
 */
using UnityEngine;
using System;

public class SoftCurrencyListItemController : MonoBehaviour {
	
	public Action<StoreOfferDM, bool> 	onClick;

	public UILabel 						titleLabel;
	public UILabel 						quantityLabel;
	public UILabel 						priceLabel;
	public UILabel 						bonusLabel;
	public UIButton                     purchaseOfferButton;
	public TimerController				timerController;

	public CurrentItemData				itemData;
	public PrefabProxy					prefabProxy;
	public GameObject 					bonusContainer;
	
	public enum CurrencyToUse {
		SOFT,
		HARD
	}
	
	public GameObject					saleContainer;
	public GameObject 					noSaleContainer;
	public UILabel 						salePriceLabel;
	public UILabel 						saleOldPriceLabel;

	public UILabel						purchasesLeftLabel;
	public GameObject					purchasesLeftContainer;


	public GameObject					softCurrencyIcon;
	public GameObject					hardCurrencyIcon;

	public struct CurrentItemData {
		public string 	id;
		public string	name;
		public string 	description;
		public int		quantity;			// rewardAmount
		public float 	price; 				// hardCurrencyCost
		public DateTime	endTime;			// endTime
		public float	discountFactor;
		public AssetDM	assetData;
		public int 		bonus;
		public int		purchasesLeft;
		public string 	originCurrencyLabel;
	}

	/// <summary>
	/// Offer end times are parsed with exactly this format and treated as UTC.
	/// </summary>
	protected const 	string dateTimeFormat = "yyyy-MM-ddTHH:mm:ss";

	protected StoreOfferDM 		storeOffer;
	protected FeatureType saleFeature = FeatureType.SOFT_CURRENCY_SALE;
	
	private	bool 				isOnSale;

	public virtual void Configure(StoreOfferDM _storeOffer) {
		storeOffer = _storeOffer;
		itemData.id = _storeOffer.id;
		itemData.name = _storeOffer.name;
		itemData.description = _storeOffer.description;
		itemData.quantity = GetQuantity();
		itemData.bonus = storeOffer.bonus;
		// A positive hard cost wins; otherwise the soft cost is used, even when it is 0.
		if (storeOffer.hardCurrencyCost > 0) {
			itemData.price = _storeOffer.hardCurrencyCost;
			hardCurrencyIcon.SetActive(true);
			softCurrencyIcon.SetActive(false);
		} else {
			itemData.price = _storeOffer.softCurrencyCost;
			hardCurrencyIcon.SetActive(false);
			softCurrencyIcon.SetActive(true);
		}
		// The offer's per-user limit is shown as purchases left, and 0 hides the counter in
		// Initialize.
		itemData.purchasesLeft = storeOffer.limitPerUser;
		// A blank or whitespace end time means no end (MaxValue). An unparsable one becomes
		// MinValue, because TryParseExact outputs MinValue when it fails.
		if (!String.IsNullOrEmpty(_storeOffer.endTime) && !String.IsNullOrEmpty(_storeOffer.endTime.Trim())) {
			DateTime endTime = DateTime.MinValue;
			DateTime.TryParseExact(_storeOffer.endTime, dateTimeFormat, null, System.Globalization.DateTimeStyles.AssumeUniversal, out endTime);
			itemData.endTime = endTime;
		} else {
			itemData.endTime = DateTime.MaxValue;
		}
		isOnSale = storeOffer.sale;
		Initialize();
	}

	protected virtual int GetQuantity() {
		RewardSetDM rewardSetDM = ClientDataModel.current.storeRewardsDM.TryGetValue(storeOffer.rewardSetId);
		if (rewardSetDM != null && rewardSetDM.rewardItems != null) {
			foreach (RewardItem rewardItem in rewardSetDM.rewardItems) {
				if (rewardItem.rewardType == RewardType.CURRENCY && rewardItem.rewardId == KnownCurrency.softCurrency.ToString()) {
					return rewardItem.rewardAmount;
				}
			}
		}
		return 0;
	}
	
	protected virtual void Initialize() {
		// Stops an asset load still running from an earlier Configure on this row before a new one
		// starts.
		StopAllCoroutines();
		prefabProxy.StopAllCoroutines();
		titleLabel.text = itemData.name;
		if (itemData.quantity > 0) {
			quantityLabel.gameObject.SetActive(true);
			// Zero hides the label; 12000 shows as 12,000 under a culture that uses comma
			// separators.
			quantityLabel.text = string.Format("{0:N0}", itemData.quantity);
		} else {
			quantityLabel.gameObject.SetActive(false);
		}
		bonusContainer.SetActive(true);
		bonusLabel.SetLocalizationParameters(new object[]{ itemData.bonus });
		if (itemData.purchasesLeft > 0) {
			purchasesLeftContainer.SetActive(true);
			purchasesLeftLabel.text = string.Format(Singleton<AppLocalization>.instance.Get("StoreItem_PurchasesLeft"), this.itemData.purchasesLeft);
		} else {
			purchasesLeftContainer.SetActive(false);
		}
		priceLabel.text = itemData.price.ToString();
		// Subclass rows configured without a store offer leave noSaleContainer alone.
		if (noSaleContainer != null && storeOffer != null) {
			noSaleContainer.SetActive(!isOnSale);
		}
		ConfigureTimer(itemData.endTime);
		StartCoroutine(ChangeAssetCoroutine());
		AfterInitialize();
	}

	protected virtual void AfterInitialize() {
		saleContainer.SetActive(isOnSale);
		if (isOnSale) {
			int salePrice = 0;
			// Example: a hard price of 100 with a hardCurrencySaleCost of 80 shows 80 as the sale
			// price and 100 as the old price. With no hard sale cost, the soft sale cost is used.
			if (storeOffer.hardCurrencySaleCost > 0) {
				salePrice = storeOffer.hardCurrencySaleCost;
			} else {
				salePrice = storeOffer.softCurrencySaleCost;
			}
			salePriceLabel.text = salePrice.ToString();
			saleOldPriceLabel.text = itemData.price.ToString();
		}
	}
	
	private void ConfigureTimer(DateTime endTime) {
		// MaxValue means no timer and purchase enabled; MinValue means a bad date, so purchase is
		// disabled and an error logged. A past time hides the timer. A future time counts down and
		// disables purchase on reaching zero.
		if (endTime == DateTime.MaxValue) {
			EnableDisablePurchaseButton(true);
			timerController.gameObject.SetActive(false);
		} else if (endTime == DateTime.MinValue) { 
			purchaseOfferButton.isEnabled = false;
			timerController.enabled = false;
			Log.Error("DateTime info is present but is not valid. OfferId: {0}, endTime: {1}", itemData.id, endTime);
		} else if (TimeUtility.DateTimeToMilliseconds (endTime) <= TimeUtility.ServerTs) {
			timerController.gameObject.SetActive (false);
			Log.Warning ("Offer expired ...");
		} else {
			timerController.onReachedZero += HandleonReachedZero;
			timerController.SetEndTime(TimeUtility.DateTimeToMilliseconds (endTime));
			timerController.gameObject.SetActive (true);
		}
	}
	
	private void HandleonReachedZero ()
	{
		EnableDisablePurchaseButton (false);
	}

	private void EnableDisablePurchaseButton(bool enabled) {
		purchaseOfferButton.isEnabled = enabled;
		if (!enabled) {
			timerController.additionalText = Singleton<AppLocalization>.instance.Get(" ShopItem_TimeExpired "); 
		} else {
			timerController.additionalText = string.Empty;
		}
	}

	virtual protected System.Collections.IEnumerator ChangeAssetCoroutine() {
		yield return StartCoroutine(
			prefabProxy.ChangeAssetCoroutine(
				storeOffer.assetName, 
				storeOffer.bundleId, 
				-1, 
				true)
		);
	}
	
	virtual public void OnItemClick ()
	{
		if (onClick != null) {
			onClick (storeOffer, isOnSale);
		}
	}
}
