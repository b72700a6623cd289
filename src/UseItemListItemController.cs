/*
 * One inventory cell: it shows an item's stock, its XP effect and an icon loaded by coroutine, and
 * forwards click and use events to the stored callbacks. Configure with null hides the cell, and
 * SetLocalizationTexts is re-run after a use to refresh the amount.
 */
using System;
using UnityEngine;

public class UseItemListItemController : MonoBehaviour {
	public GameObject container;
	public UILabel amountLabel;
	public UILabel effectLabel;
	public RewardIconHandler rewardHandler;

	Coroutine iconCoroutine;
	InventoryItem currentItem;
	Action<InventoryItem> onItemClickCb;
	Action<InventoryItem> onItemUseCb;

	public void Configure(InventoryItem item, Action<InventoryItem> onItemClickCb, Action<InventoryItem> onItemUseCb) {
		// Stops the previous item's icon load so a slow load cannot overwrite the new icon.
		if (iconCoroutine != null) StopCoroutine(iconCoroutine);

		currentItem = item;
		this.onItemClickCb = onItemClickCb;
		this.onItemUseCb = onItemUseCb;
		// A null item hides the cell; the callbacks are still stored.
		container.SetActive(currentItem != null);

		if (item == null) return;

		SetLocalizationTexts();
		iconCoroutine = StartCoroutine(rewardHandler.SetIcon(currentItem));
	}

	void SetLocalizationTexts() {
		amountLabel.text = currentItem.amount.ToString();

		// Effect text applies only to currency items. The champion XP table is checked first, then
		// the rank XP table; if neither has the id, the effect label keeps its old text.
		if (currentItem.type != InventoryController.InventoryItemType.CURRENCY)
			return;

		var xpItemDm = ClientDataModel.current.championXPItemsDM.TryGetValue(currentItem.id);
		if (xpItemDm != null) {
			effectLabel.SetLocalizationParameters(xpItemDm.xpAmount);
			return;
		}

		var rankXpItemDm = ClientDataModel.current.rankXPItemsDM.TryGetValue(currentItem.id);
		if (rankXpItemDm != null) {
			effectLabel.SetLocalizationParameters(rankXpItemDm.xpAmount);
			return;
		}
	}

	public void OnItemClick() {
		if (onItemClickCb != null) onItemClickCb(currentItem);
	}

	public void OnItemUse() {
		if (onItemUseCb != null) onItemUseCb(currentItem);
		// Re-reads the amount after the callback so the label follows any stock change the
		// callback made synchronously.
		SetLocalizationTexts(); // To refresh amount
	}
}
