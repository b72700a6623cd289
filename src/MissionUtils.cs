using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

/// <summary>
/// The player's progress through the missions and worlds, read from the user profile: which
/// missions and worlds are complete or unlocked, the stars won, the difficulties reached, and
/// starting a mission.
/// A mission has progress once it has been won; the progress holds the highest difficulty won and
/// the stars won there (starsAmount counts from 0 for one star). Three stars on a difficulty open
/// the next one. A mission is unlocked when its world is and its prerequisite mission is complete;
/// a world is unlocked when every mission of its prerequisite world on one side is complete.
/// </summary>
public static class MissionUtils
{
	private const string LAST_MISSION_PLAYED_KEY = "LAST_MISSION_PLAYED";
	private const string UNLOCKED_HERO_SLOTS_KEY = "UNLOCKED_HERO_SLOTS";

	private static UserProfile userProfile
	{
		get { return Singleton<UserProfileManager>.instance.userProfile; }
	}

	private static int maxDifficulty
	{
		get { return ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel; }
	}

	private static MissionProgress GetMissionProgress(string missionId)
	{
		MissionProgress progress = null;
		if (missionId != null && userProfile.missions != null)
		{
			userProfile.missions.TryGetValue(missionId, out progress);
		}
		return progress;
	}

	public static bool IsMissionComplete(string missionId)
	{
		return GetMissionProgress(missionId) != null;
	}

	public static bool IsMissionDifficultyCompleted(MissionDM mission, int difficulty)
	{
		MissionProgress progress = GetMissionProgress(mission.id);
		return progress != null && progress.difficulty >= difficulty;
	}

	/// <summary>
	/// The highest difficulty the player may play: the one reached, or the next one once the reached
	/// one has been won with every star.
	/// </summary>
	public static int GetMissionHighestDifficulty(MissionDM mission)
	{
		MissionProgress progress = GetMissionProgress(mission.id);
		if (progress == null)
		{
			return 1;
		}

		if ((int)progress.starsAmount + 1 >= ClientDataModel.maxStars && progress.difficulty < maxDifficulty)
		{
			return progress.difficulty + 1;
		}
		return progress.difficulty;
	}

	public static bool IsMissionUnlocked(string missionId)
	{
		MissionDM mission = ClientDataModel.current.missionsDM.TryGetValue(missionId);
		return mission != null && IsMissionUnlocked(mission);
	}

	public static bool IsMissionUnlocked(MissionDM mission)
	{
		if (mission == null)
		{
			return false;
		}
		if (mission.worldDM != null && !IsWorldUnlocked(mission.worldDM))
		{
			return false;
		}
		return string.IsNullOrEmpty(mission.prerequisite_MissionId) || IsMissionComplete(mission.prerequisite_MissionId);
	}

	public static bool IsWorldUnlocked(WorldDM world)
	{
		if (world == null)
		{
			return false;
		}
		if (string.IsNullOrEmpty(world.prerequisite_WorldId))
		{
			return true;
		}

		WorldDM prerequisite = ClientDataModel.current.worldsDM.TryGetValue(world.prerequisite_WorldId);
		return prerequisite == null || IsWorldCompleted(prerequisite, ForceSide.LIGHT_SIDE) || IsWorldCompleted(prerequisite, ForceSide.DARK_SIDE);
	}

	/// <summary>
	/// The world that the given one opens, or null for the last world.
	/// </summary>
	public static WorldDM GetNextWorld(WorldDM world)
	{
		WorldDM next = null;
		foreach (WorldDM candidate in ClientDataModel.current.worldsDM.Values)
		{
			if (candidate.prerequisite_WorldId == world.id && (next == null || PlanetOrder(candidate) < PlanetOrder(next)))
			{
				next = candidate;
			}
		}
		return next;
	}

	/// <summary>
	/// The mission that the given one opens, or null for the last mission of its line.
	/// </summary>
	public static MissionDM GetNextMission(MissionDM mission)
	{
		foreach (MissionDM candidate in ClientDataModel.current.missionsDM.Values)
		{
			if (candidate.prerequisite_MissionId == mission.id)
			{
				return candidate;
			}
		}
		return null;
	}

	/// <summary>
	/// The ids of the missions of the world, and of the world it opens, that are still locked; read
	/// before a mission ends, those unlocked afterwards are the ones the mission opened.
	/// </summary>
	public static string[] GetUnlockedMissionCandidates(WorldDM world)
	{
		List<string> candidates = new List<string>();
		AddLockedMissions(world, candidates);
		AddLockedMissions(GetNextWorld(world), candidates);
		return candidates.ToArray();
	}

	/// <summary>
	/// The progress of the mission started last, or null if none was started or it has no progress.
	/// </summary>
	public static MissionProgress GetLastMissionPlayed()
	{
		string missionId = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).GetValue<string>(LAST_MISSION_PLAYED_KEY, null);
		return GetMissionProgress(missionId);
	}

	/// <summary>
	/// The id of the farthest mission won on the side: the highest mission of the highest world.
	/// </summary>
	public static string GetFarthestMissionIdPerForceSide(ForceSide side)
	{
		MissionDM farthest = null;
		foreach (MissionDM mission in ClientDataModel.current.missionsDM.Values)
		{
			if (mission.forceSide != side || !IsMissionComplete(mission.id))
			{
				continue;
			}

			if (farthest == null || IsFartherThan(mission, farthest))
			{
				farthest = mission;
			}
		}
		return farthest != null ? farthest.id : string.Empty;
	}

	/// <summary>
	/// Stars won on the mission over every difficulty: all of them on each difficulty below the
	/// highest reached, and those won on the highest.
	/// </summary>
	public static int TotalStarsAcquiredInMission(string missionId)
	{
		MissionProgress progress = GetMissionProgress(missionId);
		if (progress == null)
		{
			return 0;
		}
		return (progress.difficulty - 1) * ClientDataModel.maxStars + (int)progress.starsAmount + 1;
	}

	public static int TotalStarsAcquiredInWorld(WorldDM world)
	{
		int stars = 0;
		foreach (MissionDM mission in world.missions)
		{
			stars += TotalStarsAcquiredInMission(mission.id);
		}
		return stars;
	}

	public static int TotalStarsAcquiredInWorld(string worldId)
	{
		return TotalStarsAcquiredInWorld(ClientDataModel.current.worldsDM[worldId]);
	}

	public static int TotalStarsInWorld(WorldDM world)
	{
		return world.missions.Count * ClientDataModel.maxStars * maxDifficulty;
	}

	/// <summary>
	/// Stars won in the world on each difficulty (1 to the highest), summed over its missions.
	/// </summary>
	public static Dictionary<int, int> GetWorldProgress(WorldDM world)
	{
		Dictionary<int, int> starsByDifficulty = new Dictionary<int, int>();
		for (int difficulty = 1; difficulty <= maxDifficulty; difficulty++)
		{
			starsByDifficulty[difficulty] = 0;
		}

		foreach (MissionDM mission in world.missions)
		{
			MissionProgress progress = GetMissionProgress(mission.id);
			if (progress == null)
			{
				continue;
			}

			for (int difficulty = 1; difficulty <= progress.difficulty && difficulty <= maxDifficulty; difficulty++)
			{
				starsByDifficulty[difficulty] += difficulty < progress.difficulty ? ClientDataModel.maxStars : (int)progress.starsAmount + 1;
			}
		}
		return starsByDifficulty;
	}

	public static string LocalizeDifficulty(int difficulty)
	{
		return Singleton<AppLocalization>.instance.Get(string.Format("Difficulty_{0}", difficulty));
	}

	/// <summary>
	/// What the mission still waits for, each with whether it is done: its world being unlocked and
	/// its prerequisite mission being won.
	/// </summary>
	public static Dictionary<string, bool> MissionLockedRequirements(MissionDM mission)
	{
		Dictionary<string, bool> requirements = new Dictionary<string, bool>();
		AppLocalization localization = Singleton<AppLocalization>.instance;

		if (mission.worldDM != null && !string.IsNullOrEmpty(mission.worldDM.prerequisite_WorldId))
		{
			WorldDM prerequisiteWorld = ClientDataModel.current.worldsDM.TryGetValue(mission.worldDM.prerequisite_WorldId);
			string worldName = prerequisiteWorld != null ? prerequisiteWorld.name : mission.worldDM.prerequisite_WorldId;
			requirements[string.Format(localization.Get("PreBattleLock_World"), worldName)] = IsWorldUnlocked(mission.worldDM);
		}

		if (!string.IsNullOrEmpty(mission.prerequisite_MissionId))
		{
			MissionDM prerequisite = ClientDataModel.current.missionsDM.TryGetValue(mission.prerequisite_MissionId);
			object missionIndex = prerequisite != null ? (object)prerequisite.missionIndex : mission.prerequisite_MissionId;
			requirements[string.Format(localization.Get("PreBattleLock_Mission"), missionIndex)] = IsMissionComplete(mission.prerequisite_MissionId);
		}

		return requirements;
	}

	/// <summary>
	/// True when the player has more hero slots than were last acknowledged.
	/// </summary>
	public static bool HasUnlockedHeroSlot()
	{
		int acknowledged = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).GetValue<int>(UNLOCKED_HERO_SLOTS_KEY, userProfile.heroSlots);
		return userProfile.heroSlots > acknowledged;
	}

	public static void UpdateUnlockedHeroSlots()
	{
		KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValue<int>(UNLOCKED_HERO_SLOTS_KEY, userProfile.heroSlots);
	}

	/// <summary>
	/// Starts the mission when the player has the energy it costs; otherwise offers the store.
	/// </summary>
	public static void CheckStartMission(int energyCost, Action startMission, Action goToStore)
	{
		if (userProfile.currentMissionEnergy >= energyCost)
		{
			startMission();
			return;
		}

		AppLocalization localization = Singleton<AppLocalization>.instance;
		PopupManager.ShowPopup(PopupDataModel.Ok(localization.Get("PreBattle_NoEnergy_Title"), localization.Get("PreBattle_NoEnergy_Msg"), goToStore, SceneRegistry.GenericPopUpScene));
	}

	/// <summary>
	/// Goes to the battle with the mission at the difficulty, remembering it as the last played.
	/// </summary>
	public static void StartMission(MissionDM mission, int difficulty, bool addToHistory = true)
	{
		KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValue<string>(LAST_MISSION_PLAYED_KEY, mission.id);

		// The uid joins the user id, the mission id and a random value, so each run has its own.
		string missionUid = userProfile.basicUserData._id + mission.id + UnityEngine.Random.value.ToString();
		SceneTransitionManager.PushToScene(
			SceneRegistry.MiniGameScene,
			new MiniGameSceneController.Model()
			{
				missionId = mission.id,
				difficulty = difficulty,
				towerLevel = 1,
				missionUid = missionUid
			},
			addToHistory);
	}

	private static bool IsWorldCompleted(WorldDM world, ForceSide side)
	{
		bool hasMissions = false;
		foreach (MissionDM mission in world.missions)
		{
			if (mission.forceSide != side)
			{
				continue;
			}
			hasMissions = true;
			if (!IsMissionComplete(mission.id))
			{
				return false;
			}
		}
		return hasMissions;
	}

	/// <summary>
	/// A world's place in the planet order: its planet index, a number written as text.
	/// </summary>
	private static int PlanetOrder(WorldDM world)
	{
		int order;
		return world != null && int.TryParse(world.planetIndex, out order) ? order : 0;
	}

	private static bool IsFartherThan(MissionDM mission, MissionDM other)
	{
		int worldIndex = PlanetOrder(mission.worldDM);
		int otherWorldIndex = PlanetOrder(other.worldDM);
		if (worldIndex != otherWorldIndex)
		{
			return worldIndex > otherWorldIndex;
		}
		return mission.missionIndex > other.missionIndex;
	}

	private static void AddLockedMissions(WorldDM world, List<string> missionIds)
	{
		if (world == null || world.missions == null)
		{
			return;
		}

		foreach (MissionDM mission in world.missions)
		{
			if (!IsMissionUnlocked(mission))
			{
				missionIds.Add(mission.id);
			}
		}
	}
}
