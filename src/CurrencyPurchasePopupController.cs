/*
 * Builds a store popup that lists the offers of one category (soft currency, hard currency or
 * energy), filters and sorts them, and routes a row click to a purchase. Start chooses the row
 * prefab by category. For hard currency, a coroutine first attaches the fetched bundle data to the
 * hard-currency store entries before UpdateUI runs; the other categories call UpdateUI directly.
 * UpdateUI rebuilds offersList before reloading the table, because ConfigureInstance reads that
 * list by row index. PurchaseOffer shows a confirmation popup first, except for hard currency
 * offers, and then calls IAPManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using LCD;
using LCD.Bank;
using UnityEngine;

public class CurrencyPurchasePopupController : PopupController
{
	public class Model : PopupDataModel
	{
		public OfferCategory offerCategory;
		/// <summary>
		/// Hides offers that give less than this amount. The default of 0 switches the reward check
		/// in the StoreOfferDM filter off.
		/// </summary>
		public int minAmount;
	}

	public UILabel softCurrencyAmountLabel;

	public UILabel hardCurrencyAmountLabel;

	public GameObject energyTimerContainer;

	public ScrollableList table;

	public Transform softCurrencyListItem;

	public Transform hardCurrencyListItem;

	public Transform energyListItem;

	public GameObject emptyListContainer;

	private Model popupModel;

	/// <summary>
	/// Its order matches the table rows, so pos in ConfigureInstance indexes it directly.
	/// </summary>
	private List<BaseOfferDM> offersList;

	protected override void Start()
	{
		// Puts the list camera one depth above the popup camera so the rows draw on top.
		table.camera.depth = base.camera.depth + 1f;
		// Each instance adds one here and removes one in OnDestroy.
		PopupManager.popupIdCounter++;
		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
		softCurrencyAmountLabel.text = userProfile.softCurrencyAmount.ToString();
		hardCurrencyAmountLabel.text = userProfile.hardCurrentyAmount.ToString();
		popupModel = model as Model;
		// With no model, the popup falls back to soft currency with minAmount 0.
		if (popupModel == null)
		{
			popupModel = new Model
			{
				offerCategory = OfferCategory.SOFT_CURRENCY
			};
		}
		energyTimerContainer.SetActive(popupModel.offerCategory == OfferCategory.ENERGY);
		title.text = Singleton<AppLocalization>.instance.Get("StoreTitle_" + popupModel.offerCategory);
		switch (popupModel.offerCategory)
		{
		case OfferCategory.SOFT_CURRENCY:
			table.listItemPrefab = softCurrencyListItem;
			break;
		case OfferCategory.HARD_CURRENCY:
			table.listItemPrefab = hardCurrencyListItem;
			break;
		case OfferCategory.ENERGY:
			table.listItemPrefab = energyListItem;
			break;
		// Any other category, such as SPECIAL, returns before offersList exists, so UpdateUI never
		// runs.
		default:
			Log.Error("No offer category available for this popup.");
			return;
		}
		offersList = new List<BaseOfferDM>();
		// Hard currency entries need itemData before filtering, because IsOfferAvailable drops
		// entries whose itemData is null.
		if (popupModel.offerCategory == OfferCategory.HARD_CURRENCY)
		{
			StartCoroutine(ConfigureHardCurrencyOffers());
		}
		else
		{
			UpdateUI();
		}
	}

	private void OnDestroy()
	{
		PopupManager.popupIdCounter--;
	}

	private IEnumerator ConfigureHardCurrencyOffers()
	{
		bool isDone = false;
		// On error no itemData is updated, but isDone is still set, so the list is still built
		// from whatever data the entries already held.
		VCBundle.GetAsList(delegate(List<VCBundle> items, LCDError error)
		{
			if (error == null)
			{
				foreach (VCBundle item in items)
				{
					HardCurrencyOfferDM value = null;
					if (ClientDataModel.current.hardCurrencyStoreDM.TryGetValue(item.sku, out value))
					{
						value.itemData = item;
					}
				}
			}
			else
			{
				Log.Error("CurrencyPurchasePopupController.ConfigureHardCurrencyOffers: code: {0},: type: {1}, msg: {2}", error.errorCode, error.errorType, error.errorMessage);
			}
			isDone = true;
		});
		// Checks once per frame until the callback has set isDone.
		while (!isDone)
		{
			yield return null;
		}
		UpdateUI();
	}

	private void UpdateUI()
	{
		offersList.Clear();
		if (popupModel.offerCategory == OfferCategory.HARD_CURRENCY)
		{
			// The method group resolves to the HardCurrencyOfferDM overload because of the element
			// type.
			offersList.AddRange(ClientDataModel.current.hardCurrencyStoreDM.Values.Where(IsOfferAvailable).ToArray());
		}
		else
		{
			Dictionary<string, StoreOfferDM> storeDM = ClientDataModel.current.storeDM;
			offersList.AddRange(storeDM.Values.Where(IsOfferAvailable).ToArray());
		}
		emptyListContainer.SetActive(offersList.Count == 0);
		// Ascending by baseSortIndex, e.g. indexes 3 and 7 give -4, so the first offer sorts
		// ahead.
		offersList.Sort(delegate(BaseOfferDM a, BaseOfferDM b)
		{
			return a.baseSortIndex - b.baseSortIndex;
		});
		table.SetConfigureInstanceDelegate(ConfigureInstance);
		table.ReloadData(offersList.Count);
		table.GotoTop();
	}

	private bool IsOfferAvailable(HardCurrencyOfferDM offer)
	{
		if (offer.hasExpired)
		{
			return false;
		}
		if (offer.itemData == null)
		{
			return false;
		}
		// Example: with minAmount 100, a bundle value of 50 hides the offer.
		if (popupModel.minAmount > offer.itemData.value)
		{
			return false;
		}
		return true;
	}

	private bool IsOfferAvailable(StoreOfferDM offer)
	{
		// Step-up offers never appear in this popup.
		if (offer.stepUpOffer != null)
		{
			return false;
		}
		if (popupModel.minAmount > 0)
		{
			string targetCurrencyId = CategoryToCurrency();
			if (targetCurrencyId != null)
			{
				RewardSetDM value = null;
				Dictionary<string, RewardSetDM> storeRewardsDM = ClientDataModel.current.storeRewardsDM;
				if (storeRewardsDM.TryGetValue(offer.rewardSetId, out value))
				{
					// Takes the amount of the first currency reward that matches the category's
					// currency, or 0 if there is none. Any positive minAmount then hides offers
					// without that reward. If the reward set is missing, this check is skipped.
					int num = value.rewardItems.Where((RewardItem r) => r.rewardType == RewardType.CURRENCY && r.rewardId == targetCurrencyId).Select((RewardItem r) => r.rewardAmount).FirstOrDefault();
					if (popupModel.minAmount > num)
					{
						return false;
					}
				}
			}
		}
		if (offer.offerCategory != popupModel.offerCategory)
		{
			return false;
		}
		if (!offer.IsAvailable)
		{
			return false;
		}
		return true;
	}

	private void ConfigureInstance(Transform t, int pos)
	{
		CurrencyPurchasePopupListItemController component = t.GetComponent<CurrencyPurchasePopupListItemController>();
		if (component != null)
		{
			component.Configure(offersList[pos]);
			component.onClickAction = PurchaseOffer;
		}
	}

	/// <summary>
	/// currencyId comes from the row. It is null for hard currency rows and the row's
	/// mainCurrencyId for soft currency and energy rows.
	/// </summary>
	private void PurchaseOffer(BaseOfferDM offerDM, string currencyId)
	{
		// An Error result does nothing. TimeExpired shows a notice and rebuilds the list. Any
		// other result closes the popup through OnRightButton.
		Action action = delegate
		{
			energyTimerContainer.SetActive(value: false);
			Singleton<IAPManager>.instance.PurchaseItem(offerDM, currencyId, delegate(IAPManager.Result result)
			{
				if (result != IAPManager.Result.Error)
				{
					if (result == IAPManager.Result.TimeExpired)
					{
						string title = "Store_TimeExpiredTitle";
						string message = "Store_TimeExpiredMessage";
						PopupManager.ShowPopup(PopupDataModel.Ok(title, message, SceneRegistry.GenericPopUpScene));
						UpdateUI();
					}
					else
					{
						OnRightButton();
					}
				}
			});
		};
		// Hard currency offers skip the confirmation popup.
		if (offerDM is HardCurrencyOfferDM)
		{
			action();
			return;
		}
		string title2 = Singleton<AppLocalization>.instance.Get("PurchaseConfirmation_Title");
		string message2 = Singleton<AppLocalization>.instance.Get("PurchaseConfirmation_Message");
		// The price shown in the confirmation is the one for the row's chosen currency.
		int priceFromCurrency = offerDM.GetPriceFromCurrency(currencyId);
		PopupManager.ShowPopup(PopupDataModel.PurchaseConfirmation(title2, message2, currencyId, priceFromCurrency, action, SceneRegistry.PurchaseConfirmationPopupScene));
	}

	/// <summary>
	/// Reverses CategoryToCurrency; any id that does not match becomes SPECIAL.
	/// </summary>
	public static OfferCategory CurrencyToCategory(string currencyId)
	{
		if (currencyId == KnownCurrency.softCurrency.ToString())
		{
			return OfferCategory.SOFT_CURRENCY;
		}
		if (currencyId == KnownCurrency.asc.ToString())
		{
			return OfferCategory.HARD_CURRENCY;
		}
		if (currencyId == KnownCurrency.playingEnergy.ToString())
		{
			return OfferCategory.ENERGY;
		}
		return OfferCategory.SPECIAL;
	}

	/// <summary>
	/// Returns null for the other categories, which switches off the minAmount reward filter.
	/// </summary>
	private string CategoryToCurrency()
	{
		switch (popupModel.offerCategory)
		{
		case OfferCategory.SOFT_CURRENCY:
			return KnownCurrency.softCurrency.ToString();
		case OfferCategory.HARD_CURRENCY:
			return KnownCurrency.asc.ToString();
		case OfferCategory.ENERGY:
			return KnownCurrency.playingEnergy.ToString();
		default:
			return null;
		}
	}
}
