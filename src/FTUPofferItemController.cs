/*
 * Shows one first-time purchase offer's name, description and hard-currency cost. On a buy click
 * it reports the click, asks IAPManager to purchase the offer, and on success refreshes
 * FirstTimePurchaseManager and shows a confirmation popup whose button opens the gacha popup.
 * Setup must run before OnBuyClick, because the click uses the stored offer.
 */
using UnityEngine;

public class FTUPofferItemController : MonoBehaviour
{
	private FTUPStoreOfferDM offer;

	public UILabel titleLabel;
	public UILabel descriptionLabel;
	public UILabel priceLabel;

	public void Setup(FTUPStoreOfferDM _offer)
	{
		offer = _offer;

		titleLabel.text = offer.name;
		descriptionLabel.text = offer.description;
		priceLabel.text = offer.hardCurrencyCost.ToString();
	}

	public void OnBuyClick()
	{
		Reporting.FTUP(offer, Reporting.ClickType.BUY);

		Singleton<IAPManager>.instance.PurchaseItem(offer, (result) => 
		{
			// Only Error stops here; any other result is treated as a completed purchase.
			if(result == IAPManager.Result.Error)
			{
				return;
			}

			Singleton<FirstTimePurchaseManager>.instance.UpdateStatus();

			var popupModel = PopupDataModel.One(
				Singleton<AppLocalization>.instance.Get("FTUP_purchased_title"), 
				Singleton<AppLocalization>.instance.Get("FTUP_purchased_message"), 
				Singleton<AppLocalization>.instance.Get("FTUP_purchased_ok"),
				() =>
				{
					PopupManager.ShowPopup(PopupDataModel.GachaPopUp(null, GachaPopUpController.ModeType.NORMAL, null));
				},
				SceneRegistry.PopUpScene);

			PopupManager.ShowPopup(popupModel);
		});
	}
}
