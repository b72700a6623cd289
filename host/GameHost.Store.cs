// The host's part for the store: its scenes' tables, lists and rows, and the offers' list items it loads.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class GameHost
{
	/// <summary>
	/// The store's tabs, its offer and currency purchase popups and the purchase's results.
	/// </summary>
	static void BuildStore(GameObject root, GameObject controller)
	{
		StoreController store = controller.GetComponent<StoreController>();
		if (store != null)
		{
			// Each tab's table, which lays its offers out, and its new tag, which stores the tab's offers as seen.
			store.specialTable = OfferTable(store.transform, OfferCategory.SPECIAL);
			store.heroTable = OfferTable(store.transform, OfferCategory.HERO);
			store.itemTable = OfferTable(store.transform, OfferCategory.ITEM);
		}
		StorePopupController offer = controller.GetComponent<StorePopupController>();
		if (offer != null)
		{
			// The contents' scrolling camera with its viewport, and the rows of the gacha's and the rewards' lists.
			offer.contentCamera = Part<UIDraggableCamera>(offer.transform);
			offer.contentCamera.gameObject.AddComponent<ScrollableListViewport>();
			offer.gachaPackList.prefab = Part<StorePopupListItemController>(Asleep(root));
			offer.rewardPackList.prefab = Part<StorePopupListItemController>(Asleep(root));
		}
		GachaResultsPopupController results = controller.GetComponent<GachaResultsPopupController>();
		if (results != null)
		{
			// The rewards' list and its row, which plays its entry.
			results.rewardsTable = List<ScrollableList>(root, controller, typeof(GachaResultsListItemController), typeof(Animation));
			// A champion's card.
			results.championPrefab = Part<GachaResultsChampionListItemController>(Asleep(root));
		}
		CurrencyPurchasePopupController currency = controller.GetComponent<CurrencyPurchasePopupController>();
		if (currency != null)
		{
			// The offers' list and a row for each kind of offer: soft currency, hard currency and energy.
			currency.table = List<ScrollableList>(root, controller, typeof(CurrencyPurchasePopupSoftCurrencyController));
			currency.softCurrencyListItem = currency.table.listItemPrefab;
			CurrencyPurchasePopupHardCurrencyController pack = Part<CurrencyPurchasePopupHardCurrencyController>(Asleep(root));
			// The hard currency's row shows the bank's price.
			pack.priceLabels = new[] { Part<UILabel>(pack.transform) };
			currency.hardCurrencyListItem = pack.transform;
			currency.energyListItem = Part<CurrencyPurchasePopupSoftCurrencyController>(Asleep(root)).transform;
		}
	}

	static StoreController.OfferTable OfferTable(Transform parent, OfferCategory category)
	{
		StoreController.OfferTable table = new StoreController.OfferTable();
		table.container = Part<UITable>(parent).gameObject;
		table.newTag = Part<StoreNewTagController>(parent);
		table.newTag.offerCategory = category;
		return table;
	}

	/// <summary>
	/// A store offer's list item, as the store's tabs load it by the offer's asset name: a prefab whose proxy holds
	/// the item's script, for a daily offer or a store offer.
	/// </summary>
	static Object StoreItem(string path, Type type)
	{
		if (type != typeof(PrefabProxy) || !path.StartsWith("Store/") || ClientDataModel.current == null)
		{
			return null;
		}
		Func<BaseOfferDM, bool> named = o => o.baseAssetName != null && Path.ChangeExtension(o.baseAssetName, null) == path;
		Type script = ClientDataModel.current.dailyStoreDM.Values.Any(named) ? typeof(DailyStoreListItemController)
			: ClientDataModel.current.storeDM.Values.Any(named) ? typeof(NormalStoreListItemController) : null;
		if (script == null)
		{
			return null;
		}
		GameObject item = Prefab(Path.GetFileName(path));
		item.AddComponent<PrefabProxy>();
		item.AddComponent(script);
		return item;
	}
}
