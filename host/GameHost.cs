// The host: what Unity does for the game's scripts here. It points the stand-in at its folders, registers a builder for
// each scene (its root controller, as the scene would hold it), builds SplashScene and runs the frames.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static partial class GameHost
{
	/// <summary>
	/// The components each scene's root holds, by SceneRegistry name; a popup scene's root is its PopupController.
	/// </summary>
	public static readonly Dictionary<SceneRegistry, Type[]> Scenes = new Dictionary<SceneRegistry, Type[]>
	{
		{ SceneRegistry.SplashScene, new[] { typeof(SplashSceneController) } },
		{ SceneRegistry.LoadingPopupScene, new[] { typeof(LoadingPopupManager) } },
		{ SceneRegistry.GenericPopUpScene, new[] { typeof(PopupController) } },
		{ SceneRegistry.PausePopUpScene, new[] { typeof(PopupController) } },
		{ SceneRegistry.PlayWithBoostHelpPopUp, new[] { typeof(PopupController) } },
		{ SceneRegistry.PromotionScene, new[] { typeof(PromotionSceneController) } },
		{ SceneRegistry.CrawlIntroScene, new[] { typeof(CrawlIntroSceneController) } },
		{ SceneRegistry.PlanetSelectionScene, new[] { typeof(PlanetSelectionController), typeof(MainMenuController) } },
		{ SceneRegistry.StageSelectionScene, new[] { typeof(StageSelectionController), typeof(MainMenuController) } },
		{ SceneRegistry.MiniGameScene, new[] { typeof(MiniGameSceneController) } },
		{ SceneRegistry.TowersScene, new[] { typeof(TowersSceneController) } },
		{ SceneRegistry.TowerDetailScene, new[] { typeof(TowerDetailController) } },
		{ SceneRegistry.TrophyScene, new[] { typeof(TrophyController) } },
		{ SceneRegistry.EnemyCollectionScene, new[] { typeof(EnemyCollectionController) } },
		{ SceneRegistry.ChampionCollectionScene, new[] { typeof(ChampionCollectionSceneController) } },
		{ SceneRegistry.TutorialBeginScene, new[] { typeof(TutorialBeginController) } },
		{ SceneRegistry.TutorialEmptyTransitionScene, new[] { typeof(TutorialEmptyTransitionController) } },
		{ SceneRegistry.InventoryScene, new[] { typeof(InventoryController) } },
		{ SceneRegistry.StoreScene, new[] { typeof(StoreController) } },
		{ SceneRegistry.AlvaLorScene, new[] { typeof(AlvaLor.EndingCreditsRenderer) } },
		{ SceneRegistry.GachaAnimationScene, new[] { typeof(GachaAnimationController) } },
		{ SceneRegistry.GachaChampionResultsScene, new[] { typeof(GachaChampionResultsController) } },
		{ SceneRegistry.GachaBadgeResultsScene, new[] { typeof(GachaBadgeResultsController) } },
		{ SceneRegistry.GachaResultsPopupScene, new[] { typeof(GachaResultsPopupController) } },
		{ SceneRegistry.GachaResultsInfoPopupScene, new[] { typeof(GachaResultsInfoPopupController) } },
		{ SceneRegistry.DebugScene, new[] { typeof(DebugController) } },
		{ SceneRegistry.SettingsPopUpScene, new[] { typeof(SettingsPopUpController) } },
		{ SceneRegistry.MiniGameEndingPopUpScene, new[] { typeof(MiniGameEndingPopUpController) } },
		{ SceneRegistry.MiniGameAchievedTrophyPopUpScene, new[] { typeof(AchievementPopUpController) } },
		{ SceneRegistry.AchievementPopUpScene, new[] { typeof(AchievementPopUpController) } },
		{ SceneRegistry.MiniGameDifficultyUnlockedPopUpScene, new[] { typeof(MiniGameDifficultyUnlockedPopUpController) } },
		{ SceneRegistry.InboxPopUpScene, new[] { typeof(InboxPopUpController) } },
		{ SceneRegistry.AskAndSendLivesPopUpScene, new[] { typeof(AskAndSendLivesPopUpController) } },
		{ SceneRegistry.PlanetAchievementPopUpScene, new[] { typeof(PlanetAchievementPopUpController) } },
		{ SceneRegistry.ChangeNamePopUpScene, new[] { typeof(ChangeNamePopUpController) } },
		{ SceneRegistry.TutorialDialogPopUpScene, new[] { typeof(TutorialDialogPopupController) } },
		{ SceneRegistry.DynamicTutorialPopupScene, new[] { typeof(DynamicTutorialPopupController) } },
		{ SceneRegistry.UserProfilePopUpScene, new[] { typeof(UserProfilePopUpController) } },
		{ SceneRegistry.ConnectWithFacebookPopupScene, new[] { typeof(ConnectWithFacebookPopUpController) } },
		{ SceneRegistry.StorePopupScene, new[] { typeof(StorePopupController) } },
		{ SceneRegistry.CurrencyPurchasePopupScene, new[] { typeof(CurrencyPurchasePopupController) } },
		{ SceneRegistry.PurchaseConfirmationPopupScene, new[] { typeof(PurchaseConfirmationPopupController) } },
		{ SceneRegistry.PurchaseConfirmationBigPopupScene, new[] { typeof(PurchaseConfirmationPopupController) } },
		{ SceneRegistry.InventoryDetailPopUpScene, new[] { typeof(InventoryDetailPopUpController) } },
		{ SceneRegistry.ChampionCollectionDetailsPopUpScene, new[] { typeof(ChampionCollectionDetailsPopUpController) } },
		{ SceneRegistry.PreBattleEventBoardScene, new[] { typeof(PreBattleEventBoardController) } },
		{ SceneRegistry.EventChampionPromotion, new[] { typeof(EventChampionPromotionController) } },
		{ SceneRegistry.EventDailyLeaderboardScene, new[] { typeof(EventDailyLeaderboardController) } },
		{ SceneRegistry.EventResultsScene, new[] { typeof(EventResultsController) } },
		{ SceneRegistry.ArenaDailyLeaderboardScene, new[] { typeof(ArenaDailyLeaderboardController) } },
		{ SceneRegistry.EventHowToPlayScene, new[] { typeof(EventHowToPlayController) } },
		{ SceneRegistry.EventHowToPlayFirstTimeHelpPopUpScene, new[] { typeof(HowToPlayFirstTimeHelpPopUpController) } },
		{ SceneRegistry.EventPreviousResult, new[] { typeof(EventPreviousResultController) } },
		{ SceneRegistry.EventRewardScene, new[] { typeof(EventRewardSceneController) } },
		{ SceneRegistry.EventRewardPopupScene, new[] { typeof(EventRewardPopupController) } },
		{ SceneRegistry.EventCenterScene, new[] { typeof(EventCenterController), typeof(EventCenterCurrentResults), typeof(EventCenterRewardButtonController) } },
		{ SceneRegistry.PreBattleArenaBoardScene, new[] { typeof(PrebattleArenaBoardController) } },
		{ SceneRegistry.ArenaPostBattleHelpScene, new[] { typeof(ArenaPostBattleHelpController) } },
		{ SceneRegistry.TasksScene, new[] { typeof(TasksSceneController) } },
		{ SceneRegistry.TaskDetailPopupScene, new[] { typeof(TaskDetailPopupController) } },
		{ SceneRegistry.TaskAcceleratorPopupScene, new[] { typeof(TaskAcceleratorPopupController) } },
		{ SceneRegistry.TaskAcceleratorPurchaseConfirmationPopupScene, new[] { typeof(TaskAcceleratorPurchaseConfirmationPopupController) } },
		{ SceneRegistry.TaskChampionRequirementsPopupScene, new[] { typeof(TaskChampionRequirementsPopupController) } },
		{ SceneRegistry.LevelUpPopUpScene, new[] { typeof(LevelUpPopUpController) } },
		{ SceneRegistry.ChampionPerksScene, new[] { typeof(ChampionPerksController) } },
		{ SceneRegistry.PerkTreePopUpScene, new[] { typeof(PerkTreePopUpController) } },
		{ SceneRegistry.StageSelectionInfoPopupScene, new[] { typeof(StageSelectionInfoPopupController) } },
		{ SceneRegistry.EnemyCollectionPopUpScene, new[] { typeof(EnemyCollectionPopUpController) } },
		{ SceneRegistry.RevivePopUpScene, new[] { typeof(RevivePopupController) } },
		{ SceneRegistry.MiniGameEndingRoulettePopupScene, new[] { typeof(MiniGameEndingRoulettePopupController) } },
		{ SceneRegistry.ChampionSelectorScene, new[] { typeof(ChampionSelectorController) } },
		{ SceneRegistry.ChampionSelectorPopupScene, new[] { typeof(ChampionSelectorPopupController) } },
		{ SceneRegistry.PreBattlePopupScene, new[] { typeof(PreBattlePopupController) } },
		{ SceneRegistry.PreBattleLockMissionPopUp, new[] { typeof(PreBattleLockMissionPopupController) } },
		{ SceneRegistry.MigrationTutorialScene, new[] { typeof(MigrationTutorialController) } },
		{ SceneRegistry.RateThisAppPopUpScene, new[] { typeof(ThreeOptionsPopUpController) } },
		{ SceneRegistry.HowToGetItemPopupScene, new[] { typeof(HowToGetItemPopupController) } },
		{ SceneRegistry.WebViewScene, new[] { typeof(WebViewController) } },
		{ SceneRegistry.UseXpItemsPopUpScene, new[] { typeof(UseXpItemsPopUpController) } },
		{ SceneRegistry.RaidRefreshUpScene, new[] { typeof(RaidRefreshPopupController) } },
	};

	/// <summary>
	/// The managers a scene holds beside its root, each on an object of its own (the battle's scene singletons).
	/// </summary>
	public static readonly Dictionary<SceneRegistry, Type[]> SceneManagers = new Dictionary<SceneRegistry, Type[]>
	{
		{ SceneRegistry.MiniGameScene, new[] { typeof(MiniGameManager), typeof(UIManager), typeof(MissionController), typeof(EntityFactory),
			typeof(Wallet), typeof(Arsenal), typeof(Director), typeof(InputManager), typeof(SkillFactory), typeof(StatusFactory),
			typeof(CharacterDisplayFactory), typeof(BuildableSpotDisplayFactory), typeof(WaveMarkerUI), typeof(SafeZoneManager),
			typeof(ExitIndicatorFactory), typeof(StatusAreaFactory), typeof(HpChangeNotifierService), typeof(InteractActionFactory) } },
		// The scenes that show champions on a stage make them through the character factory they hold.
		{ SceneRegistry.EventRewardScene, new[] { typeof(CharacterDisplayFactory) } },
		{ SceneRegistry.EventChampionPromotion, new[] { typeof(CharacterDisplayFactory) } },
		{ SceneRegistry.GachaChampionResultsScene, new[] { typeof(CharacterDisplayFactory) } },
	};

	/// <summary>
	/// Builds a scene under its root: its root controller and the components beside it, its managers, and
	/// what its art holds beyond blank references.
	/// </summary>
	public static void Build(SceneRegistry scene, GameObject root)
	{
		Type[] components = Scenes[scene];
		GameObject controller = new GameObject(components[0].Name);
		controller.transform.SetParent(root.transform);
		if (typeof(PopupController).IsAssignableFrom(components[0]))
		{
			// A popup draws through a camera of its own, on its root.
			controller.AddComponent<Camera>();
		}
		foreach (Type component in components)
		{
			controller.AddComponent(component);
		}
		PopupController popup = controller.GetComponent<PopupController>();
		if (popup != null)
		{
			// The popup's slide, which plays in as the popup opens; until it has, the popup's buttons do nothing.
			popup.mainPopUpSlider = controller.AddComponent<AnimatedSlideWithOffset>();
			popup.mainPopUpSlider.autoStart = true;
		}
		BaseAchievementPopUpController trophy = popup as BaseAchievementPopUpController;
		if (trophy != null)
		{
			// A trophy's popup stays up for its seconds on screen, then closes by itself.
			trophy.onScreenTime = 3f;
		}
		Type[] managers;
		if (SceneManagers.TryGetValue(scene, out managers))
		{
			foreach (Type manager in managers)
			{
				new GameObject(manager.Name, manager).transform.SetParent(root.transform);
			}
		}
		MainMenuController menu = controller.GetComponent<MainMenuController>();
		if (menu != null)
		{
			// The home's inbox counter sits in a badge of its own, which the menu shows and hides.
			GameObject badge = new GameObject("InboxBadge");
			badge.transform.SetParent(controller.transform);
			GameObject counter = new GameObject("InboxCounter");
			counter.transform.SetParent(badge.transform);
			menu.inboxCounterLabel = counter.AddComponent<UILabel>();
		}
		PlanetSelectionController planets = controller.GetComponent<PlanetSelectionController>();
		if (planets != null)
		{
			// The worlds' list and its row, a planet with its click sound.
			planets.table = List<AnimatedScrollableList>(root, controller, typeof(PlanetSelectionListItemController), typeof(UIPlaySound));
		}
		if (controller.GetComponent<ChampionSelectorController>() != null || controller.GetComponent<ChampionPerksController>() != null)
		{
			// The screen's NGUI camera, whose background takes the side's colour.
			new GameObject("UICamera", typeof(Camera), typeof(UICamera)).transform.SetParent(root.transform);
		}
		PreBattlePopupController preBattle = controller.GetComponent<PreBattlePopupController>();
		if (preBattle != null)
		{
			// The mission's rewards' list and its row.
			preBattle.rewardsTable = List<ScrollableList>(root, controller, typeof(PreBattleRewardListItemController));
			// The deck's three champion slots.
			preBattle.championSlots = new CharacterSelectionSlot[3];
			for (int i = 0; i < 3; i++)
			{
				preBattle.championSlots[i] = new GameObject("ChampionSlot", typeof(CharacterSelectionSlot)).GetComponent<CharacterSelectionSlot>();
				preBattle.championSlots[i].transform.SetParent(controller.transform);
			}
		}
		PreBattleLockMissionPopupController locked = controller.GetComponent<PreBattleLockMissionPopupController>();
		if (locked != null)
		{
			// A row for each of what a mission may wait for: its world and its mission before.
			locked.requirementsList = new List<PreBattleLockItem>();
			for (int i = 0; i < 2; i++)
			{
				locked.requirementsList.Add(new GameObject("Requirement", typeof(PreBattleLockItem)).GetComponent<PreBattleLockItem>());
				locked.requirementsList[i].transform.SetParent(controller.transform);
			}
		}
		StageSelectionController stages = controller.GetComponent<StageSelectionController>();
		if (stages != null)
		{
			// The missions' list and its row, a light and a dark slot.
			stages.table = List<ScrollableList>(root, controller, typeof(StageSelectionListItemController));
			StageSelectionListItemController row = stages.table.listItemPrefab.GetComponent<StageSelectionListItemController>();
			GameObject slot = new GameObject("LightSlot");
			slot.transform.SetParent(row.transform);
			row.lightSlot = slot.AddComponent<StageSelectionListSlotController>();
			slot = new GameObject("DarkSlot");
			slot.transform.SetParent(row.transform);
			row.darkSlot = slot.AddComponent<StageSelectionListSlotController>();
			// The next and previous planet links are buttons, which they disable for a locked or missing planet.
			stages.nextPlanetButton = new GameObject("NextPlanet", typeof(UIButton), typeof(GoToPlanetController)).GetComponent<GoToPlanetController>();
			stages.prevPlanetButton = new GameObject("PreviousPlanet", typeof(UIButton), typeof(GoToPlanetController)).GetComponent<GoToPlanetController>();
			stages.nextPlanetButton.transform.SetParent(controller.transform);
			stages.prevPlanetButton.transform.SetParent(controller.transform);
		}
		MigrationTutorialController migration = controller.GetComponent<MigrationTutorialController>();
		if (migration != null)
		{
			// The intro's page buttons are touch areas, which it turns off while a page loads.
			migration.leftButton = new GameObject("LeftButton", typeof(BoxCollider));
			migration.rightButton = new GameObject("RightButton", typeof(BoxCollider));
			migration.finishButton = new GameObject("FinishButton", typeof(BoxCollider));
			migration.leftButton.transform.SetParent(controller.transform);
			migration.rightButton.transform.SetParent(controller.transform);
			migration.finishButton.transform.SetParent(controller.transform);
		}
		TasksSceneController tasks = controller.GetComponent<TasksSceneController>();
		if (tasks != null)
		{
			// The tasks' list, two tasks a row, each a button on a touch area.
			tasks.table = List<ScrollableList>(root, controller);
			GameObject task = new GameObject("Task", typeof(BoxCollider), typeof(UIButton), typeof(TaskListItemController));
			task.transform.SetParent(tasks.table.listItemPrefab.parent);
			TaskRowListItemController row = tasks.table.listItemPrefab.gameObject.AddComponent<TaskRowListItemController>();
			row.amount = 2;
			row.itemPrefab = task.GetComponent<TaskListItemController>();
		}
		TaskDetailPopupController taskDetail = controller.GetComponent<TaskDetailPopupController>();
		if (taskDetail != null)
		{
			// The task's rewards' list, in a viewport whose corners follow the task's state.
			taskDetail.rewardsTable = List<ScrollableList>(root, controller, typeof(TaskDetailRewardListItemController));
			taskDetail.rewardsTable.gameObject.AddComponent<ScrollableListViewport>();
			// Its champions' slots, buttons, as many as a task asks champions for.
			taskDetail.championController = new GameObject("Champions", typeof(TaskDetailChampionController)).GetComponent<TaskDetailChampionController>();
			taskDetail.championController.transform.SetParent(controller.transform);
			taskDetail.championController.championSlots = new TaskCharacterSelectionSlot[3];
			for (int i = 0; i < 3; i++)
			{
				taskDetail.championController.championSlots[i] = new GameObject("Slot", typeof(BoxCollider), typeof(UIButton), typeof(TaskCharacterSelectionSlot)).GetComponent<TaskCharacterSelectionSlot>();
				taskDetail.championController.championSlots[i].transform.SetParent(taskDetail.championController.transform);
			}
		}
		BuildEvent(root, controller);
		BuildMenus(root, controller);
		BuildStore(root, controller);
		BuildInventory(root, controller);
		BuildHome(root, controller);
		BuildChampions(root, controller);
		BuildBattle(root, controller);
		if (scene != SceneRegistry.MiniGameScene)
		{
			// The battle's tutorial controllers are in its HUD.
			MonoBehaviour script = (MonoBehaviour)controller.GetComponent(components[0]);
			BuildTutorial(scene, controller.transform, step => script);
		}
		UIManager ui = root.GetComponentInChildren<UIManager>(true);
		if (ui != null)
		{
			// The battle scene's speeds: the base one and fast forward.
			ui.fastForwardStuff.fastForwardUpgrades = new[] { 1f, 2f };
		}
	}

	/// <summary>
	/// Points the stand-in at the player's folder, registers every scene and builds the first one.
	/// </summary>
	public static void Start(string persistentDataPath)
	{
		Application.persistentDataPath = persistentDataPath;
		RegisterScenes();
		Engine.BuildScene(SceneRegistry.SplashScene.ToString());
	}

	/// <summary>
	/// Registers every scene's builder with the engine.
	/// </summary>
	public static void RegisterScenes()
	{
		// A developer's slot the shipped scenes leave empty.
		Engine.LeaveEmpty(typeof(PrefabProxy), "debugPrefab");
		Engine.RegisterAssetMaker(StoreItem);
		Engine.RegisterAssetMaker(PortraitAsset);
		Engine.RegisterAssetMaker(BattleAsset);
		Engine.RegisterAssetMaker(EventScreenAsset);
		foreach (SceneRegistry scene in Scenes.Keys)
		{
			Engine.RegisterScene(scene.ToString(), root => Build(scene, root));
		}
	}

	/// <summary>
	/// A scene's list on a camera and a touch area of its own, and its row prefab with the row's scripts, asleep under an
	/// inactive object as an asset outside the scene.
	/// </summary>
	static T List<T>(GameObject root, GameObject controller, params Type[] row) where T : ScrollableList
	{
		T list = new GameObject("Table", typeof(Camera), typeof(BoxCollider), typeof(T)).GetComponent<T>();
		list.transform.SetParent(controller.transform);
		// Asleep before its scripts are added, so they wake only in the list's rows.
		list.listItemPrefab = new GameObject("Row").transform;
		list.listItemPrefab.SetParent(Asleep(root));
		foreach (Type script in row)
		{
			list.listItemPrefab.gameObject.AddComponent(script);
		}
		return list;
	}

	/// <summary>
	/// An inactive object of the scene holding its prefabs asleep, as assets outside it.
	/// </summary>
	public static Transform Asleep(GameObject root)
	{
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		prefabs.transform.SetParent(root.transform);
		return prefabs.transform;
	}

	/// <summary>
	/// An object of the scene or of a prefab, with its script.
	/// </summary>
	public static T Part<T>(Transform parent) where T : Component
	{
		GameObject part = new GameObject(typeof(T).Name);
		part.transform.SetParent(parent);
		return part.GetComponent<T>() ?? part.AddComponent<T>();
	}

	/// <summary>
	/// A button: its script on the object its UIButton is on.
	/// </summary>
	public static T Button<T>(Transform parent) where T : Component
	{
		return Part<UIButton>(parent).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// A prefab packed with the game: asleep under an inactive object kept across scene loads, so
	/// that what the game instantiates from it is active.
	/// </summary>
	public static GameObject Prefab(string name)
	{
		GameObject assets = new GameObject("Assets");
		assets.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(assets);
		GameObject prefab = new GameObject(name);
		prefab.transform.SetParent(assets.transform);
		return prefab;
	}

	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 3600;
		Start(Path.Combine(Path.GetTempPath(), "game-player"));
		string scene = Engine.CurrentScene;
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; i < frames; i++)
		{
			// Frames go at Unity's pace, 60 a second, so the network and file work the game waits for
			// keeps up with them.
			int ahead = (int)(i * 1000L / 60 - clock.ElapsedMilliseconds);
			if (ahead > 0)
			{
				Thread.Sleep(ahead);
			}
			Engine.RunFrame();
			if (Engine.CurrentScene != scene)
			{
				scene = Engine.CurrentScene;
				Debug.Log("Scene: " + scene);
			}
		}
		return Engine.Exceptions.Count == 0 ? 0 : 1;
	}
}
