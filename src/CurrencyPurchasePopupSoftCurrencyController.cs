/*
 * Row view for soft currency and energy offers. It picks one currency alternative to price the
 * offer, shows either the normal price or the sale price, swaps the currency icons, and stores the
 * chosen currency id so a click reports it to the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurrencyPurchasePopupSoftCurrencyController : CurrencyPurchasePopupListItemController
{
	public UILabel titleLabel;

	public PrefabProxy prefabProxy;

	public GameObject bonusContainer;

	public UILabel bonusLabel;

	public GameObject priceContainer;

	public UILabel[] priceLabels;

	public CurrencyProxy[] currencyProxies;

	public GameObject saleContainer;

	public UILabel saleLabel;

	private string mainCurrencyId;

	public override void Configure(BaseOfferDM offer)
	{
		base.Configure(offer);
		StoreOfferDM storeOfferDM = offer as StoreOfferDM;
		if (storeOfferDM == null)
		{
			Log.Warning("CurrencyPurchasePopupSoftCurrencyController: Offer {0} is not a normal store offer!!!", offer.baseId);
			return;
		}
		StartCoroutine(prefabProxy.ChangeAssetCoroutine(storeOfferDM.baseAssetName, storeOfferDM.baseBundleId, base.gameObject.layer, true));
		titleLabel.text = storeOfferDM.name;
		if (bonusContainer != null)
		{
			bonusContainer.SetActive(storeOfferDM.bonus);
		}
		if (bonusLabel != null)
		{
			bonusLabel.text = storeOfferDM.bonusText;
		}
		List<CurrencyAlternativeDM> list = new List<CurrencyAlternativeDM>(storeOfferDM.currencyAlternatives);
		if (list.Count == 0)
		{
			Log.Warning("NormalStoreListItemController: No currency alternative for offerId {0}", storeOfferDM.id);
			return;
		}
		// Takes the first alternative whose IsAvailable returns true. It is told whether that
		// alternative is the offer's sale currency.
		CurrencyAlternativeDM currencyAlternativeDM = list.Find((CurrencyAlternativeDM a) => a.IsAvailable(storeOfferDM.saleCurrencyId == a.currencyId));
		if (currencyAlternativeDM == null)
		{
			// Falls back to the last alternative. The normal store row uses the first one instead.
			currencyAlternativeDM = list[list.Count - 1];
		}
		// The early returns above leave mainCurrencyId unchanged, so a click then reports whatever
		// value it already held.
		mainCurrencyId = currencyAlternativeDM.currencyId;
		UILabel[] array = priceLabels;
		foreach (UILabel uILabel in array)
		{
			uILabel.text = currencyAlternativeDM.amount.ToString();
		}
		// The sale display appears only when the chosen alternative is the sale currency.
		priceContainer.SetActive(currencyAlternativeDM.currencyId != storeOfferDM.saleCurrencyId);
		saleContainer.SetActive(currencyAlternativeDM.currencyId == storeOfferDM.saleCurrencyId);
		saleLabel.text = currencyAlternativeDM.saleAmount.ToString();
		CurrencyProxy[] array2 = currencyProxies;
		foreach (CurrencyProxy currencyProxy in array2)
		{
			// Only active proxies get the new icon; inactive ones keep their current one.
			if (currencyProxy.gameObject.activeInHierarchy)
			{
				StartCoroutine(currencyProxy.ChangeAssetCoroutine(currencyAlternativeDM.currencyId));
			}
		}
	}

	public override void OnClickAction()
	{
		if (onClickAction != null)
		{
			onClickAction(offerDM, mainCurrencyId);
		}
	}
}
