// The host's part of the menus' scenes: the inbox, trophies, enemies, credits, settings, tasks and friends.
using System;
using UnityEngine;

public static partial class GameHost
{
	/// <summary>
	/// What the menus' scenes hold beyond blank references: their lists' rows, the prefabs they
	/// instantiate, and labels with their localized formats.
	/// </summary>
	static void BuildMenus(GameObject root, GameObject controller)
	{
		InboxPopUpController inbox = controller.GetComponent<InboxPopUpController>();
		if (inbox != null)
		{
			// The messages' list and its row.
			inbox.table = List<ScrollableList>(root, controller, typeof(InboxListItemController));
		}
		TrophyController trophies = controller.GetComponent<TrophyController>();
		if (trophies != null)
		{
			// The count of completed trophies; the trophies' list, two a row; the categories' filter buttons.
			trophies.amountLabel = Label(controller, "{0}/{1}");
			trophies.table = List<ScrollableList>(root, controller, typeof(TrophyListItem));
			TrophyListItem.ItemData slot = new TrophyListItem.ItemData { achievementRewardList = new AchievementRewardController[0], rewardIconContainer = new Transform[0] };
			trophies.table.listItemPrefab.GetComponent<TrophyListItem>().items = new[] { slot, slot };
			trophies.buttonTable = List<ScrollableList>(root, controller, typeof(TrophyFilterButton));
		}
		EnemyCollectionController enemies = controller.GetComponent<EnemyCollectionController>();
		if (enemies != null)
		{
			// Each side's count of enemies seen; the enemies' list, four a row.
			enemies.lightSideCounter = Label(controller, "{0}/{1}");
			enemies.darkSideCounter = Label(controller, "{0}/{1}");
			enemies.table = List<ScrollableList>(root, controller, typeof(EnemyCollectionItemSetController));
			EnemyCollectionItemSetController row = enemies.table.listItemPrefab.GetComponent<EnemyCollectionItemSetController>();
			for (int i = 0; i < 4; i++)
			{
				row.items.Add(Part<EnemyCollectionItemController>(row.transform));
			}
		}
		AlvaLor.EndingCreditsRenderer credits = controller.GetComponent<AlvaLor.EndingCreditsRenderer>();
		if (credits != null)
		{
			// The credits' pages that fade in and out, the sections that scroll and their lines; each
			// page and section fades as a whole.
			Transform prefabs = Asleep(root);
			credits.fadeEntryCurve = AnimationCurve.Linear(0, 0, 1, 1);
			credits.fadeInOutEntriesPrefab = Part<AlvaLor.SimpleEntry>(prefabs);
			credits.fadeInOutEntriesPrefab.entryContainer = credits.fadeInOutEntriesPrefab.gameObject.AddComponent<UIWidget>();
			credits.scrollObjectsContainerPrefab = Part<AlvaLor.ScrollDownEntry>(prefabs);
			credits.scrollObjectsContainerPrefab.entryContainer = credits.scrollObjectsContainerPrefab.gameObject.AddComponent<UIWidget>();
			credits.scrollObjectsItemPrefab = Part<AlvaLor.ScrollDownItem>(prefabs);
		}
		if (controller.GetComponent<SettingsPopUpController>() != null)
		{
			// The sound, music, vibration and effects switches.
			Part<AudioVibrationController>(controller.transform);
		}
		BuildTasks(root, controller);
		AskAndSendLivesPopUpController friends = controller.GetComponent<AskAndSendLivesPopUpController>();
		if (friends != null)
		{
			// The friends' list and its row, a friend in it: a profile button on the friend's slot
			// and a switch to send to the friend.
			friends.table = List<ScrollableList>(root, controller, typeof(SelectableUserItemController));
			SelectableUserItemController row = friends.table.listItemPrefab.GetComponent<SelectableUserItemController>();
			Transform slot = Part<Transform>(row.transform);
			Part<UIButton>(slot).onClick.Add(new EventDelegate(row, "OnUserProfileButton"));
			UIToggle send = Part<UIToggle>(slot);
			send.onChange.Add(new EventDelegate(row, "OnChange"));
			row.items.Add(new SelectableUserItemController.ItemData
			{
				root = slot.gameObject,
				userNameLabel = Part<UILabel>(slot),
				timerRoot = Part<Transform>(slot).gameObject,
				timerLabel = Part<TimerController>(slot),
				userPicture = Part<UITexture>(slot),
				sendOption = new SelectableUserItemController.CheckBoxOption
				{
					optionContainer = send.gameObject,
					optionTogle = send,
					optionEnabledState = Part<Transform>(send.transform).gameObject,
					optionDisabledState = Part<Transform>(send.transform).gameObject
				}
			});
		}
	}

	/// <summary>
	/// What the tasks' popups hold beyond blank references.
	/// </summary>
	static void BuildTasks(GameObject root, GameObject controller)
	{
		TaskAcceleratorPopupController accelerators = controller.GetComponent<TaskAcceleratorPopupController>();
		if (accelerators != null)
		{
			// The accelerators' list and its row, a button whose icon dims while none is held.
			accelerators.table = List<ScrollableList>(root, controller, typeof(UIButton), typeof(TaskAcceleratorListItemController));
			TaskAcceleratorListItemController row = accelerators.table.listItemPrefab.GetComponent<TaskAcceleratorListItemController>();
			row.acceleratorProxy = Part<CurrencyProxy>(row.transform);
			row.acceleratorProxy.gameObject.AddComponent<AnimatedColor>();
		}
		TaskChampionRequirementsPopupController requirements = controller.GetComponent<TaskChampionRequirementsPopupController>();
		if (requirements != null)
		{
			// The requirements' view, a camera dragged between its corners, and its item: a slot's
			// requirements, a line for each of class, champion, level and rarity.
			requirements.draggableCamera = Part<UIDraggableCamera>(controller.transform);
			requirements.draggableCamera.gameObject.AddComponent<ScrollableListViewport>();
			requirements.reqPrefab = Part<TaskChampionRequirementsListItemController>(Asleep(root));
			requirements.reqPrefab.reqItems = new PreBattleLockItem[4];
			for (int i = 0; i < 4; i++)
			{
				requirements.reqPrefab.reqItems[i] = Part<PreBattleLockItem>(requirements.reqPrefab.transform);
			}
		}
	}

	/// <summary>
	/// A label holding its text as the scene's art does: a format its script fills in.
	/// </summary>
	static UILabel Label(GameObject parent, string format)
	{
		UILabel label = Part<UILabel>(parent.transform);
		label.text = format;
		return label;
	}
}
