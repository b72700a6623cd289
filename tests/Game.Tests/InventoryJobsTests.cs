using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tower, inventory and how-to-get jobs as the player does them: the game started as the host
/// starts it, the player's holdings set on the server and brought by the game's next start, each
/// screen opened from the home by its button.
/// </summary>
public class InventoryJobsTests : StartedGame
{
	const string XpItem = "XP_SMALL";
	const string RankXpItem = "RANKXP_SMALL";
	const string Relic = "RL_DAMAGE";

	[Fact]
	public void ARelicChosenForATowerIsEquippedWhenTheTowerPopupCloses()
	{
		StartGame();
		RelicInstance held = HeldOnTheServer();
		RestartGame();

		// The towers screen's light-side ranged tower; its relic slot opens the relic list.
		Find<MainMenuController>().OnTowersButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.TowersScene), 600));
		Find<TowersSceneController>().iconsLS.Single(i => i.towerClass == TowerClass.RANGE).OnTowerClicked();
		TowerDetailController tower = Find<TowerDetailController>();
		Press(tower, t => t.OnRelicClicked());
		RelicSelectionItemController relic = Find<RelicSelectionItemController>();
		Assert.Equal(held.id, relic.relic.id);
		relic.OnSelectRelic();
		tower.relicSelectorController.SaveRelics();
		Assert.True(tower.relicSlots[0].equipped);
		tower.OnLeftButton();

		Assert.True(RunUntil(() => profile.relics[held.id].owner != null && Find<TowersSceneController>() != null && PopupManager.PopupCount == 0, 600));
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
		StartGame();
		GameServer.profile.currencies[XpItem] = 3;
		RestartGame();
		int softCurrency = profile.softCurrencyAmount;

		// The inventory's item opens its details; sell, one more, and sell.
		InventoryItemController item = OpenInventory(XpItem);
		item.OnItemClicked();
		InventoryDetailPopUpController detail = Find<InventoryDetailPopUpController>();
		Press(detail, d => d.OnSellItem());
		InventorySellController sell = detail.sellDialog.GetComponent<InventorySellController>();
		sell.OnAddButton();
		sell.OnSellButton();

		// The popup closes and the inventory shows what is left.
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<InventoryDetailPopUpController>() == null, 600));
		Assert.Equal(softCurrency + 2 * 10, profile.softCurrencyAmount);
		Assert.Equal("1", Cell(XpItem).amountLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnEquippedRelicsSaleCancelledAtItsWarningSellsNothingAndGoesBackToItsDetails()
	{
		StartGame();
		RelicInstance held = HeldOnTheServer();
		GameServer.profile.towers[ForceSide.LIGHT_SIDE].towers.Single(t => t.id == TowerClass.RANGE).relics = new[] { new RelicEquipSlot { relicId = held.id } };
		RestartGame();
		int softCurrency = profile.softCurrencyAmount;

		// The relic's details, sell, and the equipped relic's warning cancelled.
		OpenInventory(Relic).OnItemClicked();
		InventoryDetailPopUpController detail = Find<InventoryDetailPopUpController>();
		Press(detail, d => d.OnSellItem());
		detail.sellDialog.GetComponent<InventorySellController>().OnSellButton();
		Press(GenericPopup(), p => p.OnLeftButton());

		Assert.True(RunUntil(() => PopupManager.PopupCount == 1 && !LoadingPopupManager.ShouldBlockInput, 600));
		Assert.True(RunUntil(() => detail.sellDialog.currentState == AnimatedSlideWithOffset.CurrentState.Start && !detail.sellDialog.onTransition, 120));
		Assert.Same(detail, UnityEngine.Object.FindObjectOfType<InventoryDetailPopUpController>());
		Assert.True(profile.relics[held.id].equipped);
		Assert.True(GameServer.profile.relics.ContainsKey(held.id));
		Assert.Equal(softCurrency, profile.softCurrencyAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RankXpItemsUsedFromTheInventoryRaiseThePlayersRank()
	{
		StartGame();
		GameServer.profile.currencies[RankXpItem] = 2;
		RestartGame();

		// The inventory's item opens its details; use, one more, and use.
		OpenInventory(RankXpItem).OnItemClicked();
		InventoryDetailPopUpController detail = Find<InventoryDetailPopUpController>();
		Press(detail, d => d.OnUseItem());
		detail.usePlayerRankItemController.OnAddButton();
		detail.usePlayerRankItemController.OnUseButton();

		// The popup closes once the rank bar has played; ranks start at 0, 100 and 300 points.
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<InventoryDetailPopUpController>() == null, 600));
		Assert.Equal(200, profile.basicUserData.playerRankPoints);
		Assert.Equal(2, profile.playerRank);
		Assert.Equal("0", Cell(RankXpItem).amountLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HowToGetAnItemLeadsToTheMissionThatGivesItWithItsPreBattle()
	{
		StartGame();
		GameServer.profile.currencies[XpItem] = 1;
		RestartGame();

		// The item's details lead to where it is got: a row for the mission that gives it.
		OpenInventory(XpItem).OnItemClicked();
		Press(Find<InventoryDetailPopUpController>(), d => d.OnHowToGetButton());
		HowToGetItemPopupController howTo = Find<HowToGetItemPopupController>();
		HowToGetItemPopupListItemController row = Find<HowToGetItemPopupListItemController>();
		Assert.True(row.mission.gameObject.activeSelf);
		row.SendMessage("OnClick");

		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM is PreBattlePopupController.Model, 600));
		StageSelectionController.Model stage = Assert.IsType<StageSelectionController.Model>(SceneTransitionManager.CurrentSceneDM);
		Assert.Equal("C01W01", stage.worldDM.id);
		PreBattlePopupController.Model preBattle = (PreBattlePopupController.Model)PopupManager.CurrentPopupDM;
		Assert.Equal("C01W01M01", preBattle.missionDM.id);
		Assert.Equal(1, preBattle.difficulty);
		Assert.Null(UnityEngine.Object.FindObjectOfType<HowToGetItemPopupController>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<InventoryDetailPopUpController>());
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// On the server, the player holds a relic, on no tower yet.
	/// </summary>
	static RelicInstance HeldOnTheServer()
	{
		RelicInstance held = new RelicInstance(Relic, 1, 0);
		held.id = "RI_1";
		GameServer.profile.relics[held.id] = held;
		return held;
	}

	/// <summary>
	/// Opens the inventory from the home's button: the item's cell, once its list shows it.
	/// </summary>
	static InventoryItemController OpenInventory(string itemId)
	{
		Find<MainMenuController>().OnInventoryButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.InventoryScene), 600));
		InventoryItemController cell = null;
		Assert.True(RunUntil(() => (cell = Cell(itemId)) != null, 60));
		return cell;
	}

	/// <summary>
	/// The inventory's cell that shows the item (a currency, or a relic by its definition), if any.
	/// </summary>
	static InventoryItemController Cell(string itemId)
	{
		string name = ClientDataModel.current.currenciesDM.ContainsKey(itemId) ? ClientDataModel.current.currenciesDM[itemId].name : ClientDataModel.current.relicsDM[itemId].name;
		return UnityEngine.Object.FindObjectsOfType<InventoryItemController>().FirstOrDefault(c => c.nameLabel.text == name);
	}
}
