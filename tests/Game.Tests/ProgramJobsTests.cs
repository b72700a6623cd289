using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GARVEVIK;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as the program runs it: started as the host starts it, with the shipped data model,
/// against the server's stand-in, for a new player who skipped the tutorial. Each test starts it,
/// then does what the program or the player does.
/// </summary>
public abstract class StartedGame : IDisposable
{
	readonly string serverUrl = AppConfig.serverUrl;
	readonly bool skipTutorial = AppConfig.skipTutorial;
	readonly string clientOS = AppConfig.clientOS;
	protected readonly string player = Path.Combine(Path.GetTempPath(), "started-game-" + Guid.NewGuid().ToString("N"));
	protected readonly int port;

	protected StartedGame()
	{
		Engine.Reset();
		// A program that starts holds no data model yet, and the device no notification.
		ClientDataModel.current = null;
		ELANManager.CancelAllNotifications();
		port = LoopbackServer.Start();
		AppConfig.skipTutorial = true;
	}

	public void Dispose()
	{
		GameServer.Stop();
		AppConfig.serverUrl = serverUrl;
		AppConfig.skipTutorial = skipTutorial;
		AppConfig.clientOS = clientOS;
		ELANManager.CancelAllNotifications();
		Engine.Reset();
		Directory.Delete(player, true);
	}

	/// <summary>
	/// Starts the game as the host does and runs it until it shows the home screen, settled: a player
	/// who has not seen the intro crawl yet is shown it first and skips it.
	/// </summary>
	protected void StartGame()
	{
		GameHost.Start(player);
		SkipTheCrawl(3000);
	}

	/// <summary>
	/// Waits for the intro crawl, shown to a player who has not seen it yet; its skip goes home.
	/// </summary>
	protected static void SkipTheCrawl(int maxFrames)
	{
		Assert.True(RunUntil(() => Shown(SceneRegistry.CrawlIntroScene), maxFrames));
		Find<CrawlIntroSceneController>().SkipAnim();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
	}

	/// <summary>
	/// The game closed and started again on this device: what the program held is gone, the player's
	/// files and the server's player stay, so the crawl already seen is not shown again.
	/// </summary>
	protected void RestartGame()
	{
		Engine.Reset();
		ClientDataModel.current = null;
		GameHost.Start(player);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 3000));
	}

	/// <summary>
	/// The game started again for a player who now holds a champion: the day's promotion shows
	/// first, and its next button goes home.
	/// </summary>
	protected void RestartPastThePromotion()
	{
		Engine.Reset();
		ClientDataModel.current = null;
		GameHost.Start(player);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PromotionScene), 3000));
		Find<PromotionSceneController>().OnNextButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 600));
	}

	/// <summary>
	/// Runs frames at about Unity's pace, so the server and the worker threads keep up with them; a busy
	/// machine gets five times the frames to answer in.
	/// </summary>
	protected static bool RunUntil(Func<bool> condition, int maxFrames)
	{
		return Engine.RunUntil(() =>
		{
			Thread.Sleep(2);
			return condition();
		}, maxFrames * 5);
	}

	protected static bool Shown(SceneRegistry scene)
	{
		SceneModel shown = SceneTransitionManager.CurrentSceneDM;
		return shown != null && shown._scene == scene && !SceneTransitionManager.isInTransition;
	}

	/// <summary>
	/// The player as the game holds it.
	/// </summary>
	protected static UserProfile profile
	{
		get { return UserProfileManager.instance.userProfile; }
	}

	/// <summary>
	/// On the server, the player has won these missions, on their light side at the first difficulty.
	/// </summary>
	protected static void WinOnTheServer(params string[] missionIds)
	{
		foreach (string id in missionIds)
		{
			MissionProgress won = new MissionProgress();
			won.id = id;
			won.difficulty = 1;
			won.forceSide = ForceSide.LIGHT_SIDE;
			GameServer.profile.missions[won.id] = won;
		}
	}

	/// <summary>
	/// Waits for a popup of the type (not of a type derived from it) to be shown and ready for taps.
	/// </summary>
	internal static T SlidIn<T>() where T : PopupController
	{
		T popup = null;
		Assert.True(RunUntil(() => (popup = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(p => p.GetType() == typeof(T))) != null
			&& (popup.mainPopUpSlider == null || popup.mainPopUpSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !popup.mainPopUpSlider.onTransition), 120));
		return popup;
	}

	/// <summary>
	/// The generic popup on top (an ok, a yes-or-no).
	/// </summary>
	internal static PopupController GenericPopup()
	{
		PopupController found = null;
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null && PopupManager.CurrentPopupDM.scene == SceneRegistry.GenericPopUpScene
			&& (found = UnityEngine.Object.FindObjectsOfType<PopupController>().LastOrDefault(p => p.GetType() == typeof(PopupController))) != null, 120));
		return found;
	}

	internal static T Find<T>() where T : Component
	{
		T found = null;
		Assert.True(RunUntil(() => (found = UnityEngine.Object.FindObjectOfType<T>()) != null, 60));
		return found;
	}

	/// <summary>
	/// Waits for the popup to have slid in, as its buttons do, then presses one.
	/// </summary>
	internal static void Press<T>(T popup, Action<T> button) where T : PopupController
	{
		Assert.True(RunUntil(() => popup.mainPopUpSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !popup.mainPopUpSlider.onTransition, 120));
		button(popup);
	}
}

public class ProgramJobsTests : StartedGame
{
	[Fact]
	public void EnergyRechargesAPointForEachPeriodSinceTheLastRefillUpToTheRanksCap()
	{
		StartGame();
		UserProfile profile = UserProfileManager.instance.userProfile;
		long period = ClientDataModel.current.generalConfigDM.missionEnergyReplenishRate;

		// Three periods and a half since the last refill: the next tick adds three points, and the half
		// period is carried over.
		long last = TimeUtility.ServerTs - 3 * period - period / 2;
		profile.basicUserData.lastEnergyRefilledTs = last;
		profile.currentMissionEnergy = 10;
		Engine.RunFrames(61);
		Assert.Equal(13, profile.currentMissionEnergy);
		Assert.Equal(last + 3 * period, profile.basicUserData.lastEnergyRefilledTs);

		// Long away: the energy stops at the rank's cap.
		profile.basicUserData.lastEnergyRefilledTs = TimeUtility.ServerTs - 100 * period;
		Engine.RunFrames(61);
		Assert.Equal(profile.maxMissionEnergy, profile.currentMissionEnergy);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TrophiesCompletedTogetherPopUpOneAfterTheOtherAndOnlyOnce()
	{
		StartGame();
		// The server's answer brings both rank trophies completed.
		Dictionary<string, Achievement> completed = new Dictionary<string, Achievement>
		{
			{ "ACH_RANK_02", new Achievement { id = "ACH_RANK_02", progress = 1 } },
			{ "ACH_RANK_03", new Achievement { id = "ACH_RANK_03", progress = 1 } }
		};
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { achievements = completed });

		AchievementPopUpController first = Find<AchievementPopUpController>();
		AchievementPopUpController.Model model = Assert.IsType<AchievementPopUpController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(SceneRegistry.AchievementPopUpScene, model.scene);
		Assert.Equal("ACH_RANK_02", model.achievement.id);
		Assert.True(RunUntil(() => first.medalSprite.spriteName == "medal_bronze", 10));
		Assert.Equal(1, PopupManager.PopupCount);

		// It closes by itself after its time on screen; the next one follows.
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != model && PopupManager.CurrentPopupDM != null, 300));
		Assert.Equal("ACH_RANK_03", ((AchievementPopUpController.Model)PopupManager.CurrentPopupDM).achievement.id);
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0 && !AchievementUtils.instance.IsShowingPopup, 300));
		Assert.Equal("1", AchievementUtils.instance.AchievementCount(TrophyType.BRONZE));
		Assert.Equal("1", AchievementUtils.instance.AchievementCount(TrophyType.SILVER));

		// The next answer brings them again: nothing new to show.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { achievements = completed });
		Engine.RunFrames(10);
		Assert.Null(PopupManager.CurrentPopupDM);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheStoresNewOfferBadgeGoesOnceItsTabIsSeenAndStaysGoneAfterARestart()
	{
		StartGame();
		// The hero tab's offer is new: the home screen's store button has its badge.
		Assert.True(UserProfileUtils.instance.storeNotifications["SO_HL0001"].hasAnyNotification);
		Assert.True(Find<MainMenuController>().storeNotification.activeSelf);
		Assert.False(UserProfileUtils.instance.AnyChampionNotification());

		// The store, from its button: its hero tab's new tag shows; the tab's button stores its offers as seen.
		Find<MainMenuController>().OnStoreButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.StoreScene), 600));
		StoreController store = Find<StoreController>();
		Assert.True(RunUntil(() => store.heroTable.newTag.gameObject.activeSelf, 60));
		store.OnHeroButton();
		// (The free daily offer, while it can be taken, keeps the store's button badge on.)
		Assert.False(UserProfileUtils.instance.storeNotifications["SO_HL0001"].hasAnyNotification);

		// An answer brings enough of a champion's badges to recruit it: its badge is worked out again.
		Dictionary<string, int> currencies = new Dictionary<string, int>(UserProfileManager.instance.userProfile.currencies);
		currencies["HL0001_BADGE"] = ClientDataModel.current.championRaritiesDM["HL0001_R1"].badgesCost;
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { currencies = currencies });
		Assert.True(UserProfileUtils.instance.championNotifications["HL0001"].canRecruit);
		Assert.False(UserProfileUtils.instance.storeNotifications["SO_HL0001"].hasAnyNotification);

		RestartGame();
		Assert.False(UserProfileUtils.instance.storeNotifications["SO_HL0001"].hasAnyNotification);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ThePlayerStateReportedWithEachEventCarriesEachSidesTowerLevelAndXp()
	{
		StartGame();
		GameServer.profile.towers[ForceSide.LIGHT_SIDE].level = 3;
		GameServer.profile.towers[ForceSide.LIGHT_SIDE].xp = 40;
		RestartGame();

		string[] sides = ReportingUtils.GetTowerLevels(UserProfileManager.instance.userProfile.towers).Split(',');
		Assert.Equal(2, sides.Length);
		Assert.Contains((int)ForceSide.LIGHT_SIDE + "_3_40", sides);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GoingToTheBackgroundSchedulesTheRetentionAndEnergyNotificationsAndComingBackClearsThem()
	{
		StartGame();
		UserProfile profile = UserProfileManager.instance.userProfile;
		// A new player: registered now, one point below the energy cap, refilled now.
		Assert.Equal(profile.maxMissionEnergy - 1, profile.currentMissionEnergy);

		Engine.ApplicationPause(true);

		IList<ELANManager.ScheduledNotification> scheduled = ELANManager.ScheduledNotifications;
		Assert.Equal(2, scheduled.Count);
		// The energy is full again one period after the last refill.
		ELANManager.ScheduledNotification energy = scheduled[0];
		Assert.Equal(3, energy.ID);
		DateTime refilled = TimeUtility.CreateDateFromTS(profile.basicUserData.lastEnergyRefilledTs);
		TimeSpan period = TimeSpan.FromMilliseconds(ClientDataModel.current.generalConfigDM.missionEnergyReplenishRate);
		Assert.InRange(energy.showAtUtc, refilled + period - TimeSpan.FromSeconds(2), refilled + period + TimeSpan.FromSeconds(2));
		// The retention message a day after the registration's day began.
		ELANManager.ScheduledNotification retention = scheduled[1];
		Assert.Equal(1, retention.ID);
		Assert.Equal(AppLocalization.instance.Get("Retention_Day1"), retention.message);
		DateTime registered = TimeUtility.CreateDateFromTS(profile.basicUserData.registrationTs).Date;
		Assert.InRange(retention.showAtUtc, registered.AddHours(24) - TimeSpan.FromSeconds(2), registered.AddHours(24) + TimeSpan.FromSeconds(2));

		Engine.ApplicationPause(false);
		Assert.Empty(ELANManager.ScheduledNotifications);

		// In battle, going to the background pauses the battle too, until the player goes on.
		BattleTests.StartBattle("C01W01M01");
		Engine.ApplicationPause(true);
		Assert.True(MiniGameRealTime.instance.isInPause);
		PopupController pause = Find<PopupController>();
		Assert.Equal(SceneRegistry.PausePopUpScene, PopupManager.CurrentPopupDM.scene);
		Engine.ApplicationPause(false);
		Assert.Empty(ELANManager.ScheduledNotifications);
		Press(pause, p => p.OnLeftButton());
		Assert.True(RunUntil(() => !MiniGameRealTime.instance.isInPause, 60));
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APlayerWithAChampionSeesThePromotionThenTheSceneAfterOnlyOnceADay()
	{
		StartGame();
		KeyValueStorage promotions = KeyValueStorage.Instance(KeyValueStorage.Storage.PROMOTION);
		// No champion yet: the promotion, for champions from level 1, is not for this player.
		SceneTransitionManager.PushWithPromotions(SceneRegistry.PlanetSelectionScene, null, false);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 300));
		Assert.Null(promotions.GetValue("PROMO_01", null));

		// An answer brings a hired champion.
		Dictionary<string, ChampionInstance> champions = new Dictionary<string, ChampionInstance>
		{
			{ "CI_1", new ChampionInstance { id = "CI_1", championId = "HL0001", rarityId = "HL0001_R1", xp = 0 } }
		};
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { champions = champions });
		SceneTransitionManager.PushWithPromotions(SceneRegistry.PlanetSelectionScene, null, false);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PromotionScene), 300));
		PromotionSceneController.Model model = Assert.IsType<PromotionSceneController.Model>(SceneTransitionManager.CurrentSceneDM);
		Assert.Equal(SceneRegistry.PlanetSelectionScene, model.afterScene);
		// Seen once, now: kept on the device.
		Assert.True(RunUntil(() => promotions.GetValue("PROMO_01", null) != null, 60));
		PromotionSceneController.PromotionInfo seen = new PromotionSceneController.PromotionInfo(promotions.GetValue("PROMO_01", null));
		Assert.Equal(1, seen.timesSeen);
		Assert.InRange(TimeUtility.ServerTs - seen.lastSeenTs, 0, 60000);

		Find<PromotionSceneController>().OnNextButton();
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 300));

		// Later the same day: straight to the scene.
		SceneTransitionManager.PushWithPromotions(SceneRegistry.PlanetSelectionScene, null, false);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 300));
		Assert.Equal(1, new PromotionSceneController.PromotionInfo(promotions.GetValue("PROMO_01", null)).timesSeen);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AServerErrorInBattleGoesOnlineAgainThroughTheSplashAndAnEndedEventGoesHome()
	{
		StartGame();

		// Out of sync with the server (a rule book's end call failed): a popup, then the start again.
		BattleTests.StartBattle("C01W01M01");
		MiniGameManager.instance.GameFinished(ErrorCode.OutOfSync);
		PopupController popup = Find<PopupController>();
		Assert.Equal(PopupDataModel.OutOfSync(null).title, PopupManager.CurrentPopupDM.title);
		Press(popup, p => p.OnRightButton());
		Assert.True(RunUntil(() => Engine.CurrentScene == SceneRegistry.SplashScene.ToString(), 300));
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 3000));
		Assert.Equal(InitializationManager.State.OnlineReady, InitializationManager.instance.CurrentState);

		// The event ended while the battle ran: a popup, then home.
		BattleTests.StartBattle("C01W01M01");
		MiniGameManager.instance.GameFinished(ErrorCode.OutOfEventChallengeComplete);
		popup = Find<PopupController>();
		Assert.Equal(AppLocalization.instance.Get("EC_Event_Ended"), PopupManager.CurrentPopupDM.title);
		Press(popup, p => p.OnRightButton());
		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 300));
		Assert.Empty(Engine.Exceptions);
	}
}
