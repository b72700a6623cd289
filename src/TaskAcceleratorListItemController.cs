/*
 * One accelerator row. When the player owns some, it shows the owned count; when they own none, it
 * shows a dimmed icon and a price in the purchase currency. It reports its accelerator id through
 * the callback given to Configure. Configure can be called again to reuse the row, so it first
 * stops earlier asset loads.
 */
using System;
using UnityEngine;

public class TaskAcceleratorListItemController : MonoBehaviour {
	
	public CurrencyProxy acceleratorProxy;
	public GameObject activeContainer;
	public GameObject purchaseContainer;
	public UILabel[] nameLabels;
	public UILabel[] timeLabels;
	public UILabel amountLabel;
	public UILabel purchaseLabel;
	public CurrencyProxy purchaseProxy;
	public float iconPurchaseAlpha = 0.6f;
	
	private AnimatedColor iconColor;
	
	private string acceleratorId;
	private Action<string> callback;
	
	private void Awake()
	{
		// Caches the icon's color component so that Configure can change its alpha.
		iconColor = acceleratorProxy.GetComponent<AnimatedColor>();
	}

	public void Configure(string a, ForceSide side, Action<string> cb)
	{
		acceleratorId = a;
		callback = cb;
		
		StopAllCoroutines();		
		StartCoroutine(acceleratorProxy.ChangeAssetCoroutine(acceleratorId));
		
		int total = UserProfileManager.instance.userProfile.currencies.TryGetValue(acceleratorId);
		activeContainer.SetActive(total > 0);
		purchaseContainer.SetActive(total == 0);
		
		amountLabel.SetLocalizationParameters(new object[]{total});
		// The icon is fully opaque when any are owned and uses iconPurchaseAlpha (0.6 by default)
		// when none are owned.
		iconColor.color.a = (total == 0) ? iconPurchaseAlpha : 1f;
		
		CurrencyDM currencyDM = ClientDataModel.current.currenciesDM[acceleratorId];
		foreach (UILabel l in nameLabels) {
			l.text = currencyDM.name;
		}
		
		AcceleratorDM accelDM = ClientDataModel.current.acceleratorsDM.TryGetValue(acceleratorId);
		string desc = (accelDM == null) ? String.Empty : accelDM.description;
		foreach (UILabel l in timeLabels) {
			l.text = desc;
		}
		
		purchaseLabel.text = (accelDM == null) ? String.Empty : accelDM.price.ToString();
		// The price icon appears only when nothing is owned and accelerator data exists to name
		// its currency.
		purchaseProxy.gameObject.SetActive(total == 0 && accelDM != null);
		if (total == 0 && accelDM != null) {
			StartCoroutine(purchaseProxy.ChangeAssetCoroutine(accelDM.currencyId));
		}
		
		gameObject.SetForceSide(side);
	}
	
	private void OnClick()
	{
		if (callback != null) {
			callback(acceleratorId);
		}
	}
}
