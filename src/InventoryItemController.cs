/*
 * Drives one inventory slot: it shows an item's capped amount, name and icon, and passes the item
 * to the click callback given in Configure.
 */
using System;
using UnityEngine;

public class InventoryItemController : MonoBehaviour 
{
	public UILabel amountLabel;
	public UILabel nameLabel;
	public RewardIconHandler rewardIconPrefab;
	public Transform iconParent;

	InventoryItem inventoryItem;
	Action<InventoryItem> onClick;

	RewardIconHandler rewardIcon;
	
	void Awake()
	{
		// The icon is created once per slot and reused across Configure calls.
		if (rewardIcon == null)
		{
			rewardIcon = Instantiate(rewardIconPrefab) as RewardIconHandler;
			iconParent.MakeChild(rewardIcon.transform, gameObject.layer);
		}
	}

	public void Configure(InventoryItem _inventoryItem, Action<InventoryItem> _onClick)
	{
		inventoryItem = _inventoryItem;
		onClick = _onClick;

		// Stops any icon load left from a previous item so it cannot overwrite this one; a null
		// item hides the slot.
		StopAllCoroutines();
		gameObject.SetActive(inventoryItem != null);

		if (inventoryItem == null)
		{
			return;
		}

		amountLabel.text = inventoryItem.amount > 99 ? "99+" : inventoryItem.amount.ToString();
		nameLabel.text = inventoryItem.name;
		StartCoroutine(rewardIcon.SetIcon(inventoryItem));
	}

	public void OnItemClicked()
	{
		if (inventoryItem != null)
		{
			onClick(inventoryItem);
		}
	}
}
