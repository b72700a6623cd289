/*
 * Drives the sell dialog. The player picks a quantity from 1 up to the owned amount, the labels
 * show the total price, and the choice goes back through the callback given in Configure.
 */
using System;
using UnityEngine;

public class InventorySellController : MonoBehaviour 
{
	public UILabel sellAmountLabel;
	public UILabel sellForLabel;
	public UILabel titleLabel;
	public UILabel subTitleLabel;
	public UILabel descriptionLabel;

	public UIButton decreaseButton;
	public UIButton increaseButton;
	public UIButton cancelButton;
	public UIButton sellButton;

	public PrefabProxy prefabProxy;

	Action<int> onUserAction;
	int sellQuantity;
	int userAmount;

	InventoryItem inventoryItem;

	public void Configure(InventoryItem _inventoryItem, Action<int> _onUserAction)
	{
		inventoryItem = _inventoryItem;
		onUserAction = _onUserAction;

		// The owned amount is read once here and caps the quantity until the next Configure.
		userAmount = inventoryItem.amount;

		// icon
		StartCoroutine(prefabProxy.ChangeAssetCoroutine(inventoryItem.sellCurrencyDM.assetName, inventoryItem.sellCurrencyDM.bundleId, gameObject.layer));

		// labels
		titleLabel.SetLocalizationParameters(inventoryItem.name);
		subTitleLabel.SetLocalizationParameters(inventoryItem.name);

		ResetUI();
	}

	public void ResetUI()
	{
		sellQuantity = 1;
		UpdateButtons();
	}

	/// <summary>
	/// Decrease stops at 1 and increase at the owned amount. The total is quantity times the unit
	/// price, so 3 at 25 shows 75.
	/// </summary>
	private void UpdateButtons()
	{
		// buttons
		decreaseButton.isEnabled = sellQuantity > 1;
		sellButton.isEnabled = sellQuantity > 0;
		increaseButton.isEnabled = sellQuantity < userAmount;

		// labels
		sellAmountLabel.text = sellQuantity.ToString();
		sellForLabel.text = (sellQuantity * inventoryItem.sellAmount).ToString();
		descriptionLabel.SetLocalizationParameters(sellQuantity, inventoryItem.name);
	}

	public void OnCancelButton()
	{
		// -1 is the cancel signal the popup checks for.
		onUserAction(-1);
	}

	public void OnSellButton()
	{
		onUserAction(sellQuantity);
	}

	public void OnAddButton()
	{
		sellQuantity++;
		sellQuantity = Mathf.Min(userAmount, sellQuantity);
		UpdateButtons();
	}

	public void OnDecreaseButton()
	{
		sellQuantity--;
		// Clamped at 0, although the decrease button is already disabled at 1.
		sellQuantity = Mathf.Max(0, sellQuantity);
		UpdateButtons();
	}
}
