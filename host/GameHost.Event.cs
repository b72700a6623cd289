// The host's part for the live event's screens: the rows, slots and prefabs their art holds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
	/// <summary>
	/// The reward slots a tier or a points level of the event's rewards shows.
	/// </summary>
	const int EventRewardSlots = 3;

	/// <summary>
	/// Builds what the live event's scenes hold beyond blank references: their lists' rows, the
	/// board's challenge slots, and the prefabs the screens make their rows from.
	/// </summary>
	static void BuildEvent(GameObject root, GameObject controller)
	{
		EventPreviousResultController previous = controller.GetComponent<EventPreviousResultController>();
		if (previous != null)
		{
			// A reward's row.
			previous.eventRewardItem = Part<EventRewardItemController>(Asleep(root)).gameObject;
		}
		PreBattleEventBoardController board = controller.GetComponent<PreBattleEventBoardController>();
		if (board != null)
		{
			// The board's slots, a button for each difficulty in its order.
			board.boardContainer = Part<Transform>(controller.transform).gameObject;
			for (int i = 0; i < 3; i++)
			{
				Button<ChallengeSlotController>(board.boardContainer.transform).index = i;
			}
		}
		EventRewardSceneController rewards = controller.GetComponent<EventRewardSceneController>();
		if (rewards != null)
		{
			// The daily and top 100 tables, a page of four bracket tiers each; the points table, a page
			// of four levels; each with its page index under it.
			rewards.dailyTable = TiersTable(root, controller);
			rewards.top100Table = TiersTable(root, controller);
			rewards.pointsTable = List<CenteredScrollableList>(root, controller, typeof(PointsRewardSetItemController));
			rewards.pointsTable._orientation = ScrollableList.Orientation.Horizontal;
			PointsRewardSetItemController levels = rewards.pointsTable.listItemPrefab.GetComponent<PointsRewardSetItemController>();
			for (int i = 0; i < 4; i++)
			{
				PointsRewardItemController level = Part<PointsRewardItemController>(levels.transform);
				// The level's label: its points, in the text the art holds.
				level.pointsLabel = Part<UILabel>(level.transform);
				level.pointsLabel.text = "{0}";
				RewardSlots(level.transform, level.items);
				levels.items.Add(level);
			}
			PageIndexController index = Part<PageIndexController>(Asleep(root));
			rewards.dailySlider = Part<SliderController>(controller.transform);
			rewards.pointsSlider = Part<SliderController>(controller.transform);
			rewards.top100Slider = Part<SliderController>(controller.transform);
			rewards.dailySlider.prefab = rewards.pointsSlider.prefab = rewards.top100Slider.prefab = index;
		}
		EventDailyLeaderboardController leaderboard = controller.GetComponent<EventDailyLeaderboardController>();
		if (leaderboard != null)
		{
			// A past day's bullet.
			leaderboard.bulletPrefab = Part<EventLeaderboardSwitch>(Asleep(root)).gameObject;
		}
		EventResultsController results = controller.GetComponent<EventResultsController>();
		if (results != null)
		{
			// The event's days, a row each.
			results.table = List<ScrollableList>(root, controller, typeof(DayResultItemController));
		}
		if (controller.GetComponent<EventCenterController>() != null)
		{
			// The entry to the event champion's offer.
			Button<EventCenterChampionController>(controller.transform);
		}
		EventHowToPlayController help = controller.GetComponent<EventHowToPlayController>();
		if (help != null)
		{
			// The help's topics, a row each.
			help.howToPlayTopicsList = List<ScrollableList>(root, controller, typeof(HowToPlayItem));
		}
	}

	/// <summary>
	/// A table of pages side by side, each of four bracket tiers: a tier's rank range, in the text
	/// the art holds, and its rewards.
	/// </summary>
	static CenteredScrollableList TiersTable(GameObject root, GameObject controller)
	{
		CenteredScrollableList table = List<CenteredScrollableList>(root, controller, typeof(DailyRewardSetItemController));
		table._orientation = ScrollableList.Orientation.Horizontal;
		DailyRewardSetItemController page = table.listItemPrefab.GetComponent<DailyRewardSetItemController>();
		for (int i = 0; i < 4; i++)
		{
			DailyRewardItemController tier = Part<DailyRewardItemController>(page.transform);
			tier.positionLabel = Part<UILabel>(tier.transform);
			tier.positionLabel.text = "{0}-{1}";
			RewardSlots(tier.transform, tier.items);
			page.items.Add(tier);
		}
		return table;
	}

	/// <summary>
	/// A row's reward slots, buttons that open the reward's popup.
	/// </summary>
	static void RewardSlots(Transform parent, List<RewardDisplayController> slots)
	{
		for (int i = 0; i < EventRewardSlots; i++)
		{
			slots.Add(Button<RewardDisplayController>(parent));
		}
	}

	/// <summary>
	/// The live event's entry on the home's list, as the worlds' list loads it by the event's screen asset: a
	/// prefab with its script.
	/// </summary>
	static UnityEngine.Object EventScreenAsset(string path, Type type)
	{
		ClientDataModel dm = ClientDataModel.current;
		if (dm == null || !dm.eventScreensDM.Values.Concat(dm.arenaEventScreensDM.Values).Any(a => LoadPath(a.assetName) == path))
		{
			return null;
		}
		return Prefab(path).AddComponent<EventSelectionListItemController>().gameObject;
	}
}
