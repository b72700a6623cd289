// The host's parts of the champion screens: the deck's selector, the collection, the perks and the xp items.
using System;
using System.Collections.Generic;
using UnityEngine;
using SortConfig = ChampionCollectionSceneController.SortConfig;
using SortType = ChampionCollectionSceneController.SortType;

public static partial class GameHost
{
	/// <summary>
	/// The champion screens' slots, lists and rows, as their scenes hold them.
	/// </summary>
	static void BuildChampions(GameObject root, GameObject controller)
	{
		ChampionSelectorController selector = controller.GetComponent<ChampionSelectorController>();
		if (selector != null)
		{
			// The deck's three champion slots, and a tower slot for each tower class a champion
			// raises.
			selector.championSlots = new CharacterSelectionSlot[3];
			for (int i = 0; i < selector.championSlots.Length; i++)
			{
				selector.championSlots[i] = Part<CharacterSelectionSlot>(controller.transform);
			}
			TowerClass[] classes = { TowerClass.RANGE, TowerClass.SPAWNER, TowerClass.ARTILLERY, TowerClass.SUPPORT };
			selector.towerSlots = new ChampionSelectorTowerSlotController[classes.Length];
			for (int i = 0; i < classes.Length; i++)
			{
				selector.towerSlots[i] = Part<ChampionSelectorTowerSlotController>(controller.transform);
				selector.towerSlots[i].towerClass = classes[i];
			}
		}
		ChampionSelectorPopupController selectorPopup = controller.GetComponent<ChampionSelectorPopupController>();
		if (selectorPopup != null)
		{
			// The champions' list, a row of three champions' cells.
			selectorPopup.table = List<ScrollableList>(root, controller, typeof(ChampionListRowController));
			GameObject cell = new GameObject("Champion", typeof(ChampionListItemController));
			cell.transform.SetParent(selectorPopup.table.listItemPrefab.parent);
			selectorPopup.table.listItemPrefab.GetComponent<ChampionListRowController>().championListItemPrefab = cell;
		}
		ChampionCollectionSceneController collection = controller.GetComponent<ChampionCollectionSceneController>();
		if (collection != null)
		{
			// The collection's list, a row of three champions, each a button the row hears, and the
			// portrait each shows.
			collection.table = List<ScrollableList>(root, controller, typeof(ChampionCollectionListItemController));
			ChampionCollectionListItemController row = collection.table.listItemPrefab.GetComponent<ChampionCollectionListItemController>();
			collection.expectedItems = 3;
			row.items = new ChampionCollectionListItemDetailsController[collection.expectedItems];
			for (int i = 0; i < row.items.Length; i++)
			{
				row.items[i] = Button<ChampionCollectionListItemDetailsController>(row.transform);
				row.items[i].heroClickButton = row.items[i].GetComponent<UIButton>();
				row.items[i].heroClickButton.onClick.Add(new EventDelegate(row, "OnHeroClick"));
			}
			row.portraitDetailsManager = Resources.Load<PortraitDetailsManager>(PortraitDetailsManager.prefabsPath + PortraitDetailsManager.ImageType.Portrait);
			// The counter's text, filled with the champions held and all of them.
			collection.heroCounter = Part<UILabel>(controller.transform);
			collection.heroCounter.text = "{0}/{1}";
			// The sorts the sort button goes through; the first, by notification, only while a
			// champion has one.
			collection.sortConfigs = new List<SortConfig>
			{
				new SortConfig { name = "heroCollectionSort_notification", sortOptions = new[] { SortType.HaveNotification, SortType.Hired, SortType.Alphabet } },
				new SortConfig { name = "heroCollectionSort_hired", sortOptions = new[] { SortType.Hired, SortType.RarityLevel, SortType.Level, SortType.Alphabet } },
				new SortConfig { name = "heroCollectionSort_side", sortOptions = new[] { SortType.ForceSide, SortType.Faction, SortType.Class, SortType.Alphabet } }
			};
		}
		ChampionCollectionDetailsPopUpController details = controller.GetComponent<ChampionCollectionDetailsPopUpController>();
		if (details != null)
		{
			// The overlay behind the popup's slide, a button.
			details.mainPopUpSlider.overlay = Button<UIWidget>(controller.transform);
		}
		ChampionPerksController perks = controller.GetComponent<ChampionPerksController>();
		if (perks != null)
		{
			// An item for each rarity a champion may reach, the ones past its last coming soon.
			perks.rarityPerksItems = new List<RarityPerksItemController>();
			for (int i = 0; i < 3; i++)
			{
				perks.rarityPerksItems.Add(Part<RarityPerksItemController>(controller.transform));
			}
		}
		PerkTreePopUpController perkTree = controller.GetComponent<PerkTreePopUpController>();
		if (perkTree != null)
		{
			// The rarity's perks' list, two perks a row.
			perkTree.table = List<ScrollableList>(root, controller, typeof(PerkRowItemController));
		}
		UseXpItemsPopUpController xpItems = controller.GetComponent<UseXpItemsPopUpController>();
		if (xpItems != null)
		{
			// The items' list, a group of items a row, as many as the popup expects.
			xpItems.table = List<ScrollableList>(root, controller, typeof(UseItemGroupItemController));
			xpItems.table.listItemPrefab.GetComponent<UseItemGroupItemController>().items = new List<UseItemListItemController>
			{
				Part<UseItemListItemController>(xpItems.table.listItemPrefab)
			};
		}
	}

	/// <summary>
	/// A champion's portrait card, for each image type (PortraitDetails/Portrait, ...): its script,
	/// whose labels and containers are blank parts of it.
	/// </summary>
	static UnityEngine.Object PortraitAsset(string path, Type type)
	{
		if (!path.StartsWith(PortraitDetailsManager.prefabsPath))
		{
			return null;
		}
		GameObject portrait = Prefab(path.Substring(PortraitDetailsManager.prefabsPath.Length));
		portrait.AddComponent<PortraitDetailsManager>();
		return portrait;
	}
}
