using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The data model as the game loads it (Thrift binary read back, made current, post-processed) and
/// the rules of its classes that the game's own code and the champion, level-up, how-to-get and
/// task screens rest on, on a small data model and profile built here: the profile goes in as the
/// server's answers bring it, through UserProfileManager.UpdateUserProfile.
/// </summary>
public class DataModelTests
{
	const string InstanceId = "CI_1";

	public DataModelTests()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "data-model-" + Guid.NewGuid().ToString("N"));
		ClientDataModel.current = null;
		ClientDataModel.postProcessFinished = false;
		TimeUtility.SetServerTime(TimeUtility.DeviceTs);
	}

	static readonly long Hour = 3600000L;

	/// <summary>
	/// A small data model: the champion level and player rank tables, world w1 (light missions L1,
	/// L2 and dark D1, D2, defined out of order; L1's clears give parts and its first clear gems),
	/// world w2 opened by w1, a champion with two rarities and a perk, a skill with its effect,
	/// trigger, scope and status, two towers of one class, a two-step step-up offer, a standard and
	/// a planetary task and an event. Every other table is empty, as the server sends it.
	/// </summary>
	static ClientDataModel SmallDataModel()
	{
		ClientDataModel dm = new ClientDataModel();
		foreach (FieldInfo f in typeof(ClientDataModel).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(dm) == null && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
				f.SetValue(dm, Activator.CreateInstance(f.FieldType));
		}
		foreach (PropertyInfo p in typeof(ClientDataModel).GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			if (p.CanWrite && p.GetValue(dm) == null && p.PropertyType.GetConstructor(Type.EmptyTypes) != null)
				p.SetValue(dm, Activator.CreateInstance(p.PropertyType));
		}
		dm.generalConfigDM.maxPlayerRank = 3;
		dm.generalConfigDM.taskUnlockPlayerRank = 2;
		dm.missionsControlVarsDM.maxDifficultyLevel = 3;
		dm.missionsControlVarsDM.requiredPlayerRankForRaid = 10;
		dm.missionsControlVarsDM.requiredPlayerRankForMultipleRaid = 10;

		int[] levelXp = { 0, 100, 250, 500, 1000 };
		for (int i = 0; i < levelXp.Length; i++)
		{
			int delta = i + 1 < levelXp.Length ? levelXp[i + 1] - levelXp[i] : 0;
			dm.championsXPRequirementsDM[(i + 1).ToString()] = new ChampionXPRequirementDM { cumulativeXP = levelXp[i], deltaXP = delta };
		}
		dm.playerRankRequirementsDM["1"] = new PlayerRankRequirementDM { cumulativePlayerRankXP = 0, delta = 100, maxEnergyCap = 20 };
		dm.playerRankRequirementsDM["2"] = new PlayerRankRequirementDM { cumulativePlayerRankXP = 100, delta = 200, maxEnergyCap = 20 };
		dm.playerRankRequirementsDM["3"] = new PlayerRankRequirementDM { cumulativePlayerRankXP = 300, delta = 0, maxEnergyCap = 25 };

		dm.worldsDM["w1"] = new WorldDM
		{
			id = "w1", planetIndex = "1", forceSide = ForceSide.LIGHT_SIDE, playable = true,
			lightSide_Faction = Faction.REBELS, darkSide_Faction = Faction.EMPIRE,
			missionDefs = new[]
			{
				new MissionDef { lightSide_missionId = "L2", darkSide_missionId = "D2" },
				new MissionDef { lightSide_missionId = "L1", darkSide_missionId = "D1" },
			},
		};
		dm.worldsDM["w2"] = new WorldDM
		{
			id = "w2", planetIndex = "2", prerequisite_WorldId = "w1", playable = true,
			missionDefs = new[] { new MissionDef { lightSide_missionId = "L3", darkSide_missionId = "D3" } },
		};
		AddMission(dm, "L1", ForceSide.LIGHT_SIDE, 1, null);
		AddMission(dm, "L2", ForceSide.LIGHT_SIDE, 2, "L1");
		AddMission(dm, "D1", ForceSide.DARK_SIDE, 1, null);
		AddMission(dm, "D2", ForceSide.DARK_SIDE, 2, "D1");
		AddMission(dm, "L3", ForceSide.LIGHT_SIDE, 3, "L2");
		AddMission(dm, "D3", ForceSide.DARK_SIDE, 3, "D2");
		dm.waveDialogsDM["wd1"] = new WaveDialogDM { id = "wd1", championId = "c1" };
		dm.currenciesDM["PARTS"] = new CurrencyDM { id = "PARTS", showHowToGet = true };
		dm.currenciesDM["GEMS"] = new CurrencyDM { id = "GEMS", showHowToGet = true };
		dm.missionsInfoDM["L1"] = new MissionInfoDM
		{
			missionId = "L1",
			info = new[] { new MissionInfoObjectDM { difficulty = 1, rewardSetId = "RS_CLEAR", firstTimeClear_RewardSetId = "RS_FIRST", rouletteLotKey = "LOT_NONE" } }
		};
		dm.missionRewardSetsDM["RS_CLEAR"] = new RewardSetDM { id = "RS_CLEAR", rewardItems = new[] { new RewardItem { rewardId = "PARTS", rewardType = RewardType.CURRENCY, rewardAmount = 5 } } };
		dm.missionRewardSetsDM["RS_FIRST"] = new RewardSetDM { id = "RS_FIRST", rewardItems = new[] { new RewardItem { rewardId = "GEMS", rewardType = RewardType.CURRENCY, rewardAmount = 10 } } };

		dm.perksDM["p1"] = new PerkDM { id = "p1", reqChampionLevel = 5, reqItems = new[] { new CurrencyAmount("badge_c1", 10) } };
		dm.championRaritiesDM["r1"] = new ChampionRarityDM { id = "r1", rarityLevel = 1, baseMaxLevel = 3, minDamage = 10, minHP = 100, perkIds = new[] { "p1" } };
		dm.championRaritiesDM["r2"] = new ChampionRarityDM { id = "r2", rarityLevel = 2, baseMaxLevel = 5, minDamage = 15, minHP = 150, perkIds = new string[0] };
		dm.championsDM["c1"] = new ChampionDM { id = "c1", forceSide = ForceSide.LIGHT_SIDE, badge_currencyId = "badge_c1", championRarityIds = new[] { "r2", "r1" }, starting_championRarityId = "r1" };

		dm.ammountsDM["a1"] = new AmountDM { id = "a1", value = 0.5f };
		dm.effectsDM["e1"] = new EffectDM { id = "e1", amountIds = new[] { "a1" }, statusIds = new[] { "st1" } };
		dm.effectsDM["e2"] = new EffectDM { id = "e2", amountIds = new[] { "a1" }, statusIds = new string[0] };
		dm.statusesDM["st1"] = new StatusDM { id = "st1", effectId = "e2", duration = 2f };
		dm.skillTriggersDM["t1"] = new SkillTriggerDM { id = "t1", amountIds = new[] { "a1" } };
		dm.skillScopesDM["sc1"] = new SkillScopeDM { id = "sc1", radius = 3f };
		dm.skillsDM["s1"] = new SkillDM { id = "s1", effectIds = new[] { "e1" }, skillTriggerId = "t1", skillScopeId = "sc1", cooldown = 4f };

		dm.towersDM["tw1"] = new TowerDM { id = "tw1", towerClass = TowerClass.ARTILLERY };
		dm.towersDM["tw2"] = new TowerDM { id = "tw2", towerClass = TowerClass.ARTILLERY, required_TowerId = "tw1" };

		dm.storeDM["o1"] = NewOffer("o1");
		dm.storeDM["o2"] = NewOffer("o2");
		dm.stepUpStoreOffersDM["su1"] = new StepUpStoreOfferDM
		{
			id = "su1",
			steps = new[]
			{
				new StepUpOfferDM { main_StoreOfferId = "o1", purchaseLimit = 2 },
				new StepUpOfferDM { main_StoreOfferId = "o2", purchaseLimit = 1 },
			},
		};

		dm.tasksDM["task1"] = new TaskDM
		{
			id = "task1", taskType = TaskType.STANDARD, currencyId = "PARTS", forceSide = ForceSide.LIGHT_SIDE, minPlayerRank = 2,
			durationSeconds = 3600, coolDownSeconds = 3600, expirationSeconds = 7200, championReqs = new[] { new TaskChampionRequirementDM() }
		};
		dm.tasksDM["task2"] = new TaskDM { id = "task2", taskType = TaskType.PLANETARY, reqWorldId = "w2", championReqs = new TaskChampionRequirementDM[0] };
		return dm;
	}

	static void AddMission(ClientDataModel dm, string id, ForceSide side, int index, string prerequisite)
	{
		dm.missionsDM[id] = new MissionDM { id = id, forceSide = side, missionIndex = index, prerequisite_MissionId = prerequisite, waveIds = new[] { id + "_wave" } };
	}

	static StoreOfferDM NewOffer(string id)
	{
		return new StoreOfferDM { id = id, currencyAlternatives = new CurrencyAlternativeDM[0], offerCategory = OfferCategory.SPECIAL, maxPlayerRank = 100 };
	}

	/// <summary>
	/// As the game loads a data model: the Thrift binary read back, made current, post-processed.
	/// </summary>
	static ClientDataModel Load(ClientDataModel dm)
	{
		ClientDataModel read = ThriftUtility.DeserializeBinary<ClientDataModel>(ThriftUtility.SerializeBinary(dm));
		ClientDataModel.SetCurrent(read);
		read.PostProcess();
		return read;
	}

	/// <summary>
	/// Hands the game a player's whole profile, as a login does: a new player's sections with the
	/// given rank points, champion, missions, tasks and step-up purchases.
	/// </summary>
	static void SetProfile(int rankPoints = 0, ChampionInstance champion = null, Dictionary<string, MissionProgress> missions = null, Dictionary<string, Task> tasks = null, Dictionary<string, StepUpPurchase> stepUpPurchases = null)
	{
		UserProfileManager.instance.UpdateUserProfile(new UserProfile
		{
			basicUserData = new BasicUserData { playerRankPoints = rankPoints },
			currencies = new Dictionary<string, int>(),
			decks = new HeroDecks { lightSide = new string[0], darkSide = new string[0] },
			missions = missions ?? new Dictionary<string, MissionProgress>(),
			relics = new Dictionary<string, RelicInstance>(),
			towers = new Dictionary<ForceSide, ForceSideTowers>
			{
				{ ForceSide.LIGHT_SIDE, new ForceSideTowers { towers = new TowerClassInfo[0] } },
				{ ForceSide.DARK_SIDE, new ForceSideTowers { towers = new TowerClassInfo[0] } },
			},
			achievements = new Dictionary<string, Achievement>(),
			purchases = new Dictionary<string, Purchase>(),
			champions = champion == null ? new Dictionary<string, ChampionInstance>() : Champions(champion),
			tasks = tasks ?? new Dictionary<string, Task>(),
			stepUpPurchases = stepUpPurchases ?? new Dictionary<string, StepUpPurchase>(),
		});
	}

	static MissionProgress Won(string id, int difficulty, StarsAmount stars)
	{
		return new MissionProgress { id = id, difficulty = difficulty, starsAmount = stars };
	}

	static ChampionInstance Champion(string rarityId, int xp)
	{
		return new ChampionInstance { id = InstanceId, championId = "c1", rarityId = rarityId, xp = xp };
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

	[Fact]
	public void TheDataModelComesBackEqualThroughThriftAndPostProcessLinksIt()
	{
		byte[] bytes = ThriftUtility.SerializeBinary(SmallDataModel());
		ClientDataModel read = ThriftUtility.DeserializeBinary<ClientDataModel>(bytes);
		Assert.Equal(bytes, ThriftUtility.SerializeBinary(read));

		ClientDataModel.SetCurrent(read);
		read.PostProcess();

		Assert.Same(read, ClientDataModel.current);
		Assert.True(ClientDataModel.postProcessFinished);
		// A world's missions, in mission index order, each linked to its world and its side's faction.
		WorldDM w1 = read.worldsDM["w1"];
		Assert.Equal(new[] { "L1", "L2" }, w1.missions.Where(m => m.forceSide == ForceSide.LIGHT_SIDE).Select(m => m.id));
		Assert.Equal(new[] { "D1", "D2" }, w1.missions.Where(m => m.forceSide == ForceSide.DARK_SIDE).Select(m => m.id));
		Assert.All(w1.missions, m => Assert.Same(w1, m.worldDM));
		Assert.Equal(Faction.REBELS, read.missionsDM["L1"].faction);
		Assert.Equal(Faction.EMPIRE, read.missionsDM["L1"].enemyFaction);
		Assert.Equal(Faction.EMPIRE, read.missionsDM["D1"].faction);
		// The champion's rarities, its badge and its wave dialogs.
		ChampionDM champion = read.championsDM["c1"];
		Assert.Same(read.championRaritiesDM["r1"], champion.minChampionRarityDM);
		Assert.Same(read.championRaritiesDM["r2"], champion.maxChampionRarityDM);
		Assert.Same(read.championRaritiesDM["r1"], champion.startingRarityDM);
		Assert.Same(read.perksDM["p1"], Assert.Single(read.championRaritiesDM["r1"].perksDM));
		Assert.Same(champion, read.badgesToChampionDict["badge_c1"]);
		Assert.Same(champion, read.waveDialogsDM["wd1"].championDM);
		// The skill's effects, trigger and scope; the status's effect.
		SkillDM skill = read.skillsDM["s1"];
		EffectDM effect = Assert.Single(skill.effectList);
		Assert.Same(read.effectsDM["e1"], effect);
		Assert.Same(read.ammountsDM["a1"], Assert.Single(effect.amountList));
		Assert.Same(read.statusesDM["st1"], Assert.Single(effect.statusList));
		Assert.Same(read.skillTriggersDM["t1"], skill.trigger);
		Assert.Same(read.ammountsDM["a1"], Assert.Single(skill.trigger.amountDMs));
		Assert.Same(read.skillScopesDM["sc1"], skill.scope);
		Assert.Same(read.effectsDM["e2"], read.statusesDM["st1"].effect);
		// The base tower of a class is the one that needs no other.
		Assert.Same(read.towersDM["tw1"], read.baseTowers[TowerClass.ARTILLERY]);
		// The step-up offer's steps, chained and linked to their store offers.
		StepUpStoreOfferDM stepUp = read.stepUpStoreOffersDM["su1"];
		StepUpOfferDM first = stepUp.steps[0], second = stepUp.steps[1];
		Assert.Same(read.storeDM["o1"], first.storeOfferDM);
		Assert.Same(first, read.storeDM["o1"].stepUpOffer);
		Assert.Same(stepUp, read.storeDM["o2"].stepUpStoreOffer);
		Assert.Same(second, first.nextStepOffer);
		Assert.Same(first, second.previousStepOffer);
		Assert.Equal(1, second.index);
		Assert.Same(second, stepUp.storeOffersDict["o2"]);
		Assert.Empty(read.tasksDM["task1"].boxRewardAmounts);
	}

	[Fact]
	public void AWorldOpensOnceEveryMissionOfOneSideOfTheWorldBeforeIsWon()
	{
		ClientDataModel dm = Load(SmallDataModel());
		TaskDM planetaryTask = dm.tasksDM["task2"];

		SetProfile(missions: new Dictionary<string, MissionProgress> { { "L1", Won("L1", 1, StarsAmount.ONE) }, { "D1", Won("D1", 1, StarsAmount.ONE) } });
		Assert.False(planetaryTask.canDisplay);

		SetProfile(missions: new Dictionary<string, MissionProgress> { { "D1", Won("D1", 1, StarsAmount.ONE) }, { "D2", Won("D2", 1, StarsAmount.ONE) } });
		Assert.True(planetaryTask.canDisplay);
	}

	[Fact]
	public void AWorldsStarsCountEveryDifficultyBelowTheOneReached()
	{
		Load(SmallDataModel());
		SetProfile(missions: new Dictionary<string, MissionProgress> { { "L1", Won("L1", 2, StarsAmount.TWO) }, { "D1", Won("D1", 1, StarsAmount.ONE) } });

		// L1: the 3 stars of difficulty 1 and 2 of difficulty 2; D1: 1 star of difficulty 1.
		Assert.Equal("w1_6", ReportingUtils.GetTotalStarsPerWorld(ForceSide.LIGHT_SIDE));
	}

	[Fact]
	public void ATasksStateFollowsTheTimesOfItsInstanceAsTheServerAnswersFromReadyThroughItsRunToCooldownAndReadyAgain()
	{
		ClientDataModel dm = Load(SmallDataModel());
		SetProfile(150, Champion("r1", 0));
		TaskDM taskDM = dm.tasksDM["task1"];
		ChampionInstance champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(TaskProgress.TaskStatus.READY, taskDM.progress.status);

		// Begin: the champion is sent for an hour.
		long now = TimeUtility.ServerTs;
		Task task = new Task { taskId = "task1", champions = new[] { new TaskChampionSlot { championId = InstanceId, position = 0 } }, endTs = now + Hour };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.IN_PROGRESS, taskDM.progress.status);
		Assert.Same(champion, Assert.Single(taskDM.progress.champions));
		Assert.True(champion.isInTask);

		// Accelerate: it ends now.
		task = new Task { taskId = "task1", champions = task.champions, endTs = now };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.FINISHED, taskDM.progress.status);

		// Had it ended three hours ago, its two hours to collect would be over.
		task = new Task { taskId = "task1", champions = task.champions, endTs = now - 3 * Hour };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.NOT_COLLECTED, taskDM.progress.status);

		// Claim: the champion is back, and the task rests for its hour of cooldown.
		task = new Task { taskId = "task1", champions = new TaskChampionSlot[0], endTs = now, claimTs = now, timesCompleted = 1 };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.COOLDOWN, taskDM.progress.status);
		Assert.False(champion.isInTask);
		Assert.True(taskDM.progress.isComplete);

		// Claimed two hours ago: ready again.
		task = new Task { taskId = "task1", champions = new TaskChampionSlot[0], endTs = now - 3 * Hour, claimTs = now - 2 * Hour, timesCompleted = 1 };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { tasks = Tasks(task) });
		Assert.Equal(TaskProgress.TaskStatus.READY, taskDM.progress.status);
	}

	[Fact]
	public void AStepUpOfferSellsEachStepUpToItsLimitThenTheNextAndThenStartsAgain()
	{
		ClientDataModel dm = Load(SmallDataModel());
		StoreOfferDM first = dm.storeDM["o1"], second = dm.storeDM["o2"];

		// Steps: o1 twice, then o2 once; the purchases are counted over every loop.
		var cases = new[]
		{
			new { o1 = 0, o2 = 0, firstOnSale = true },
			new { o1 = 1, o2 = 0, firstOnSale = true },
			new { o1 = 2, o2 = 0, firstOnSale = false },
			new { o1 = 2, o2 = 1, firstOnSale = true },
			new { o1 = 4, o2 = 1, firstOnSale = false },
		};
		foreach (var c in cases)
		{
			StepUpPurchase bought = new StepUpPurchase { stepUpStoreOfferId = "su1", purchases = new Dictionary<string, int> { { "o1", c.o1 }, { "o2", c.o2 } } };
			SetProfile(stepUpPurchases: new Dictionary<string, StepUpPurchase> { { "su1", bought } });
			Assert.Equal(c.firstOnSale, first.IsAvailable);
			Assert.Equal(!c.firstOnSale, second.IsAvailable);
		}
	}

	[Fact]
	public void ChampionLevelFollowsItsXpUpToItsRaritysCap()
	{
		Load(SmallDataModel());
		// Levels start at 0, 100, 250, 500 and 1000 xp; the first rarity caps the level at 3, the second at 5.
		SetProfile(champion: Champion("r1", 150));
		ChampionInstance champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(2, champion.level);
		Assert.Equal(50, champion.CurrentXPtoDisplay());
		Assert.Equal(150, champion.NextLevelXPtoDisplay());

		// Past the cap the xp is kept, but the level waits for a promotion.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { champions = Champions(Champion("r1", 600)) });
		champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(3, champion.level);
		Assert.Equal(0, champion.CurrentXPtoDisplay());
		Assert.Equal(0, champion.NextLevelXPtoDisplay());

		UserProfileManager.instance.UpdateUserProfile(new UserProfile { champions = Champions(Champion("r2", 600)) });
		champion = UserProfileManager.instance.userProfile.champions[InstanceId];
		Assert.Equal(5, champion.currentMaxLevel);
		Assert.Equal(4, champion.level);
		Assert.Equal(100, champion.CurrentXPtoDisplay());
		Assert.Equal(500, champion.NextLevelXPtoDisplay());
	}

	[Fact]
	public void RankUpShowsTheLevelUpPopupFromTheOldRankToTheNewOne()
	{
		Load(SmallDataModel());
		BridaFen.Common.Singleton.Singleton<LevelUpUtils>.Instantiate();

		// The first load of the profile is no rank-up.
		SetProfile(50, Champion("r1", 0));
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
		Load(SmallDataModel());
		SetOnline();
		SetProfile(champion: Champion("r1", 0));
		ItemLocationManager manager = BridaFen.Common.Singleton.Singleton<ItemLocationManager>.Instantiate();
		Assert.True(Engine.RunUntil(() => !manager.isLoading, 10));

		// Every clear of the mission gives parts; its first clear gives gems while it is not won.
		ItemLocation parts = manager.itemLocations["PARTS"];
		Assert.Equal(new[] { ItemLocation.MissionItemPriority.MISSIONREWARD }, parts.missions["L1"].priorities);
		Assert.Equal(new[] { ItemLocation.MissionItemPriority.FIRSTCLEAR }, manager.itemLocations["GEMS"].missions["L1"].priorities);

		// Winning it: the profile update recomputes the locations on the work queue.
		Dictionary<string, MissionProgress> missions = new Dictionary<string, MissionProgress>();
		missions["L1"] = new MissionProgress { id = "L1", difficulty = 1, starsAmount = StarsAmount.ONE };
		// The work runs on WorkQueue's thread, in real time rather than in frames.
		UserProfileManager.instance.UpdateUserProfile(new UserProfile { missions = missions });
		Assert.True(SpinWait.SpinUntil(() => !manager.isLoading, TimeSpan.FromSeconds(10)));

		Assert.Equal(new[] { ItemLocation.MissionItemPriority.MISSIONREWARD }, manager.itemLocations["PARTS"].missions["L1"].priorities);
		Assert.Empty(manager.itemLocations["GEMS"].missions);
		Assert.Empty(Engine.Exceptions);
	}
}
