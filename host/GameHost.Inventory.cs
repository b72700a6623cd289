// The host's part for the inventory and the towers: their scenes' lists, rows, icons and relic pictures.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class GameHost
{
	/// <summary>
	/// The inventory with its item's details and how to get it, the towers' screen and a tower's details.
	/// </summary>
	static void BuildInventory(GameObject root, GameObject controller)
	{
		InventoryController inventory = controller.GetComponent<InventoryController>();
		if (inventory != null)
		{
			// The items' list, four items a row.
			inventory.table = List<ScrollableList>(root, controller, typeof(InventoryItemSetController));
			InventoryItemSetController set = inventory.table.listItemPrefab.GetComponent<InventoryItemSetController>();
			set.items = new List<InventoryItemController>();
			for (int i = 0; i < 4; i++)
			{
				set.items.Add(Part<InventoryItemController>(set.transform));
			}
		}
		InventoryDetailPopUpController detail = controller.GetComponent<InventoryDetailPopUpController>();
		if (detail != null)
		{
			// The sell dialog, which slides in.
			detail.sellDialog = Part<AnimatedSlideWithOffset>(detail.transform);
			detail.sellDialog.gameObject.AddComponent<InventorySellController>();
		}
		HowToGetItemPopupController howToGet = controller.GetComponent<HowToGetItemPopupController>();
		if (howToGet != null)
		{
			// The places' list and its row.
			howToGet.table = List<ScrollableList>(root, controller, typeof(HowToGetItemPopupListItemController));
		}
		TowersSceneController towers = controller.GetComponent<TowersSceneController>();
		if (towers != null)
		{
			// Each side's icon of each tower class.
			towers.iconsLS = TowerIcons(controller.transform);
			towers.iconsDS = TowerIcons(controller.transform);
		}
		TowerDetailController tower = controller.GetComponent<TowerDetailController>();
		if (tower != null)
		{
			// The tower's three relic slots, each with the relic's picture.
			tower.relicSlots = new RelicSlotController[3];
			for (int i = 0; i < tower.relicSlots.Length; i++)
			{
				tower.relicSlots[i] = Part<RelicSlotController>(tower.transform);
				tower.relicSlots[i].index = i;
				tower.relicSlots[i].relicContainer = RelicPicture(tower.relicSlots[i].transform);
			}
			// The relic selector: its list, three relics a row, each with the relic's picture.
			tower.relicSelectorController = Part<RelicSelectorController>(tower.transform);
			tower.relicSelectorController.table = List<ScrollableList>(root, controller, typeof(RelicSelectorRowController), typeof(UIDragCamera));
			RelicSelectionItemController relic = Part<RelicSelectionItemController>(Asleep(root));
			relic.relicProxy = RelicPicture(relic.transform);
			tower.relicSelectorController.table.listItemPrefab.GetComponent<RelicSelectorRowController>().relicSelectorListItemPrefab = relic.gameObject;
		}
	}

	static TowerUpgradeIcon[] TowerIcons(Transform parent)
	{
		List<TowerUpgradeIcon> icons = new List<TowerUpgradeIcon>();
		foreach (TowerClass towerClass in Enum.GetValues(typeof(TowerClass)))
		{
			TowerUpgradeIcon icon = Part<TowerUpgradeIcon>(parent);
			icon.towerClass = towerClass;
			icons.Add(icon);
		}
		return icons.ToArray();
	}

	/// <summary>
	/// A relic's picture, which shows a tower relic.
	/// </summary>
	static RelicPrefabSwitch RelicPicture(Transform parent)
	{
		RelicPrefabSwitch picture = Part<RelicPrefabSwitch>(parent);
		picture.towerRelicProxy = Part<TowerRelicPrefabController>(picture.transform);
		return picture;
	}
}
