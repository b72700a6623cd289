/*
 * Row view for a hard currency offer. It fills the title, bonus, sale or price state, amount and
 * prices from the bundle data the popup attached, and loads the offer art through prefabProxy. The
 * base Configure stores the offer, so a click reports it with a null currency id.
 */
using UnityEngine;

public class CurrencyPurchasePopupHardCurrencyController : CurrencyPurchasePopupListItemController
{
	public UILabel titleLabel;

	public PrefabProxy prefabProxy;

	public GameObject bonusContainer;

	public UILabel bonusLabel;

	public GameObject priceContainer;

	public UILabel[] priceLabels;

	public GameObject saleContainer;

	public UILabel amountLabel;

	public UILabel oldAmountLabel;

	public override void Configure(BaseOfferDM offer)
	{
		base.Configure(offer);
		HardCurrencyOfferDM hardCurrencyOfferDM = offer as HardCurrencyOfferDM;
		if (hardCurrencyOfferDM == null)
		{
			Log.Warning("CurrencyPurchasePopupHardCurrencyController: Offer {0} is not a hard currency store offer!!!", offer.baseId);
			return;
		}
		titleLabel.text = hardCurrencyOfferDM.name;
		// The price container and the sale container are always shown as opposites.
		priceContainer.SetActive(!hardCurrencyOfferDM.sale);
		saleContainer.SetActive(hardCurrencyOfferDM.sale);
		if (bonusContainer != null)
		{
			bonusContainer.SetActive(hardCurrencyOfferDM.bonus);
		}
		if (bonusLabel != null)
		{
			bonusLabel.text = hardCurrencyOfferDM.bonustext;
		}
		oldAmountLabel.SetLocalizationParameters(hardCurrencyOfferDM.saleOldQuantity);
		// Without itemData, the amount and price labels keep their previous text, but the art is
		// still loaded.
		if (hardCurrencyOfferDM.itemData == null)
		{
			Log.Warning("CurrencyPurchasePopupHardCurrencyController: No Mobage item found for hard currency offer {0}", hardCurrencyOfferDM.id);
		}
		else
		{
			amountLabel.SetLocalizationParameters(hardCurrencyOfferDM.itemData.value);
			UILabel[] array = priceLabels;
			foreach (UILabel uILabel in array)
			{
				uILabel.text = hardCurrencyOfferDM.itemData.displayPrice.ToString();
			}
		}
		StartCoroutine(prefabProxy.ChangeAssetCoroutine(hardCurrencyOfferDM.baseAssetName, hardCurrencyOfferDM.baseBundleId, base.gameObject.layer, true));
	}
}
