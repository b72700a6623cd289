using System;
using System.IO;
using UnityEngine;
using Xunit;
using static ChampionJobsTests;

/// <summary>
/// The tower, inventory and how-to-get jobs as the player does them, set up as ChampionJobsTests
/// are: the shipped data model, the game online on the home screen against the server's stand-in,
/// the player's holdings set on the server and brought by a login.
/// </summary>
public class InventoryJobsTests : IDisposable
{
	const string XpItem = "XP_SMALL";
	const string RankXpItem = "RANKXP_SMALL";

	readonly string serverUrl = AppConfig.serverUrl;
	readonly bool skipTutorial = AppConfig.skipTutorial;
	readonly string player = Path.Combine(Path.GetTempPath(), "inventory-jobs-" + Guid.NewGuid().ToString("N"));

	public InventoryJobsTests()
	{
		Engine.Reset();
		// A program that starts holds no data model yet: the boot reads the shipped one.
		ClientDataModel.current = null;
		GoOnline(player);
		RegisterPopup<TowerDetailController>(SceneRegistry.TowerDetailScene, (popup, prefabs) =>
		{
			RelicSelectorController selector = new GameObject("RelicSelector", typeof(RelicSelectorController)).GetComponent<RelicSelectorController>();
			selector.transform.SetParent(popup.transform);
			selector.table = Table(selector.transform, prefabs, typeof(RelicSelectorRowController));
			selector.table.listItemPrefab.gameObject.AddComponent<UIDragCamera>();
			GameObject item = new GameObject("RelicItem", typeof(RelicSelectionItemController));
			item.transform.SetParent(prefabs);
			// The relic's picture: the tower relic's prefab (its script's base type is abstract).
			RelicPrefabSwitch picture = new GameObject("RelicPicture", typeof(RelicPrefabSwitch)).GetComponent<RelicPrefabSwitch>();
			picture.transform.SetParent(item.transform);
			picture.towerRelicProxy = picture.gameObject.AddComponent<TowerRelicPrefabController>();
			item.GetComponent<RelicSelectionItemController>().relicProxy = picture;
			selector.table.listItemPrefab.GetComponent<RelicSelectorRowController>().relicSelectorListItemPrefab = item;
			popup.relicSelectorController = selector;
		});
		RegisterPopup<InventoryDetailPopUpController>(SceneRegistry.InventoryDetailPopUpScene, (popup, prefabs) =>
		{
			popup.sellDialog = new GameObject("SellDialog", typeof(AnimatedSlideWithOffset), typeof(InventorySellController)).GetComponent<AnimatedSlideWithOffset>();
			popup.sellDialog.transform.SetParent(popup.transform);
		});
		RegisterPopup<HowToGetItemPopupController>(SceneRegistry.HowToGetItemPopupScene, (popup, prefabs) =>
		{
			popup.table = Table(popup.transform, prefabs, typeof(HowToGetItemPopupListItemController));
		});
		// The stage screen opens the mission's pre-battle popup (job 28's screen, whose prefab is art
		// beyond these jobs): its scene stays empty here, its model is what the job hands on.
		Engine.RegisterScene(SceneRegistry.PreBattlePopupScene.ToString(), root => { });
	}

	public void Dispose()
	{
		GameServer.Stop();
		AppConfig.serverUrl = serverUrl;
		AppConfig.skipTutorial = skipTutorial;
		Engine.Reset();
		Directory.Delete(player, true);
	}

	[Fact]
	public void ARelicChosenForATowerIsEquippedWhenTheTowerPopupCloses()
	{
		RelicInstance held = new RelicInstance("RL_DAMAGE", 1, 0);
		held.id = "RI_1";
		GameServer.profile.relics[held.id] = held;
		LogInAgain();
		bool changed = false;

		// The towers screen's light-side ranged tower; its empty relic slot opens the relic list.
		TowerDetailController tower = Show<TowerDetailController>(PopupDataModel.TowerDetailPopUp(TowerClass.RANGE, Faction.REBELS, () => changed = true));
		tower.OnRelicClicked();
		RelicSelectionItemController relic = null;
		Assert.True(Run(() => (relic = tower.GetComponentInChildren<RelicSelectionItemController>()) != null, 60));
		Assert.Equal(held.id, relic.relic.id);
		relic.OnSelectRelic();
		tower.relicSelectorController.SaveRelics();
		tower.OnLeftButton();

		Assert.True(Run(() => changed));
		RelicEquipSlot slot = Assert.Single(profile.GetTowerRelicByClass(TowerClass.RANGE, ForceSide.LIGHT_SIDE));
		Assert.Equal(held.id, slot.relicId);
		Assert.Empty(profile.GetTowerRelicByClass(TowerClass.RANGE, ForceSide.DARK_SIDE));
		Assert.True(profile.relics[held.id].equipped);
		Assert.Equal("T_RANGE1", profile.relics[held.id].owner);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ItemsSoldFromTheInventoryGiveTheirPriceInSoftCurrency()
	{
		GameServer.profile.currencies[XpItem] = 3;
		LogInAgain();
		int softCurrency = profile.softCurrencyAmount;
		InventoryItem gained = null;
		int listUpdates = 0;

		// The inventory's item opens its details; sell, one more, and sell.
		InventoryItemCurrency item = new InventoryItemCurrency(XpItem, InventoryController.InventoryItemType.CURRENCY, ClientDataModel.current.currenciesDM[XpItem]);
		InventoryDetailPopUpController detail = Show<InventoryDetailPopUpController>(new InventoryDetailPopUpController.Model
		{
			inventoryItem = item,
			scene = SceneRegistry.InventoryDetailPopUpScene,
			onListUpdated = () => listUpdates++,
			onItemSell = (sold, price) => gained = price,
			addDismissButton = true
		});
		detail.OnSellItem();
		InventorySellController sell = detail.sellDialog.GetComponent<InventorySellController>();
		sell.OnAddButton();
		sell.OnSellButton();

		Assert.True(Run(() => gained != null));
		Assert.Equal(1, listUpdates);
		Assert.Equal(1, item.amount);
		Assert.Equal(softCurrency + 2 * 10, profile.softCurrencyAmount);
		Assert.Equal(KnownCurrency.softCurrency.ToString(), gained.id);
		Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<InventoryDetailPopUpController>() == null, 120));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RankXpItemsUsedFromTheInventoryRaiseThePlayersRank()
	{
		GameServer.profile.currencies[RankXpItem] = 2;
		LogInAgain();
		int listUpdates = 0;

		// The inventory's item opens its details; use, one more, and use.
		InventoryItemCurrency item = new InventoryItemCurrency(RankXpItem, InventoryController.InventoryItemType.CURRENCY, ClientDataModel.current.currenciesDM[RankXpItem]);
		InventoryDetailPopUpController detail = Show<InventoryDetailPopUpController>(new InventoryDetailPopUpController.Model
		{
			inventoryItem = item,
			scene = SceneRegistry.InventoryDetailPopUpScene,
			onListUpdated = () => listUpdates++,
			addDismissButton = true
		});
		detail.OnUseItem();
		detail.usePlayerRankItemController.OnAddButton();
		detail.usePlayerRankItemController.OnUseButton();

		// The list is told once the rank bar has played; ranks start at 0, 100 and 300 points.
		Assert.True(Run(() => listUpdates == 1));
		Assert.Equal(200, profile.basicUserData.playerRankPoints);
		Assert.Equal(2, profile.playerRank);
		Assert.Equal(0, item.amount);
		Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<InventoryDetailPopUpController>() == null, 120));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HowToGetAnItemLeadsToTheMissionThatGivesItWithItsPreBattle()
	{
		// The tutorial's world won: the home's first world is open.
		MissionProgress won = new MissionProgress();
		won.id = "TUTORIA01";
		won.difficulty = 1;
		won.forceSide = ForceSide.LIGHT_SIDE;
		GameServer.profile.missions[won.id] = won;
		LogInAgain();

		HowToGetItemPopupController howTo = Show<HowToGetItemPopupController>(PopupDataModel.HowToGetItem(XpItem));
		HowToGetItemPopupListItemController row = null;
		Assert.True(Run(() => (row = howTo.GetComponentInChildren<HowToGetItemPopupListItemController>()) != null, 120));
		row.SendMessage("OnClick");

		Assert.True(Run(() => PopupManager.CurrentPopupDM is PreBattlePopupController.Model));
		StageSelectionController.Model stage = Assert.IsType<StageSelectionController.Model>(SceneTransitionManager.CurrentSceneDM);
		Assert.Equal("C01W01", stage.worldDM.id);
		PreBattlePopupController.Model preBattle = (PreBattlePopupController.Model)PopupManager.CurrentPopupDM;
		Assert.Equal("C01W01M01", preBattle.missionDM.id);
		Assert.Equal(1, preBattle.difficulty);
		Assert.Null(UnityEngine.Object.FindObjectOfType<HowToGetItemPopupController>());
		Assert.Empty(Engine.Exceptions);
	}
}
