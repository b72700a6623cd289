using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LCD.Bank;
using UnityEngine;
using Xunit;

/// <summary>
/// The store's jobs, and the revive after a lost mission, on the shipped data model with the
/// server's stand-in: the game boots, goes online and reaches the home screen, whose buttons and
/// banners lead on, through the host's scenes and its offers' list items. The banners' list, a
/// mission's map and a champion's model are art packed here (a prefab each, with its script).
/// </summary>
public class StoreJobsTests : StartedGame
{
	const string BadgePack = "SO_BADGES";
	const string DailyOffer = "DO_DAILY";
	const string Badge = "HL0001_BADGE";
	// The hero tab's offer of the light side's champion, and its price in the hard currency.
	const string ChampionOffer = "SO_HIRE_HL0001";
	const string Champion = "HL0001";
	const int ChampionPrice = 40;
	// The badge pack's prices, its badges, and the price of the daily offer's cooldown skip.
	const int AscPrice = 30;
	const int SoftPrice = 300;
	const int Badges = 10;
	const int SkipPrice = 50;
	// The soft currency pack's amount and its price in the hard currency.
	const int ScrapsPack = 500;
	const int ScrapsPrice = 20;
	// The first world's light-side mission, and its revive: lives given back for its price.
	const string Mission = "C01W01M01";
	const int RevivePrice = 10;
	const int ReviveLives = 3;
	const string News = "https://example.com/news";
	static readonly string Asc = KnownCurrency.asc.ToString();
	static readonly string Soft = KnownCurrency.softCurrency.ToString();

	public StoreJobsTests()
	{
		StartGame();
	}

	[Fact]
	public void TheStoreListsTheDataModelsOffersOnTheirTabs()
	{
		StoreController store = OpenStore();
		// The special tab holds the badge pack and the daily offer, in their sort order; the soft
		// currency pack belongs to the currency purchase popup.
		StoreListItemController[] special = Items(store.specialTable);
		Assert.Equal(new[] { BadgePack, DailyOffer }, special.Select(i => i.offerDM.baseId));
		Assert.IsType<NormalStoreListItemController>(special[0]);
		Assert.IsType<DailyStoreListItemController>(special[1]);
		Assert.Equal(new[] { ChampionOffer, "SO_HL0001" }, Items(store.heroTable).Select(i => i.offerDM.baseId));
		Assert.Empty(Items(store.itemTable));

		// The special tab's button, on the tab the store opens with, shows its table; the hero tab's
		// button shows its table alone.
		store.OnSpecialButton();
		Assert.True(store.specialTable.camera.gameObject.activeSelf);
		store.OnHeroButton();
		Assert.True(store.heroTable.camera.gameObject.activeSelf);
		Assert.False(store.specialTable.camera.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnOfferBoughtWithTheHardCurrencyTakesItsPriceGivesItsRewardsAndShowsThePods()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		int asc = WalletBalance();
		StoreController store = OpenStore();

		// The player taps the pack, its popup's main price (the hard currency) and the confirmation.
		Items(store.specialTable)[0].OnClickAction();
		SlidIn<StorePopupController>().OnRightButton();
		SlidIn<PurchaseConfirmationPopupController>().OnRightButton();

		Assert.True(RunUntil(() => SceneTransitionManager.CurrentSceneDM is GachaAnimationController.Model, 600));
		GachaAnimationController.Model pods = (GachaAnimationController.Model)SceneTransitionManager.CurrentSceneDM;
		Assert.Equal(SceneRegistry.StoreScene, pods.previousScene);
		RewardItem reward = Assert.Single(pods.storeModel.gachaResultsModel.rewards);
		Assert.Equal(Badge, reward.rewardId);
		Assert.Equal(Badges, reward.rewardAmount);
		Assert.Equal(asc - AscPrice, profile.hardCurrentyAmount);
		Assert.Equal(Badges, profile.currencies[Badge]);
		Assert.Equal(asc - AscPrice, GameServer.profile.currencies[Asc]);

		// The pods open, and the store comes back with the results: a row for the badges.
		GachaResultsListItemController row = Assert.Single(Results<GachaResultsListItemController>());
		Assert.Equal(Badges.ToString(), row.rewardAmountLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnOfferBoughtWithAnotherCurrencyIsPaidFromTheProfileAndTooLittleOfItShowsItsPurchasePopup()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		int asc = WalletBalance();
		int soft = profile.softCurrencyAmount;
		StoreController store = OpenStore();

		// The pack's popup lists its reward; its second price is the soft currency's.
		Items(store.specialTable)[0].OnClickAction();
		StorePopupController popup = SlidIn<StorePopupController>();
		Assert.EndsWith("x" + Badges, Assert.Single(popup.GetComponentsInChildren<StorePopupListItemController>()).rewardLabel.text);
		popup.OnLeftButton();
		SlidIn<PurchaseConfirmationPopupController>().OnRightButton();
		Assert.Single(Results<GachaResultsListItemController>());
		Assert.Equal(soft - SoftPrice, profile.softCurrencyAmount);
		Assert.Equal(Badges, profile.currencies[Badge]);
		Assert.Equal(asc, profile.hardCurrentyAmount);

		// One short of the price: nothing is bought, and the not-enough popup leads to the soft
		// currency's purchase popup, whose pack is bought with the hard currency.
		profile.softCurrencyAmount = SoftPrice - 1;
		store = ShownStore();
		Items(store.specialTable)[0].OnClickAction();
		SlidIn<StorePopupController>().OnLeftButton();
		SlidIn<PurchaseConfirmationPopupController>().OnRightButton();
		SlidIn<PopupController>().OnRightButton();
		CurrencyPurchasePopupController purchase = SlidIn<CurrencyPurchasePopupController>();
		Assert.Equal(OfferCategory.SOFT_CURRENCY, ((CurrencyPurchasePopupController.Model)PopupManager.CurrentPopupDM).offerCategory);
		Assert.Equal(soft - SoftPrice, GameServer.profile.currencies[Soft]);
		Assert.Equal(Badges, GameServer.profile.currencies[Badge]);
		CurrencyPurchasePopupListItemController scraps = Row<CurrencyPurchasePopupSoftCurrencyController>(purchase);
		scraps.OnClickAction();
		SlidIn<PurchaseConfirmationPopupController>().OnRightButton();
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<CurrencyPurchasePopupController>() == null, 600));
		// The profile comes back as the server holds it.
		Assert.Equal(soft - SoftPrice + ScrapsPack, profile.softCurrencyAmount);
		Assert.Equal(asc - ScrapsPrice, profile.hardCurrentyAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADailyOffersCooldownIsSkippedForItsPrice()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		StoreController store = OpenStore();
		// The free offer taken: it cools down for a day.
		Items(store.specialTable)[1].OnClickAction();
		SlidIn<StorePopupController>().OnRightButton();
		SlidIn<PurchaseConfirmationPopupController>().OnRightButton();
		Assert.Single(Results<GachaResultsListItemController>());
		int soft = profile.softCurrencyAmount;

		store = ShownStore();
		Items(store.specialTable)[1].OnClickAction();
		StorePopupController popup = SlidIn<StorePopupController>();
		Assert.True(popup.timerContainer.activeSelf);
		Assert.False(popup.rightButton.activeSelf);
		popup.OnTimerButton();
		PurchaseConfirmationPopupController confirm = SlidIn<PurchaseConfirmationPopupController>();
		Assert.Equal(Soft, ((PurchaseConfirmationPopupController.Model)PopupManager.CurrentPopupDM).currencyId);
		Assert.Equal(SkipPrice, ((PurchaseConfirmationPopupController.Model)PopupManager.CurrentPopupDM).amount);
		confirm.OnRightButton();

		// The offer can be taken again.
		Assert.True(RunUntil(() => popup.rightButton.activeSelf, 600));
		Assert.False(popup.timerContainer.activeSelf);
		Assert.Equal(soft - SkipPrice, profile.softCurrencyAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AChampionBoughtIsRevealedAndBoughtAgainIsRevealedAsItsBadges()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		int asc = WalletBalance();
		int badges = profile.currencies.ContainsKey(Badge) ? profile.currencies[Badge] : 0;
		ChampionDM champion = ClientDataModel.current.championsDM[Champion];

		// After the pods, the champion's reveal; the results show its card.
		OpenStore();
		BuyChampion();
		GachaChampionResultsController reveal = Revealed<GachaChampionResultsController>();
		Assert.Equal(champion.name, reveal.nameLabel.text);
		reveal.OnContinueButton();
		Assert.Single(Results<GachaResultsChampionListItemController>());
		Assert.Single(profile.champions.Values, c => c.championId == Champion);
		Assert.Equal(asc - ChampionPrice, profile.hardCurrentyAmount);

		// Held already, it comes as its badges.
		BuyChampion();
		GachaBadgeResultsController duplicate = Revealed<GachaBadgeResultsController>();
		Assert.Equal(champion.duplicateConversionBadges.ToString(), duplicate.quantityLabel.text);
		duplicate.OnBackButton();
		Assert.Empty(Results<GachaResultsChampionListItemController>());
		Assert.Single(profile.champions.Values, c => c.championId == Champion);
		Assert.Equal(badges + champion.duplicateConversionBadges, profile.currencies[Badge]);
		Assert.Equal(asc - 2 * ChampionPrice, profile.hardCurrentyAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APlayerShortOfTheHardCurrencyIsShownTheBanksPacksWhichStayUnpaidUnlessHePays()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		const int held = ChampionPrice - 1;
		const int paid = held + 100;
		profile.hardCurrentyAmount = held;
		int reports = CreditReports();

		// The not-enough notice leads to the hard currency's packs, one for each of the bank's bundles.
		OpenStore();
		BuyChampion();
		SlidIn<PopupController>().OnRightButton();
		CurrencyPurchasePopupController purchase = SlidIn<CurrencyPurchasePopupController>();
		Assert.True(RunUntil(() => purchase.table.GetListItemInstances().Count == 2, 24));
		CurrencyPurchasePopupHardCurrencyController pack = purchase.table.GetListItemInstances()[0].GetComponent<CurrencyPurchasePopupHardCurrencyController>();
		Assert.Equal("$0.99", pack.priceLabels[0].text);

		// The store answers unpaid: nothing changes and the popup stays.
		pack.OnClickAction();
		Engine.RunFrames(30);
		Assert.Equal(held, profile.hardCurrentyAmount);
		Assert.Equal(reports, CreditReports());
		Assert.False(LoadingPopupManager.ShouldBlockInput);
		Assert.Same(purchase, SlidIn<CurrencyPurchasePopupController>());

		// Paid, the wallet's balance is the player's, and the popup closes.
		VCBundle.TestHook_CompleteNextPurchase(paid);
		pack.OnClickAction();
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<CurrencyPurchasePopupController>() == null, 600));
		Assert.Equal(paid, profile.hardCurrentyAmount);
		Assert.Equal(reports + 1, CreditReports());
		Assert.False(LoadingPopupManager.ShouldBlockInput);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheHomesBannersOpenTheCurrencysPurchasePopupTheirWebPageAndTheStoresTab()
	{
		// In their order: the store's special tab, the hard currency, the news page.
		Banner(1).SendMessage("OnClick");
		CurrencyPurchasePopupController.Model purchase = Assert.IsType<CurrencyPurchasePopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(OfferCategory.HARD_CURRENCY, purchase.offerCategory);
		SlidIn<CurrencyPurchasePopupController>().OnDismissButton();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 600));

		Banner(2).SendMessage("OnClick");
		Assert.True(RunUntil(() => Shown(SceneRegistry.WebViewScene), 600));
		Assert.Equal(News, Assert.IsType<WebViewController.Model>(SceneTransitionManager.CurrentSceneDM).url);
		Assert.Equal(News, Application.lastOpenedURL);
		UnityEngine.Object.FindObjectOfType<WebViewController>().OnBackButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));

		Banner(0).SendMessage("OnClick");
		Assert.True(RunUntil(() => Shown(SceneRegistry.StoreScene), 600));
		Assert.Equal(OfferCategory.SPECIAL, Assert.IsType<StoreController.Model>(SceneTransitionManager.CurrentSceneDM).category);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ALostMissionIsRevivedForTheHardCurrencyWithTheRevivesLives()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		int asc = WalletBalance();
		EscapeRuleBook rules = StartBattle();

		// As the rule book calls it once the lives have run out.
		MiniGameManager.instance.GameFinished(MissionResult.LOSE);
		SlidIn<RevivePopupController>().OnRightButton();

		Assert.True(RunUntil(() => rules.currentLives == ReviveLives, 600));
		Assert.True(RunUntil(() => !MiniGameRealTime.instance.isInPause, 600));
		Assert.Equal(asc - RevivePrice, profile.hardCurrentyAmount);
		Assert.Equal(asc - RevivePrice, GameServer.profile.currencies[Asc]);
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ARevivePlayerShortOfItsPriceIsShownTheCurrencysPurchasePopupForWhatHeLacks()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		const int lacking = 4;
		profile.hardCurrentyAmount = RevivePrice - lacking;
		StartBattle();

		MiniGameManager.instance.GameFinished(MissionResult.LOSE);
		SlidIn<RevivePopupController>().OnRightButton();
		// The not-enough notice first, then the purchase popup for the shortfall.
		SlidIn<PopupController>().OnRightButton();

		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM is CurrencyPurchasePopupController.Model, 600));
		CurrencyPurchasePopupController.Model purchase = (CurrencyPurchasePopupController.Model)PopupManager.CurrentPopupDM;
		Assert.Equal(OfferCategory.HARD_CURRENCY, purchase.offerCategory);
		Assert.Equal(lacking, purchase.minAmount);
		SlidIn<CurrencyPurchasePopupController>();
		Assert.Equal(RevivePrice - lacking, profile.hardCurrentyAmount);
		Assert.Equal(Player.StartingHardCurrency, GameServer.profile.currencies[Asc]);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Starts the first world's light-side mission, as the stage screen does, with a champion in
	/// the player's deck (a mission needs one), and waits for the battle's champion.
	/// </summary>
	static EscapeRuleBook StartBattle()
	{
		UserProfileManager.instance.UpdateUserProfile(new UserProfile
		{
			champions = new Dictionary<string, ChampionInstance>
			{
				{ "C1", new ChampionInstance { id = "C1", championId = "HL0001", rarityId = "HL0001_R1", currentMaxLevel = 5, unlockedPerks = new Dictionary<string, PerkList>() } }
			},
			decks = new HeroDecks { lightSide = new[] { "C1" }, darkSide = new string[0] }
		});

		BattleTests.StartBattle(Mission);
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<HeroEntity>() != null, 240));
		return (EscapeRuleBook)MiniGameManager.instance.ruleBook;
	}

	/// <summary>
	/// The home screen's banner at a place of its list, once the list has its items.
	/// </summary>
	static GameObject Banner(int index)
	{
		ScrollableList list = UnityEngine.Object.FindObjectOfType<PromoBannerListController>().table;
		Assert.True(RunUntil(() => list.GetListItemInstances().Count > index, 600));
		return list.GetListItemInstances()[index].gameObject;
	}

	/// <summary>
	/// The game keeps the hard currency's balance itself, as the platform's wallet gives it, and the
	/// server takes prices from the wallet (the stand-in's is not reachable): here a hundred, on both sides.
	/// </summary>
	static int WalletBalance()
	{
		const int balance = 100;
		GameServer.profile.currencies[Asc] = balance;
		UserProfileManager.instance.userProfile.hardCurrentyAmount = balance;
		return balance;
	}

	/// <summary>
	/// Opens the store from the home screen's button.
	/// </summary>
	static StoreController OpenStore()
	{
		UnityEngine.Object.FindObjectOfType<MainMenuController>().OnStoreButton();
		return ShownStore();
	}

	/// <summary>
	/// Waits for the store and its tables.
	/// </summary>
	static StoreController ShownStore()
	{
		Assert.True(RunUntil(() => SceneTransitionManager.CurrentSceneDM is StoreController.Model && !SceneTransitionManager.isInTransition, 120));
		StoreController store = UnityEngine.Object.FindObjectOfType<StoreController>();
		// One item a frame.
		RunUntil(() => Items(store.specialTable).Length == 2, 12);
		return store;
	}

	/// <summary>
	/// Buys the champion from the store's hero tab for the hard currency.
	/// </summary>
	static void BuyChampion()
	{
		StoreController store = ShownStore();
		store.OnHeroButton();
		Items(store.heroTable)[0].OnClickAction();
		SlidIn<StorePopupController>().OnRightButton();
		SlidIn<PurchaseConfirmationPopupController>().OnRightButton();
	}

	/// <summary>
	/// Waits for a reveal after the pods.
	/// </summary>
	static T Revealed<T>() where T : SceneController
	{
		T reveal = null;
		Assert.True(RunUntil(() => (reveal = UnityEngine.Object.FindObjectOfType<T>()) != null && !SceneTransitionManager.isInTransition, 600));
		return reveal;
	}

	static int CreditReports()
	{
		return LCD.LCDSDK.PendingEvents.Count(e => e.eventId == "BUYCREDITS");
	}

	/// <summary>
	/// Waits for the store to come back from the pods with the purchase's results, and closes them: their rows
	/// (or, of T, their champions' cards).
	/// </summary>
	static T[] Results<T>() where T : Component
	{
		GachaResultsPopupController results = SlidIn<GachaResultsPopupController>();
		Assert.IsType<StoreController.Model>(SceneTransitionManager.CurrentSceneDM);
		T[] rows = results.GetComponentsInChildren<T>();
		results.OnRightButton();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0, 600));
		return rows;
	}

	/// <summary>
	/// The currency purchase popup's only row, once its list has it.
	/// </summary>
	static T Row<T>(CurrencyPurchasePopupController popup) where T : CurrencyPurchasePopupListItemController
	{
		Assert.True(RunUntil(() => popup.table.GetListItemInstances().Count > 0, 24));
		return Assert.IsType<T>(Assert.Single(popup.table.GetListItemInstances()).GetComponent<CurrencyPurchasePopupListItemController>());
	}

	static StoreListItemController[] Items(StoreController.OfferTable table)
	{
		return table.container.GetComponentsInChildren<StoreListItemController>();
	}
}
