/*
 * Confirmation popup that shows the price icon and amount from its Model. Without a model, or with
 * an amount of 0, the price area is hidden. The back button is ignored until the tutorial is done.
 */
using UnityEngine;

public class PurchaseConfirmationPopupController : PopupController
{
	public class Model : PopupDataModel
	{
		public string currencyId;

		public int amount;
	}

	public GameObject priceContainer;

	public CurrencyProxy currencyProxy;

	public UILabel amountLabel;

	protected Model popupModel;

	protected override void Start()
	{
		base.Start();
		popupModel = (model as Model);
		if (popupModel == null)
		{
			priceContainer.SetActive(value: false);
		}
		else
		{
			Configure();
		}
	}

	protected virtual void Configure()
	{
		// An amount of 0 also skips loading the icon and filling the label.
		priceContainer.SetActive(popupModel.amount > 0);
		if (popupModel.amount > 0)
		{
			StartCoroutine(currencyProxy.ChangeAssetCoroutine(popupModel.currencyId));
			amountLabel.SetLocalizationParameters(popupModel.amount);
		}
	}

	public override void OnBackButton()
	{
		if (TutorialState.IsDone)
		{
			base.OnBackButton();
		}
	}
}
