/*
 * Configures the purchase confirmation for one accelerator. It loads the accelerator's icon, and
 * shows the price with its currency icon only when accelerator data exists with a positive price.
 */
using UnityEngine;
using BridaFen.Common;

public class TaskAcceleratorPurchaseConfirmationPopupController : PurchaseConfirmationPopupController {
	
	public CurrencyProxy acceleratorProxy;
	
	protected override void Configure()
	{		
		StartCoroutine(acceleratorProxy.ChangeAssetCoroutine(popupModel.currencyId));
		AcceleratorDM accelDM = ClientDataModel.current.acceleratorsDM.TryGetValue(popupModel.currencyId);
		priceContainer.SetActive (accelDM != null && accelDM.price > 0);
		if (accelDM != null && accelDM.price > 0) {
			StartCoroutine(currencyProxy.ChangeAssetCoroutine(accelDM.currencyId));
			amountLabel.text = accelDM.price.ToString();
		}
	}
}
