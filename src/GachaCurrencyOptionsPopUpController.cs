/*
 * Runs the popup that lets the player choose which of two currencies pays for a gacha offer. Start
 * takes the current popup model from PopupManager, copies the offer's currency alternatives, and
 * configures the left and right buttons through one shared helper. Each side loads its currency
 * icon and reads its label and price from the matching alternative. An empty currency id hides
 * that button and moves the other one to x = 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaCurrencyOptionsPopUpController : PopupController
{
	public class Model : PopupDataModel
	{
		public GachaOfferDM gachaDM;
		public string leftCurrencyId;
		public string rightCurrencyId;
	}
	
	public UILabel leftPriceLabel;
	public UILabel rightPriceLabel;
	
	public PrefabProxy leftCurrencyProxy;
	public PrefabProxy rightCurrencyProxy;
	
	Model popupModel;
	
	List<CurrencyAlternativeDM> alternatives;
	
	protected override void Start()
	{
		popupModel = PopupManager.CurrentPopupDM as Model;
		// If the current popup data is not this Model, no button is configured.
		if (popupModel == null)
			return;
		
		alternatives = new List<CurrencyAlternativeDM>(popupModel.gachaDM.currencyAlternatives);
		
		ConfigureButton(leftButton,  rightButton.transform, popupModel.leftCurrencyId,  leftCurrencyProxy,  leftLabel,  leftPriceLabel);
		ConfigureButton(rightButton, leftButton.transform,  popupModel.rightCurrencyId, rightCurrencyProxy, rightLabel, rightPriceLabel);
	}
	
	void ConfigureButton(GameObject mainButton, Transform altButton, string currencyId, PrefabProxy currencyProxy, UILabel label, UILabel priceLabel)
	{
		if (string.IsNullOrEmpty(currencyId))
		{
			mainButton.SetActive(false);
			Vector3 vec = altButton.localPosition;
			vec.x = 0;
			altButton.localPosition = vec;
		}
		else
		{
			CurrencyDM currencyDm = ClientDataModel.current.currenciesDM[currencyId];
			StartCoroutine(currencyProxy.ChangeAssetCoroutine(currencyDm.assetName, currencyDm.bundleId));
			
			// Find returns the first alternative with this id, or null, which blanks both labels.
			CurrencyAlternativeDM alternative = alternatives.Find(a => a.currencyId == currencyId);
			if (alternative == null)
			{
				label.text = string.Empty;
				priceLabel.text = string.Empty;
				Log.Warning("Couldn't find currencyId: " + currencyId);
			}
			else
			{
				bool isSoft = alternative.currencyId == KnownCurrency.softCurrency.ToString();
				label.text = Singleton<AppLocalization>.instance.Get(isSoft ? "GachaCurrencyOptions_SoftCurrency" : "GachaCurrencyOptions_Token");
				int cost = alternative.amount;
				// Only the soft-currency price is replaced by the sale cost; token amounts always
				// show the listed amount.
				if (isSoft && popupModel.gachaDM.IsOnSale())
				{
					cost = popupModel.gachaDM.softCurrencySaleCost;
				}
				priceLabel.SetLocalizationParameters(cost);
			}
		}
	}
}
