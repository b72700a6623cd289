using System;
using System.Collections.Generic;

/// <summary>
/// Where one item can be earned: the missions (with, per difficulty, how the mission gives it), the
/// store offers and the unfinished achievements that reward it. ItemLocationManager fills one per
/// item and rebuilds the changing part on every profile update.
/// </summary>
public class ItemLocation
{
	/// <summary>
	/// How a mission difficulty gives the item, from never to the surest: a chance on the roulette,
	/// the reward of the first clear, or the reward of every clear. A difficulty keeps the surest
	/// way it was given.
	/// </summary>
	public enum MissionItemPriority
	{
		NEVER,
		CHANCE,
		FIRSTCLEAR,
		MISSIONREWARD
	}

	/// <summary>
	/// One mission that gives the item. priorities holds one entry per difficulty, index
	/// difficulty - 1; NEVER where that difficulty does not give it.
	/// </summary>
	public class MissionItemLocation
	{
		public string id;
		public MissionItemPriority[] priorities = new MissionItemPriority[0];

		public MissionItemLocation(string missionId)
		{
			id = missionId;
		}

		/// <summary>
		/// Grows the list up to the difficulty, and keeps the surer of the old and the new way.
		/// </summary>
		public void Set(int difficulty, MissionItemPriority priority)
		{
			if (difficulty < 1)
			{
				return;
			}

			if (priorities.Length < difficulty)
			{
				Array.Resize(ref priorities, difficulty);
			}

			if (priority > priorities[difficulty - 1])
			{
				priorities[difficulty - 1] = priority;
			}
		}

		public bool givesItem
		{
			get
			{
				return Array.Exists(priorities, p => p != MissionItemPriority.NEVER);
			}
		}
	}

	public Dictionary<string, MissionItemLocation> missions = new Dictionary<string, MissionItemLocation>();
	public List<string> storeOffers = new List<string>();
	public List<string> achievements = new List<string>();

	public void AddMissionItem(string missionId, int difficulty, MissionItemPriority priority)
	{
		MissionItemLocation mission;
		if (!missions.TryGetValue(missionId, out mission))
		{
			mission = new MissionItemLocation(missionId);
			missions[missionId] = mission;
		}
		mission.Set(difficulty, priority);
	}

	/// <summary>
	/// An offer is listed once, however many of its reward sets give the item.
	/// </summary>
	public void AddStoreItem(string offerId)
	{
		if (!storeOffers.Contains(offerId))
		{
			storeOffers.Add(offerId);
		}
	}

	public void AddAchievementItem(string achievementId)
	{
		if (!achievements.Contains(achievementId))
		{
			achievements.Add(achievementId);
		}
	}

	/// <summary>
	/// Drops what a profile update recomputes (the store offers, and the roulette and first-clear
	/// ways of the missions), keeping the fixed mission rewards and the achievements, which are
	/// found only once. A mission left with no way to give the item is removed.
	/// </summary>
	public void Reset()
	{
		storeOffers.Clear();

		List<string> emptyMissions = new List<string>();
		foreach (MissionItemLocation mission in missions.Values)
		{
			for (int i = 0; i < mission.priorities.Length; i++)
			{
				if (mission.priorities[i] != MissionItemPriority.MISSIONREWARD)
				{
					mission.priorities[i] = MissionItemPriority.NEVER;
				}
			}

			if (!mission.givesItem)
			{
				emptyMissions.Add(mission.id);
			}
		}

		foreach (string missionId in emptyMissions)
		{
			missions.Remove(missionId);
		}
	}
}
