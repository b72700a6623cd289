using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BridaFen.Common.Singleton;
using UnityEngine;
using Xunit;
using CurrentState = ChampionCollectionController.Structs.CurrentState;
using ChampionInfo = ChampionCollectionController.Structs.ChampionInfo;

/// <summary>
/// The champion screens' jobs as the player does them, on the shipped data model, against the
/// server's stand-in: the game boots and goes online to the home screen; the player's holdings are
/// set on the server and reach the game as a login brings them; each job runs from its screen's
/// button to the server and back to the profile the screens show.
/// </summary>
public class ChampionJobsTests : IDisposable
{
	const string ChampionId = "HL0001";
	const string Badges = "HL0001_BADGE";
	const string XpItem = "XP_SMALL";

	readonly string serverUrl = AppConfig.serverUrl;
	readonly bool skipTutorial = AppConfig.skipTutorial;
	readonly string player = Path.Combine(Path.GetTempPath(), "champion-jobs-" + Guid.NewGuid().ToString("N"));

	public ChampionJobsTests()
	{
		Engine.Reset();
		// A program that starts holds no data model yet: the boot reads the shipped one.
		ClientDataModel.current = null;
		GoOnline(player);
		RegisterPopup<PerkTreePopUpController>(SceneRegistry.PerkTreePopUpScene, (popup, prefabs) =>
		{
			popup.table = Table(popup.transform, prefabs, typeof(PerkRowItemController));
		});
		RegisterPopup<UseXpItemsPopUpController>(SceneRegistry.UseXpItemsPopUpScene, (popup, prefabs) =>
		{
			popup.table = Table(popup.transform, prefabs, typeof(UseItemGroupItemController));
			GameObject item = new GameObject("Item", typeof(UseItemListItemController));
			item.transform.SetParent(popup.table.listItemPrefab);
			popup.table.listItemPrefab.GetComponent<UseItemGroupItemController>().items = new List<UseItemListItemController> { item.GetComponent<UseItemListItemController>() };
		});
	}

	public void Dispose()
	{
		GameServer.Stop();
		AppConfig.serverUrl = serverUrl;
		AppConfig.skipTutorial = skipTutorial;
		Engine.Reset();
		Directory.Delete(player, true);
	}

	/// <summary>
	/// Starts the server's stand-in and the game, for a player past the tutorial, and waits for the
	/// home screen with its inbox fetched: no call is left under way.
	/// </summary>
	internal static void GoOnline(string player)
	{
		LoopbackServer.Start();
		AppConfig.skipTutorial = true;
		GameHost.Start(player);
		Assert.True(Run(() => Engine.CurrentScene == SceneRegistry.PlanetSelectionScene.ToString() && !SceneTransitionManager.isInTransition
			&& Singleton<InboxManager>.instance.inbox != null, 6000));
	}

	internal static UserProfile profile
	{
		get { return UserProfileManager.instance.userProfile; }
	}

	/// <summary>
	/// Frames at about Unity's pace, so the server and the worker threads keep up with them.
	/// </summary>
	internal static bool Run(Func<bool> condition, int frames = 3000)
	{
		return Engine.RunUntil(() =>
		{
			Thread.Sleep(2);
			return condition();
		}, frames);
	}

	/// <summary>
	/// The game logs in again (as when its session has expired): the login brings the player as the
	/// server holds it.
	/// </summary>
	internal static void LogInAgain()
	{
		SessionManager.instance.Connect();
		Assert.True(Run(() => SessionManager.instance.connectedState == SessionManager.ConnectedState.Connected));
	}

	/// <summary>
	/// The player, on the server, holds the champion at its first rarity.
	/// </summary>
	static void HoldTheChampion()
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
	}

	/// <summary>
	/// Opens a popup as the screens do and waits for it to be set up.
	/// </summary>
	internal static T Show<T>(PopupDataModel model) where T : PopupController
	{
		PopupManager.ShowPopup(model);
		T popup = null;
		Assert.True(Run(() => (popup = UnityEngine.Object.FindObjectOfType<T>()) != null, 60));
		Engine.RunFrames(30);
		Assert.Empty(Engine.Exceptions);
		return popup;
	}

	/// <summary>
	/// A popup whose prefab holds more than blank references (a list's rows), built as the host
	/// builds a popup (its controller beside its own camera), with its slider coming in by itself
	/// and its prefabs asleep under an inactive object.
	/// </summary>
	internal static void RegisterPopup<T>(SceneRegistry scene, Action<T, Transform> wire) where T : PopupController
	{
		Engine.RegisterScene(scene.ToString(), root =>
		{
			GameObject controller = new GameObject(typeof(T).Name);
			controller.transform.SetParent(root.transform);
			controller.AddComponent<Camera>();
			T popup = controller.AddComponent<T>();
			popup.mainPopUpSlider = controller.AddComponent<AnimatedSlideWithOffset>();
			popup.mainPopUpSlider.autoStart = true;
			Transform prefabs = new GameObject("Prefabs").transform;
			prefabs.gameObject.SetActive(false);
			prefabs.SetParent(root.transform);
			wire(popup, prefabs);
		});
	}

	/// <summary>
	/// A list on its own camera, and its row prefab with the row's script.
	/// </summary>
	internal static ScrollableList Table(Transform parent, Transform prefabs, Type rowScript)
	{
		GameObject table = new GameObject("Table", typeof(Camera), typeof(ScrollableList));
		table.transform.SetParent(parent);
		GameObject row = new GameObject("Row", rowScript);
		row.transform.SetParent(prefabs);
		table.GetComponent<ScrollableList>().listItemPrefab = row.transform;
		return table.GetComponent<ScrollableList>();
	}

	[Fact]
	public void AChampionIsHiredWithItsBadgesThenPromotedAndItsLuckRaised()
	{
		// Hiring costs 10 badges, the promotion 20, a luck raise 5.
		GameServer.profile.currencies[Badges] = 35;
		LogInAgain();
		ChampionDM championDM = ClientDataModel.current.championsDM[ChampionId];

		// The collection opens the champion's details; the popup's hire button.
		ChampionCollectionDetailsPopUpController details = Show<ChampionCollectionDetailsPopUpController>(
			PopupDataModel.ChampionDetails(new ChampionInfo { championDM = championDM }, new ChampionCollectionController.Structs.ColorsConfig(), null));
		Assert.Equal(CurrentState.ReadyToHire, details.currentState);
		details.OnHireButton();

		Assert.True(Run(() => Engine.CurrentScene == SceneRegistry.GachaChampionResultsScene.ToString() && !SceneTransitionManager.isInTransition));
		ChampionInstance champion = Assert.Single(profile.champions.Values);
		Assert.Equal(ChampionId, champion.championId);
		Assert.Equal(1, champion.rarityLevel);
		Assert.Equal(25, profile.currencies[Badges]);

		// The hired champion's details: promoted to its second and last rarity, then its luck raised.
		details = Show<ChampionCollectionDetailsPopUpController>(
			PopupDataModel.ChampionDetails(new ChampionInfo { championDM = championDM, championInstance = champion }, new ChampionCollectionController.Structs.ColorsConfig(), null));
		Assert.Equal(CurrentState.ReadyToPromote, details.currentState);
		details.OnPromoteButton();
		Assert.True(Run(() => details.currentState == CurrentState.Full));
		Assert.Equal(2, profile.champions[champion.id].rarityLevel);
		Assert.Equal(10, profile.champions[champion.id].currentMaxLevel);
		Assert.Equal(5, profile.currencies[Badges]);

		details.OnIncreaseLuckNormalButton();
		Assert.True(Run(() => details.heroStatsContent.luckIncreasedIcon.activeSelf));
		Assert.Equal(0.05f, profile.champions[champion.id].luck);
		Assert.Same(profile.champions[champion.id], details.popUpModel.currentHero.championInstance);
		Assert.Equal(0, profile.currencies[Badges]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APerkIsBoughtForItsPriceAndTheTreeShowsItUnlocked()
	{
		HoldTheChampion();
		LogInAgain();
		ChampionInstance champion = profile.champions["CI_" + ChampionId];
		int softCurrency = profile.softCurrencyAmount;
		bool updated = false;

		// The champion's perk screen opens the first rarity's tree; the player taps its perk, then buy.
		PerkTreePopUpController tree = Show<PerkTreePopUpController>(new PerkTreePopUpController.Model
		{
			scene = SceneRegistry.PerkTreePopUpScene,
			championInstance = champion,
			championRarityDM = champion.championRarityDM,
			onUpdatedPerksCb = () => updated = true
		});
		PerkDM perk = ClientDataModel.current.perksDM["P_ARMOR"];
		tree.ShowPerkDesctription(perk);
		PerkDescriptionPanelController panel = tree.perkDescriptionPanelController;
		Assert.True(panel.buyButton.isEnabled);
		panel.OnBuyButton();

		Assert.True(Run(() => updated));
		Assert.True(profile.champions[champion.id].IsPerkUnlocked(perk, champion.championRarityDM));
		Assert.Equal(softCurrency - 100, profile.softCurrencyAmount);
		Assert.False(panel.buyButton.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APerkThePlayerCannotPayForOffersSoftCurrencyAndStaysLocked()
	{
		HoldTheChampion();
		GameServer.profile.currencies[KnownCurrency.softCurrency.ToString()] = 99;
		LogInAgain();
		ChampionInstance champion = profile.champions["CI_" + ChampionId];
		int updates = 0;
		UserProfileManager.instance.Updated += p => updates++;

		PerkTreePopUpController tree = Show<PerkTreePopUpController>(new PerkTreePopUpController.Model
		{
			scene = SceneRegistry.PerkTreePopUpScene,
			championInstance = champion,
			championRarityDM = champion.championRarityDM
		});
		PerkDM perk = ClientDataModel.current.perksDM["P_ARMOR"];
		tree.ShowPerkDesctription(perk);
		tree.perkDescriptionPanelController.OnBuyButton();

		// Short of the price: no call; the player is told, and the OK offers soft currency.
		Assert.False(Run(() => updates > 0, 60));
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
		HoldTheChampion();
		GameServer.profile.currencies[XpItem] = 3;
		LogInAgain();
		int uses = 0;
		int updates = 0;
		UserProfileManager.instance.Updated += p => updates++;

		// The champion's details open the xp items of the champion; the player uses one twice.
		UseXpItemsPopUpController popup = Show<UseXpItemsPopUpController>(PopupDataModel.UseChampionXpItemsModel(ChampionId, () => uses++));
		UseItemListItemController item = popup.GetComponentInChildren<UseItemListItemController>();
		item.OnItemUse();
		item.OnItemUse();
		Assert.True(Run(() => uses == 2));
		Assert.Equal(1, profile.currencies[XpItem]);
		Assert.Equal(0, updates);

		// Closing sends the uses; the champion keeps the xp the server gives: 50 an item, level 2.
		popup.OnDismissButton();
		Assert.True(Run(() => updates == 1));
		ChampionInstance champion = profile.champions["CI_" + ChampionId];
		Assert.Equal(100, champion.xp);
		Assert.Equal(2, champion.level);
		Assert.Equal(1, profile.currencies[XpItem]);
		Assert.Empty(Engine.Exceptions);
	}
}
