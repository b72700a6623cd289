using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The store's jobs, and the revive after a lost mission, on the shipped data model with the
/// server's stand-in: the game boots, goes online and reaches the home screen, whose buttons and
/// banners lead on. The store's list items, the banners' list, a mission's map and a champion's
/// model are art packed with the game (a prefab each, with its script); scenes hold what their
/// prefabs would.
/// </summary>
public class StoreJobsTests : IDisposable
{
	const string BadgePack = "SO_BADGES";
	const string DailyOffer = "DO_DAILY";
	const string Badge = "HL0001_BADGE";
	// The badge pack's prices, its badges, and the price of the daily offer's cooldown skip.
	const int AscPrice = 30;
	const int SoftPrice = 300;
	const int Badges = 10;
	const int SkipPrice = 50;
	// The first world's light-side mission, and its revive: lives given back for its price.
	const string Mission = "C01W01M01";
	const int RevivePrice = 10;
	const int ReviveLives = 3;
	const string News = "https://example.com/news";
	static readonly string Asc = KnownCurrency.asc.ToString();
	static readonly string Soft = KnownCurrency.softCurrency.ToString();

	readonly string serverUrl = AppConfig.serverUrl;
	readonly bool skipTutorial = AppConfig.skipTutorial;
	readonly string player = Path.Combine(Path.GetTempPath(), "store-jobs-" + Guid.NewGuid().ToString("N"));

	public StoreJobsTests()
	{
		Engine.Reset();
		// A program that starts holds no data model yet: the boot reads the shipped one.
		ClientDataModel.current = null;
		LoopbackServer.Start();
		AppConfig.skipTutorial = true;

		GameHost.Start(player);
		Engine.RegisterScene(SceneRegistry.PlanetSelectionScene.ToString(), BuildHome);
		Engine.RegisterScene(SceneRegistry.StoreScene.ToString(), BuildStore);
		Engine.RegisterScene(SceneRegistry.StorePopupScene.ToString(), BuildStorePopup);
		Engine.RegisterAsset("Store/PackSpecial", Prefab("PackSpecial", typeof(PrefabProxy), typeof(NormalStoreListItemController)));
		Engine.RegisterAsset("Store/DailyFree", Prefab("DailyFree", typeof(PrefabProxy), typeof(DailyStoreListItemController)));
		Engine.RegisterAsset("Store/PackHero", Prefab("PackHero", typeof(PrefabProxy), typeof(NormalStoreListItemController)));
		Assert.True(Wait(HomeShown, 3000));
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
	public void TheStoreListsTheDataModelsOffersOnTheirTabs()
	{
		StoreController store = OpenStore();
		// The special tab holds the badge pack and the daily offer, in their sort order; the soft
		// currency pack belongs to the currency purchase popup.
		StoreListItemController[] special = Items(store.specialTable);
		Assert.Equal(new[] { BadgePack, DailyOffer }, special.Select(i => i.offerDM.baseId));
		Assert.IsType<NormalStoreListItemController>(special[0]);
		Assert.IsType<DailyStoreListItemController>(special[1]);
		Assert.Equal(new[] { "SO_HL0001" }, Items(store.heroTable).Select(i => i.offerDM.baseId));
		Assert.Empty(Items(store.itemTable));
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
		Shown<StorePopupController>().OnRightButton();
		Shown<PurchaseConfirmationPopupController>().OnRightButton();

		Assert.True(Wait(() => SceneTransitionManager.CurrentSceneDM is GachaAnimationController.Model));
		GachaAnimationController.Model pods = (GachaAnimationController.Model)SceneTransitionManager.CurrentSceneDM;
		Assert.Equal(SceneRegistry.StoreScene, pods.previousScene);
		RewardItem reward = Assert.Single(pods.storeModel.gachaResultsModel.rewards);
		Assert.Equal(Badge, reward.rewardId);
		Assert.Equal(Badges, reward.rewardAmount);
		Assert.Equal(asc - AscPrice, profile.hardCurrentyAmount);
		Assert.Equal(Badges, profile.currencies[Badge]);
		Assert.Equal(asc - AscPrice, GameServer.profile.currencies[Asc]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnOfferBoughtWithAnotherCurrencyIsPaidFromTheProfileAndTooLittleOfItShowsItsPurchasePopup()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		int asc = WalletBalance();
		int soft = profile.softCurrencyAmount;
		StoreOfferDM pack = ClientDataModel.current.storeDM[BadgePack];

		Assert.Equal(IAPManager.Result.Success, Buy(pack, Soft));
		Assert.Equal(soft - SoftPrice, profile.softCurrencyAmount);
		Assert.Equal(Badges, profile.currencies[Badge]);
		Assert.Equal(asc, profile.hardCurrentyAmount);
		Assert.Equal(Badge, Assert.Single(IAPManager.instance.currentResponse.rewardItems).rewardId);

		// One short of the price: nothing is bought, and the not-enough popup leads to the soft
		// currency's purchase popup.
		profile.softCurrencyAmount = SoftPrice - 1;
		Assert.Equal(IAPManager.Result.Error, Buy(pack, Soft));
		Assert.Equal(soft - SoftPrice, GameServer.profile.currencies[Soft]);
		Assert.Equal(Badges, GameServer.profile.currencies[Badge]);
		Shown<PopupController>().OnRightButton();
		Assert.True(Wait(() => PopupManager.CurrentPopupDM is CurrencyPurchasePopupController.Model));
		Assert.Equal(OfferCategory.SOFT_CURRENCY, ((CurrencyPurchasePopupController.Model)PopupManager.CurrentPopupDM).offerCategory);
		Shown<CurrencyPurchasePopupController>();
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADailyOffersCooldownIsSkippedForItsPrice()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		StoreController store = OpenStore();
		// The free offer taken, as the store takes it: it cools down for a day.
		Assert.Equal(IAPManager.Result.Success, Buy(ClientDataModel.current.dailyStoreDM[DailyOffer], null));
		int soft = profile.softCurrencyAmount;

		Items(store.specialTable)[1].OnClickAction();
		StorePopupController popup = Shown<StorePopupController>();
		Assert.True(popup.timerContainer.activeSelf);
		Assert.False(popup.rightButton.activeSelf);
		popup.OnTimerButton();
		PurchaseConfirmationPopupController confirm = Shown<PurchaseConfirmationPopupController>();
		Assert.Equal(Soft, ((PurchaseConfirmationPopupController.Model)PopupManager.CurrentPopupDM).currencyId);
		Assert.Equal(SkipPrice, ((PurchaseConfirmationPopupController.Model)PopupManager.CurrentPopupDM).amount);
		confirm.OnRightButton();

		// The offer can be taken again.
		Assert.True(Wait(() => popup.rightButton.activeSelf));
		Assert.False(popup.timerContainer.activeSelf);
		Assert.Equal(soft - SkipPrice, profile.softCurrencyAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheHardCurrencysBalanceIsTheGamesOwnTheWalletNeverOverwritesIt()
	{
		UserProfile profile = UserProfileManager.instance.userProfile;
		int asc = WalletBalance();

		// A sync asks the wallet, which the stand-in cannot reach: the balance stays the game's.
		Run(IAPManager.instance.UpdateHardCurrency(0));
		Assert.Equal(asc, profile.hardCurrentyAmount);
		// A spend (a revive, a cooldown) is taken from it at once.
		Run(IAPManager.instance.UpdateHardCurrency(-15));
		Assert.Equal(asc - 15, profile.hardCurrentyAmount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheHomesBannersOpenTheCurrencysPurchasePopupTheirWebPageAndTheStoresTab()
	{
		// In their order: the store's special tab, the hard currency, the news page.
		Banner(1).SendMessage("OnClick");
		CurrencyPurchasePopupController.Model purchase = Assert.IsType<CurrencyPurchasePopupController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(OfferCategory.HARD_CURRENCY, purchase.offerCategory);
		Shown<CurrencyPurchasePopupController>().OnDismissButton();
		Assert.True(Wait(() => PopupManager.PopupCount == 0));

		Banner(2).SendMessage("OnClick");
		Assert.True(Wait(() => Engine.CurrentScene == SceneRegistry.WebViewScene.ToString() && !SceneTransitionManager.isInTransition));
		Assert.Equal(News, Assert.IsType<WebViewController.Model>(SceneTransitionManager.CurrentSceneDM).url);
		Assert.Equal(News, Application.lastOpenedURL);
		UnityEngine.Object.FindObjectOfType<WebViewController>().OnBackButton();
		Assert.True(Wait(HomeShown));

		Banner(0).SendMessage("OnClick");
		Assert.True(Wait(() => Engine.CurrentScene == SceneRegistry.StoreScene.ToString() && !SceneTransitionManager.isInTransition));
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
		Shown<RevivePopupController>().OnRightButton();

		Assert.True(Wait(() => rules.currentLives == ReviveLives));
		Assert.True(Wait(() => !MiniGameRealTime.instance.isInPause));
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
		Shown<RevivePopupController>().OnRightButton();
		// The not-enough notice first, then the purchase popup for the shortfall.
		Shown<PopupController>().OnRightButton();

		Assert.True(Wait(() => PopupManager.CurrentPopupDM is CurrencyPurchasePopupController.Model));
		CurrencyPurchasePopupController.Model purchase = (CurrencyPurchasePopupController.Model)PopupManager.CurrentPopupDM;
		Assert.Equal(OfferCategory.HARD_CURRENCY, purchase.offerCategory);
		Assert.Equal(lacking, purchase.minAmount);
		Shown<CurrencyPurchasePopupController>();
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

		MissionUtils.StartMission(ClientDataModel.current.missionsDM[Mission], 1);
		Assert.True(Wait(() => Engine.CurrentScene == SceneRegistry.MiniGameScene.ToString() && !SceneTransitionManager.isInTransition
			&& UnityEngine.Object.FindObjectOfType<HeroEntity>() != null, 1200));
		return (EscapeRuleBook)MiniGameManager.instance.ruleBook;
	}

	/// <summary>
	/// The home screen's banner at a place of its list, once the list has its items.
	/// </summary>
	static GameObject Banner(int index)
	{
		ScrollableList list = UnityEngine.Object.FindObjectOfType<PromoBannerListController>().table;
		Assert.True(Wait(() => list.GetListItemInstances().Count > index));
		return list.GetListItemInstances()[index].gameObject;
	}

	static bool HomeShown()
	{
		return Engine.CurrentScene == SceneRegistry.PlanetSelectionScene.ToString() && !SceneTransitionManager.isInTransition;
	}

	static void Run(IEnumerator routine)
	{
		bool done = false;
		IAPManager.instance.StartCoroutine(Then(routine, () => done = true));
		Assert.True(Wait(() => done, 60));
	}

	static IEnumerator Then(IEnumerator routine, Action then)
	{
		yield return routine;
		then();
	}

	/// <summary>
	/// Buys an offer as the store's purchase does.
	/// </summary>
	static IAPManager.Result? Buy(BaseOfferDM offer, string currencyId)
	{
		IAPManager.Result? result = null;
		IAPManager.instance.PurchaseItem(offer, currencyId, r => result = r);
		Assert.True(Wait(() => result.HasValue));
		return result;
	}

	/// <summary>
	/// The game keeps the hard currency's balance itself, as the platform's wallet gives it (the
	/// stand-in's is not reachable): here, what the server holds.
	/// </summary>
	static int WalletBalance()
	{
		int balance = GameServer.profile.currencies[Asc];
		UserProfileManager.instance.userProfile.hardCurrentyAmount = balance;
		return balance;
	}

	/// <summary>
	/// Waits for a popup to be shown and ready for taps.
	/// </summary>
	static T Shown<T>() where T : PopupController
	{
		T popup = null;
		Assert.True(Wait(() => (popup = UnityEngine.Object.FindObjectOfType<T>()) != null
			&& (popup.mainPopUpSlider == null || popup.mainPopUpSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !popup.mainPopUpSlider.onTransition), 300));
		return popup;
	}

	/// <summary>
	/// Opens the store from the home screen's button and waits for its tables.
	/// </summary>
	static StoreController OpenStore()
	{
		UnityEngine.Object.FindObjectOfType<MainMenuController>().OnStoreButton();
		Assert.True(Wait(() => Engine.CurrentScene == SceneRegistry.StoreScene.ToString() && !SceneTransitionManager.isInTransition, 600));
		StoreController store = UnityEngine.Object.FindObjectOfType<StoreController>();
		// One item a frame.
		Wait(() => Items(store.specialTable).Length == 2, 60);
		return store;
	}

	static StoreListItemController[] Items(StoreController.OfferTable table)
	{
		return table.container.GetComponentsInChildren<StoreListItemController>();
	}

	/// <summary>
	/// Frames at about Unity's pace, so that the server keeps up with them.
	/// </summary>
	static bool Wait(Func<bool> condition, int frames = 3000)
	{
		return Engine.RunUntil(() =>
		{
			Thread.Sleep(2);
			return condition();
		}, frames);
	}

	/// <summary>
	/// The home screen, with its promotion banners: a list scrolling across, whose items are a
	/// banner's prefab (kept under an inactive object, as assets outside the scene).
	/// </summary>
	static void BuildHome(GameObject root)
	{
		GameHost.Build(SceneRegistry.PlanetSelectionScene, root);
		PromoBannerListController banners = new GameObject("PromoBanners", typeof(PromoBannerListController)).GetComponent<PromoBannerListController>();
		banners.transform.SetParent(root.transform);
		banners.table = new GameObject("table", typeof(Camera), typeof(PromoBannerScrollableList)).GetComponent<PromoBannerScrollableList>();
		banners.table.transform.SetParent(banners.transform);
		banners.table._orientation = ScrollableList.Orientation.Horizontal;
		Transform prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		prefabs.SetParent(root.transform);
		banners.table.listItemPrefab = new GameObject("banner", typeof(PromoBannerListItemController)).transform;
		banners.table.listItemPrefab.SetParent(prefabs);
	}

	/// <summary>
	/// The store scene, whose tables lay their items out.
	/// </summary>
	static void BuildStore(GameObject root)
	{
		GameHost.Build(SceneRegistry.StoreScene, root);
		StoreController store = root.GetComponentInChildren<StoreController>(true);
		store.specialTable.container = Table(store.transform);
		store.heroTable.container = Table(store.transform);
		store.itemTable.container = Table(store.transform);
	}

	/// <summary>
	/// The store's popup: its contents' camera with its viewport, and the prefabs of its lists' items
	/// (kept under an inactive object, as assets outside the scene).
	/// </summary>
	static void BuildStorePopup(GameObject root)
	{
		GameHost.Build(SceneRegistry.StorePopupScene, root);
		StorePopupController popup = root.GetComponentInChildren<StorePopupController>(true);
		popup.contentCamera = new GameObject("contentCamera", typeof(Camera), typeof(UIDraggableCamera), typeof(ScrollableListViewport)).GetComponent<UIDraggableCamera>();
		popup.contentCamera.transform.SetParent(popup.transform);
		Transform prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		prefabs.SetParent(root.transform);
		popup.gachaPackList.prefab = new GameObject("gachaItem", typeof(StorePopupListItemController)).GetComponent<StorePopupListItemController>();
		popup.gachaPackList.prefab.transform.SetParent(prefabs);
		popup.rewardPackList.prefab = new GameObject("rewardItem", typeof(StorePopupListItemController)).GetComponent<StorePopupListItemController>();
		popup.rewardPackList.prefab.transform.SetParent(prefabs);
	}

	static GameObject Table(Transform parent)
	{
		GameObject table = new GameObject("container", typeof(UITable));
		table.transform.SetParent(parent);
		return table;
	}

	/// <summary>
	/// A prefab packed with the game, with its script: asleep under an inactive object kept across
	/// scene loads, so that what the game instantiates from it is active.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject assets = new GameObject("Assets");
		assets.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(assets);
		GameObject prefab = new GameObject(name);
		prefab.transform.SetParent(assets.transform);
		foreach (Type component in components)
		{
			prefab.AddComponent(component);
		}
		return prefab;
	}
}
