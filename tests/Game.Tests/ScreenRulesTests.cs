using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the champion, level-up, how-to-get and task screens rest on, on a small data model
/// and profile built here: the profile goes in as the server's answers bring it, through
/// UserProfileManager.UpdateUserProfile.
/// </summary>
public class ScreenRulesTests
{
	const string ChampionId = "CH_1";
	const string InstanceId = "CI_1";
	const string TaskId = "TASK_1";

	public ScreenRulesTests()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "screen-rules-" + Guid.NewGuid().ToString("N"));

		ClientDataModel dataModel = SmallDataModel();
		ClientDataModel.SetCurrent(dataModel);
		dataModel.PostProcess();
	}

	[Fact]
	public void ChampionLevelFollowsItsXpUpToItsRaritysCap()
	{
		// Levels start at 0, 100, 250, 500 and 1000 xp; the first rarity caps the level at 3, the second at 5.
		UserProfileManager.instance.UpdateUserProfile(Profile(0, Champion("R_1", 150)));
		ChampionInstance champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(2, champion.level);
		Assert.Equal(50, champion.CurrentXPtoDisplay());
		Assert.Equal(150, champion.NextLevelXPtoDisplay());

		// Past the cap the xp is kept, but the level waits for a promotion.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { champions = Champions(Champion("R_1", 600)) });
		champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(3, champion.level);
		Assert.Equal(0, champion.CurrentXPtoDisplay());
		Assert.Equal(0, champion.NextLevelXPtoDisplay());

		UserProfileManager.instance.UpdateUserProfile(new UserProfile { champions = Champions(Champion("R_2", 600)) });
		champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(5, champion.currentMaxLevel);
		Assert.Equal(4, champion.level);
		Assert.Equal(100, champion.CurrentXPtoDisplay());
		Assert.Equal(500, champion.NextLevelXPtoDisplay());
	}

	[Fact]
	public void RankUpShowsTheLevelUpPopupFromTheOldRankToTheNewOne()
	{
		BridaFen.Common.Singleton.Singleton<LevelUpUtils>.Instantiate();

		// The first load of the profile is no rank-up.
		UserProfileManager.instance.UpdateUserProfile(Profile(50, Champion("R_1", 0)));
		Engine.RunFrames(3);
		Assert.Null(PopupManager.CurrentPopupDM);

		// Ranks start at 0, 100 and 300 points: 350 points is rank 3, whose energy cap is higher.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { basicUserData = new BasicUserData { playerRankPoints = 350 } });
		Engine.RunFrames(3);

		LevelUpPopUpController.Model popup = Assert.IsType<LevelUpPopUpController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(SceneRegistry.LevelUpPopUpScene, popup.scene);
		Assert.Equal(1, popup.oldLevel);
		Assert.Equal(3, popup.newLevel);
		Assert.True(popup.showNewEnergyCap);
		Assert.Equal(1, PopupManager.PopupCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ItemLocationsPointAtTheMissionThatGivesTheItem()
	{
		SetOnline();
		UserProfileManager.instance.UpdateUserProfile(Profile(0, Champion("R_1", 0)));
		ItemLocationManager manager = BridaFen.Common.Singleton.Singleton<ItemLocationManager>.Instantiate();
		Assert.True(Engine.RunUntil(() => !manager.isLoading, 10));

		// Every clear of the mission gives parts; its first clear gives gems while it is not won.
		ItemLocation parts = manager.itemLocations["PARTS"];
		Assert.Equal(new[] { ItemLocation.MissionItemPriority.MISSIONREWARD }, parts.missions["M_1"].priorities);
		Assert.Equal(new[] { ItemLocation.MissionItemPriority.FIRSTCLEAR }, manager.itemLocations["GEMS"].missions["M_1"].priorities);

		// Winning it: the profile update recomputes the locations on the work queue.
		Dictionary<string, MissionProgress> missions = new Dictionary<string, MissionProgress>();
		missions["M_1"] = new MissionProgress { id = "M_1", difficulty = 1, starsAmount = StarsAmount.ONE };
		// The work runs on WorkQueue's thread, in real time rather than in frames.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { missions = missions });
		Assert.True(SpinWait.SpinUntil(() => !manager.isLoading, TimeSpan.FromSeconds(10)));

		Assert.Equal(new[] { ItemLocation.MissionItemPriority.MISSIONREWARD }, manager.itemLocations["PARTS"].missions["M_1"].priorities);
		Assert.Empty(manager.itemLocations["GEMS"].missions);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TaskGoesFromReadyThroughItsRunToCooldownAsTheServerAnswers()
	{
		UserProfileManager.instance.UpdateUserProfile(Profile(150, Champion("R_1", 0)));
		TaskDM taskDM = ClientDataModel.current.tasksDM[TaskId];
		ChampionInstance champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(TaskProgress.TaskStatus.READY, taskDM.progress.status);

		// Begin: the champion is sent for an hour.
		long now = TimeUtility.ServerTs;
		Task task = new Task { taskId = TaskId, champions = new[] { new TaskChampionSlot { championId = InstanceId, position = 0 } }, endTs = now + 3600 * 1000 };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.IN_PROGRESS, taskDM.progress.status);
		Assert.Same(champion, Assert.Single(taskDM.progress.champions));
		Assert.True(champion.isInTask);

		// Accelerate: it ends now.
		task = new Task { taskId = TaskId, champions = task.champions, endTs = now };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.FINISHED, taskDM.progress.status);

		// Claim: the champion is back, and the task rests for its cooldown.
		task = new Task { taskId = TaskId, champions = new TaskChampionSlot[0], endTs = now, claimTs = now, timesCompleted = 1 };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.COOLDOWN, taskDM.progress.status);
		Assert.False(champion.isInTask);
		Assert.True(taskDM.progress.isComplete);
	}

	/// <summary>
	/// The managers that wait for the game to be online (ItemLocationManager) find it online: the
	/// boot and the server are not part of these tests, so the manager is made without its Awake
	/// (which starts the boot) and its state set as the end of GoOnline sets it.
	/// </summary>
	static void SetOnline()
	{
		GameObject go = new GameObject("InitializationManager");
		go.SetActive(false);
		InitializationManager manager = go.AddComponent<InitializationManager>();
		typeof(InitializationManager).GetField("currentState", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(manager, InitializationManager.State.OnlineReady);
		typeof(SingletonMonoBehaviour<InitializationManager>).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic)
			.SetValue(null, manager);
	}

	static ChampionInstance Champion(string rarityId, int xp)
	{
		return new ChampionInstance { id = InstanceId, championId = ChampionId, rarityId = rarityId, xp = xp };
	}

	static Dictionary<string, ChampionInstance> Champions(ChampionInstance champion)
	{
		Dictionary<string, ChampionInstance> champions = new Dictionary<string, ChampionInstance>();
		champions[champion.id] = champion;
		return champions;
	}

	static Dictionary<string, Task> Tasks(Task task)
	{
		Dictionary<string, Task> tasks = new Dictionary<string, Task>();
		tasks[task.taskId] = task;
		return tasks;
	}

	/// <summary>
	/// A whole profile, as the login brings it: one champion, no relics, towers, missions or tasks.
	/// </summary>
	static UserProfile Profile(int rankPoints, ChampionInstance champion)
	{
		Dictionary<ForceSide, ForceSideTowers> towers = new Dictionary<ForceSide, ForceSideTowers>();
		towers[ForceSide.LIGHT_SIDE] = new ForceSideTowers { towers = new TowerClassInfo[0] };
		towers[ForceSide.DARK_SIDE] = new ForceSideTowers { towers = new TowerClassInfo[0] };
		return new UserProfile
		{
			basicUserData = new BasicUserData { playerRankPoints = rankPoints },
			currencies = new Dictionary<string, int>(),
			decks = new HeroDecks { lightSide = new string[0], darkSide = new string[0] },
			missions = new Dictionary<string, MissionProgress>(),
			relics = new Dictionary<string, RelicInstance>(),
			towers = towers,
			achievements = new Dictionary<string, Achievement>(),
			champions = Champions(champion),
			tasks = new Dictionary<string, Task>()
		};
	}

	/// <summary>
	/// Every table empty, as a data model file with nothing in them reads, then: the champion level
	/// and player rank tables, one champion with two rarities, one world with one mission whose
	/// clears give parts and whose first clear gives gems, and one task.
	/// </summary>
	static ClientDataModel SmallDataModel()
	{
		ClientDataModel dataModel = new ClientDataModel();
		foreach (FieldInfo field in typeof(ClientDataModel).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (field.GetValue(dataModel) == null && typeof(IEnumerable).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(string))
			{
				field.SetValue(dataModel, Activator.CreateInstance(field.FieldType));
			}
		}
		dataModel.generalConfigDM = new GeneralConfigDM { maxPlayerRank = 3, taskUnlockPlayerRank = 2 };
		dataModel.missionsControlVarsDM = new MissionsControlVarsDM { maxDifficultyLevel = 3, requiredPlayerRankForRaid = 10, requiredPlayerRankForMultipleRaid = 10 };
		dataModel.entitiesControlVarsDM = new EntitiesControlVarsDM();

		int[] levelXp = { 0, 100, 250, 500, 1000 };
		for (int i = 0; i < levelXp.Length; i++)
		{
			int delta = i + 1 < levelXp.Length ? levelXp[i + 1] - levelXp[i] : 0;
			dataModel.championsXPRequirementsDM[(i + 1).ToString()] = new ChampionXPRequirementDM { cumulativeXP = levelXp[i], deltaXP = delta };
		}
		dataModel.playerRankRequirementsDM["1"] = new PlayerRankRequirementDM { cumulativePlayerRankXP = 0, delta = 100, maxEnergyCap = 20 };
		dataModel.playerRankRequirementsDM["2"] = new PlayerRankRequirementDM { cumulativePlayerRankXP = 100, delta = 200, maxEnergyCap = 20 };
		dataModel.playerRankRequirementsDM["3"] = new PlayerRankRequirementDM { cumulativePlayerRankXP = 300, delta = 0, maxEnergyCap = 25 };

		dataModel.championRaritiesDM["R_1"] = new ChampionRarityDM { id = "R_1", rarityLevel = 1, baseMaxLevel = 3, minDamage = 10, minHP = 100, perkIds = new string[0] };
		dataModel.championRaritiesDM["R_2"] = new ChampionRarityDM { id = "R_2", rarityLevel = 2, baseMaxLevel = 5, minDamage = 15, minHP = 150, perkIds = new string[0] };
		dataModel.championsDM[ChampionId] = new ChampionDM
		{
			id = ChampionId,
			forceSide = ForceSide.LIGHT_SIDE,
			championRarityIds = new[] { "R_1", "R_2" },
			starting_championRarityId = "R_1",
			badge_currencyId = "BADGES_1"
		};

		dataModel.currenciesDM["PARTS"] = new CurrencyDM { id = "PARTS", showHowToGet = true };
		dataModel.currenciesDM["GEMS"] = new CurrencyDM { id = "GEMS", showHowToGet = true };
		dataModel.worldsDM["W_1"] = new WorldDM { id = "W_1", missionDefs = new[] { new MissionDef { lightSide_missionId = "M_1", darkSide_missionId = "M_2" } } };
		dataModel.missionsDM["M_1"] = new MissionDM { id = "M_1", forceSide = ForceSide.LIGHT_SIDE, missionIndex = 1 };
		dataModel.missionsDM["M_2"] = new MissionDM { id = "M_2", forceSide = ForceSide.DARK_SIDE, missionIndex = 1 };
		dataModel.missionsInfoDM["M_1"] = new MissionInfoDM
		{
			missionId = "M_1",
			info = new[] { new MissionInfoObjectDM { difficulty = 1, rewardSetId = "RS_CLEAR", firstTimeClear_RewardSetId = "RS_FIRST", rouletteLotKey = "LOT_NONE" } }
		};
		dataModel.missionRewardSetsDM["RS_CLEAR"] = new RewardSetDM { id = "RS_CLEAR", rewardItems = new[] { new RewardItem { rewardId = "PARTS", rewardType = RewardType.CURRENCY, rewardAmount = 5 } } };
		dataModel.missionRewardSetsDM["RS_FIRST"] = new RewardSetDM { id = "RS_FIRST", rewardItems = new[] { new RewardItem { rewardId = "GEMS", rewardType = RewardType.CURRENCY, rewardAmount = 10 } } };

		dataModel.tasksDM[TaskId] = new TaskDM
		{
			id = TaskId,
			currencyId = "PARTS",
			forceSide = ForceSide.LIGHT_SIDE,
			championReqs = new[] { new TaskChampionRequirementDM() },
			taskType = TaskType.STANDARD,
			durationSeconds = 3600,
			coolDownSeconds = 600,
			minPlayerRank = 2
		};
		return dataModel;
	}
}
