/*
 * Routes one inventory item and its click/use callbacks to the slot at a given index in a row of
 * list items, and does nothing when the slot list is missing, empty or shorter than the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UseItemGroupItemController : MonoBehaviour {
	public List<UseItemListItemController> items;

	public void Configure(InventoryItem item, int index, Action<InventoryItem> onItemClickCb, Action<InventoryItem> onUseItemCb) {
		if (items == null || items.Count == 0)
			return;

		if (items.Count <= index)
			return;

		items[index].Configure(item, onItemClickCb, onUseItemCb);
	}
}
