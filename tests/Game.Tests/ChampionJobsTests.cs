using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using CurrentState = ChampionCollectionController.Structs.CurrentState;

/// <summary>
/// The champion screens' jobs as the player does them in the started game, from the home's
/// champions button: the player's holdings are set on the server and reach the game as a login
/// brings them; each job runs from its screen's button to the server and back to the profile the
/// screens show.
/// </summary>
public class ChampionJobsTests : StartedGame
{
	internal const string ChampionId = "HL0001";
	const string Badges = "HL0001_BADGE";
	const string XpItem = "XP_SMALL";

	/// <summary>
	/// The game logs in again (as when its session has expired): the login brings the player as the
	/// server holds it.
	/// </summary>
	static void LogInAgain()
	{
		SessionManager.instance.Connect();
		Assert.True(RunUntil(() => SessionManager.instance.connectedState == SessionManager.ConnectedState.Connected, 600));
	}

	/// <summary>
	/// The player, on the server, holds the champion at its first rarity.
	/// </summary>
	internal static ChampionInstance HoldTheChampion()
	{
		ChampionInstance champion = new ChampionInstance();
		champion.id = "CI_" + ChampionId;
		champion.championId = ChampionId;
		champion.rarityId = ChampionId + "_R1";
		champion.xp = 0;
		champion.luck = 0;
		champion.currentMaxLevel = 5;
		champion.unlockedPerks = new Dictionary<string, PerkList>();
		GameServer.profile.champions[champion.id] = champion;
		return champion;
	}

	/// <summary>
	/// From home, the champions' collection, as its button opens it.
	/// </summary>
	static ChampionCollectionSceneController OpenTheCollection()
	{
		Find<MainMenuController>().OnChampionsCollectionButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionCollectionScene), 600));
		return Find<ChampionCollectionSceneController>();
	}

	/// <summary>
	/// The collection's slot of the champion, tapped: its details popup, slid in.
	/// </summary>
	static ChampionCollectionDetailsPopUpController TapTheChampion()
	{
		ChampionCollectionListItemDetailsController slot = null;
		Assert.True(RunUntil(() => (slot = UnityEngine.Object.FindObjectsOfType<ChampionCollectionListItemDetailsController>()
			.FirstOrDefault(s => s.championInfo != null && s.championInfo.championDM.id == ChampionId)) != null, 60));
		slot.heroClickButton.SendMessage("OnClick");
		return SlidIn<ChampionCollectionDetailsPopUpController>();
	}

	/// <summary>
	/// From home, the held champion's perk tree of its first rarity, as the collection's details, the
	/// perks screen and its rarity's item open it.
	/// </summary>
	static PerkTreePopUpController OpenThePerkTree(out ChampionPerksController perks)
	{
		OpenTheCollection();
		TapTheChampion().OnChampionPerksButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionPerksScene), 600));
		perks = Find<ChampionPerksController>();
		// The first rarity is the champion's, the second the next to unlock, a third none.
		Assert.True(perks.rarityPerksItems[0].unlockedContainer.activeSelf);
		Assert.True(perks.rarityPerksItems[1].lockedContainer.activeSelf);
		Assert.True(perks.rarityPerksItems[2].comingSoonContainer.activeSelf);
		perks.rarityPerksItems[0].OnUnlockedClick();
		return SlidIn<PerkTreePopUpController>();
	}

	/// <summary>
	/// Whether the collection's row shows these champions in its slots, in this order (null for a
	/// slot left empty).
	/// </summary>
	static bool Shows(params string[] champions)
	{
		ChampionCollectionListItemController row = UnityEngine.Object.FindObjectOfType<ChampionCollectionListItemController>();
		return row != null && row.items.Select(i => i.mainContainer.activeSelf ? i.championInfo.championDM.id : null).SequenceEqual(champions);
	}

	[Fact]
	public void AChampionIsHiredFromTheCollectionWithItsBadgesThenPromotedAndItsLuckRaised()
	{
		StartGame();
		// Hiring costs 10 badges, the promotion 20, a luck raise 5.
		GameServer.profile.currencies[Badges] = 35;
		LogInAgain();
		int champions = ClientDataModel.current.championsDM.Count;

		// The collection lists every champion, none held; the champion's slot opens its details.
		ChampionCollectionSceneController collection = OpenTheCollection();
		Assert.Equal("0/" + champions, collection.heroCounter.text);
		ChampionCollectionDetailsPopUpController details = TapTheChampion();
		Assert.Equal(CurrentState.ReadyToHire, details.currentState);
		details.OnHireButton();

		Assert.True(RunUntil(() => Shown(SceneRegistry.GachaChampionResultsScene), 600));
		ChampionInstance champion = Assert.Single(profile.champions.Values);
		Assert.Equal(ChampionId, champion.championId);
		Assert.Equal(1, champion.rarityLevel);
		Assert.Equal(25, profile.currencies[Badges]);

		// Back in the collection, the hired champion's details: promoted to its second and last
		// rarity, then its luck raised.
		Find<GachaChampionResultsController>().OnContinueButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.ChampionCollectionScene), 600));
		details = SlidIn<ChampionCollectionDetailsPopUpController>();
		Assert.Equal("1/" + champions, Find<ChampionCollectionSceneController>().heroCounter.text);
		Assert.Equal(CurrentState.ReadyToPromote, details.currentState);
		details.OnPromoteButton();
		Assert.True(RunUntil(() => details.currentState == CurrentState.Full, 600));
		Assert.Equal(2, profile.champions[champion.id].rarityLevel);
		Assert.Equal(10, profile.champions[champion.id].currentMaxLevel);
		Assert.Equal(5, profile.currencies[Badges]);

		// The promotion's effect holds the input until it ends.
		Assert.True(RunUntil(() => !UICamera.IsBlockingInput(), 120));
		details.OnIncreaseLuckNormalButton();
		Assert.True(RunUntil(() => details.heroStatsContent.luckIncreasedIcon.activeSelf, 600));
		Assert.Equal(0.05f, profile.champions[champion.id].luck);
		Assert.Same(profile.champions[champion.id], details.popUpModel.currentHero.championInstance);
		Assert.Equal(0, profile.currencies[Badges]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheChampionsBadgesHowToGetLeadsToTheStoreOfferThatGivesThem()
	{
		StartGame();
		OpenTheCollection();
		TapTheChampion().OnHowToGetButton();
		SlidIn<HowToGetItemPopupController>();
		HowToGetItemPopupListItemController row = null;
		Assert.True(RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<HowToGetItemPopupListItemController>().FirstOrDefault(r => r.store.gameObject.activeSelf)) != null, 120));

		// The store's row, tapped: the store, on that offer's tab, to open the offer.
		row.SendMessage("OnClick");
		Assert.True(RunUntil(() => Shown(SceneRegistry.StoreScene), 600));
		StoreController.Model store = Assert.IsType<StoreController.Model>(SceneTransitionManager.CurrentSceneDM);
		StoreOfferDM offer = ClientDataModel.current.storeDM[store.openOfferId];
		Assert.Contains(ClientDataModel.current.storeRewardsDM[offer.rewardSetId].rewardItems, r => r.rewardId == Badges);
		Assert.Equal(offer.offerCategory, store.category);
		Assert.Null(UnityEngine.Object.FindObjectOfType<HowToGetItemPopupController>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCollectionsSortButtonGoesThroughItsSortsAndBackToTheFirst()
	{
		StartGame();
		ChampionCollectionSceneController collection = OpenTheCollection();
		// No champion has a notification: the sort by them is left out. The first sort, by hire
		// then name, lists both champions on a row, a slot left empty.
		Assert.DoesNotContain(collection.sortConfigs, c => c.name == "heroCollectionSort_notification");
		Assert.True(RunUntil(() => Shows("HD0001", "HL0001", null), 60));

		// By side: the light side's first.
		collection.OnSortButton();
		Assert.Equal(AppLocalization.instance.Get(collection.sortConfigs[1].name), collection.sortLabel.text);
		Assert.True(RunUntil(() => Shows("HL0001", "HD0001", null), 60));
		collection.OnSortButton();
		Assert.Equal(AppLocalization.instance.Get(collection.sortConfigs[0].name), collection.sortLabel.text);
		Assert.True(RunUntil(() => Shows("HD0001", "HL0001", null), 60));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASortChosenWhileAChampionAwaitsItsPromotionGivesWayToTheFirstOnceThePromotionEndsTheNotifications()
	{
		StartGame();
		// The champion can be promoted, with too little soft currency for a perk: its only notification.
		HoldTheChampion();
		GameServer.profile.currencies[Badges] = 20;
		GameServer.profile.currencies[KnownCurrency.softCurrency.ToString()] = 99;
		LogInAgain();
		// The sort by notifications is there; the player goes on to the last sort.
		ChampionCollectionSceneController collection = OpenTheCollection();
		Assert.Equal(3, collection.sortConfigs.Count);
		collection.OnSortButton();
		collection.OnSortButton();

		ChampionCollectionDetailsPopUpController details = TapTheChampion();
		details.OnPromoteButton();
		Assert.True(RunUntil(() => details.currentState == CurrentState.Full && !UICamera.IsBlockingInput(), 600));
		Assert.DoesNotContain(collection.sortConfigs, c => c.name == "heroCollectionSort_notification");
		Assert.Equal(AppLocalization.instance.Get(collection.sortConfigs[0].name), collection.sortLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDetailsBadgesInfoOpenedOverNoOtherPanelLeavesTheCloseButtonClosingThePopup()
	{
		StartGame();
		OpenTheCollection();
		ChampionCollectionDetailsPopUpController details = TapTheChampion();
		details.OpenChampionBadgesInfo();
		Assert.True(RunUntil(() => details.championBadgesContent.modal.currentState == AnimatedSlideWithOffset.CurrentState.End, 120));

		details.CloseEverything();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 300));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APerkIsBoughtForItsPriceAndTheTreeShowsItUnlocked()
	{
		StartGame();
		HoldTheChampion();
		LogInAgain();
		ChampionInstance champion = profile.champions["CI_" + ChampionId];
		int softCurrency = profile.softCurrencyAmount;
		ChampionPerksController perks;

		// The tree's row holds the rarity's one perk, not yet bought; the player taps it, then buy.
		PerkTreePopUpController tree = OpenThePerkTree(out perks);
		PerkRowItemController row = Find<PerkRowItemController>();
		PerkDM perk = ClientDataModel.current.perksDM["P_ARMOR"];
		Assert.Equal(perk.id, row.leftPerkItemController.perkId);
		Assert.False(row.rightPerkItemController.gameObject.activeSelf);
		Assert.True(row.leftPerkItemController.notBoughtIcon.activeSelf);
		row.leftPerkItemController.OnButtonClick();
		PerkDescriptionPanelController panel = tree.perkDescriptionPanelController;
		Assert.True(panel.buyButton.isEnabled);
		panel.OnBuyButton();

		Assert.True(RunUntil(() => row.leftPerkItemController.boughtIcon.activeSelf, 600));
		Assert.True(profile.champions[champion.id].IsPerkUnlocked(perk, champion.championRarityDM));
		Assert.Equal(softCurrency - 100, profile.softCurrencyAmount);
		Assert.False(panel.buyButton.gameObject.activeSelf);
		Assert.Equal(1f, perks.rarityPerksItems[0].unlockedBar.fillAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APerkThePlayerCannotPayForOffersSoftCurrencyAndStaysLocked()
	{
		StartGame();
		ChampionInstance champion = HoldTheChampion();
		GameServer.profile.currencies[KnownCurrency.softCurrency.ToString()] = 99;
		LogInAgain();
		int updates = 0;
		UserProfileManager.instance.Updated += p => updates++;
		ChampionPerksController perks;

		PerkTreePopUpController tree = OpenThePerkTree(out perks);
		PerkDM perk = ClientDataModel.current.perksDM["P_ARMOR"];
		Find<PerkRowItemController>().leftPerkItemController.OnButtonClick();
		tree.perkDescriptionPanelController.OnBuyButton();

		// Short of the price: no call; the player is told, and the OK offers soft currency.
		Assert.False(RunUntil(() => updates > 0, 60));
		Assert.False(GameServer.profile.champions[champion.id].IsPerkUnlocked(perk, champion.championRarityDM));
		Assert.True(tree.perkDescriptionPanelController.buyButton.isEnabled);
		PopupDataModel notEnough = PopupManager.CurrentPopupDM;
		Assert.Equal(AppLocalization.instance.Get("Popup_NotEnoughSoftCurrency_title"), notEnough.title);
		notEnough.rightAction();
		CurrencyPurchasePopupController.Model offer = Assert.IsType<CurrencyPurchasePopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(OfferCategory.SOFT_CURRENCY, offer.offerCategory);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void XpItemsUsedOnAChampionAreSentWhenThePopupClosesAndTheChampionKeepsTheirXp()
	{
		StartGame();
		HoldTheChampion();
		GameServer.profile.currencies[XpItem] = 3;
		LogInAgain();
		int updates = 0;
		UserProfileManager.instance.Updated += p => updates++;

		// The champion's details open the xp items the player holds; one is used twice.
		OpenTheCollection();
		TapTheChampion().ShowItemUsePopUp();
		UseXpItemsPopUpController popup = SlidIn<UseXpItemsPopUpController>();
		UseItemListItemController item = Find<UseItemListItemController>();
		Assert.Equal("3", item.amountLabel.text);
		item.OnItemUse();
		item.OnItemUse();
		Assert.True(RunUntil(() => profile.currencies[XpItem] == 1, 60));
		Assert.Equal(0, updates);

		// Closing sends the uses; the champion keeps the xp the server gives: 50 an item, level 2.
		popup.OnDismissButton();
		Assert.True(RunUntil(() => updates == 1, 600));
		ChampionInstance champion = profile.champions["CI_" + ChampionId];
		Assert.Equal(100, champion.xp);
		Assert.Equal(2, champion.level);
		Assert.Equal(1, profile.currencies[XpItem]);
		Assert.Empty(Engine.Exceptions);
	}
}
