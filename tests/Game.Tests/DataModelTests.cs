using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The data model as the game loads it (Thrift binary read back, made current, post-processed) and
/// the rules of its classes that the game's own code rests on.
/// </summary>
public class DataModelTests
{
	public DataModelTests()
	{
		Engine.Reset();
		ClientDataModel.current = null;
		ClientDataModel.postProcessFinished = false;
		TimeUtility.SetServerTime(TimeUtility.DeviceTs);
	}

	static readonly long Hour = 3600000L;

	/// <summary>
	/// A small data model: world w1 (light missions L1, L2 and dark D1, D2, defined out of order),
	/// world w2 opened by w1, a champion with two rarities and a perk, a skill with its effect,
	/// trigger, scope and status, two towers of one class, a two-step step-up offer, a standard and
	/// a planetary task and an event. Every other table is empty, as the server sends it.
	/// </summary>
	static ClientDataModel NewDataModel()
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
		dm.missionsControlVarsDM.maxDifficultyLevel = 3;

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

		dm.perksDM["p1"] = new PerkDM { id = "p1", reqChampionLevel = 5, reqItems = new[] { new CurrencyAmount("badge_c1", 10) } };
		dm.championRaritiesDM["r1"] = new ChampionRarityDM { id = "r1", rarityLevel = 1, perkIds = new[] { "p1" } };
		dm.championRaritiesDM["r2"] = new ChampionRarityDM { id = "r2", rarityLevel = 2, perkIds = new string[0] };
		dm.championsDM["c1"] = new ChampionDM { id = "c1", badge_currencyId = "badge_c1", championRarityIds = new[] { "r2", "r1" }, starting_championRarityId = "r1" };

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

		dm.tasksDM["task1"] = new TaskDM { id = "task1", taskType = TaskType.STANDARD, coolDownSeconds = 3600, expirationSeconds = 7200, championReqs = new TaskChampionRequirementDM[0] };
		dm.tasksDM["task2"] = new TaskDM { id = "task2", taskType = TaskType.PLANETARY, reqWorldId = "w2", championReqs = new TaskChampionRequirementDM[0] };

		dm.eventsDM = new Dictionary<string, SWTDEventDM>
		{
			{ "ev1", new SWTDEventDM { id = "ev1", sWTDEventType = SWTDEventType.CHALLENGE, startTimeTs = 1000, endTimeTs = 2000, dayDurationSeconds = 86400 } },
		};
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
	/// Hands the game a player's profile, as a login does: a new player's sections with the given
	/// missions, tasks and step-up purchases.
	/// </summary>
	static void SetProfile(Dictionary<string, MissionProgress> missions = null, Dictionary<string, Task> tasks = null, Dictionary<string, StepUpPurchase> stepUpPurchases = null)
	{
		UserProfileManager.instance.UpdateUserProfile(new UserProfile
		{
			basicUserData = new BasicUserData(),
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
			champions = new Dictionary<string, ChampionInstance>(),
			tasks = tasks ?? new Dictionary<string, Task>(),
			stepUpPurchases = stepUpPurchases ?? new Dictionary<string, StepUpPurchase>(),
		});
	}

	static MissionProgress Won(string id, int difficulty, StarsAmount stars)
	{
		return new MissionProgress { id = id, difficulty = difficulty, starsAmount = stars };
	}

	[Fact]
	public void TheDataModelComesBackEqualThroughThriftAndPostProcessLinksIt()
	{
		ClientDataModel written = NewDataModel();
		byte[] bytes = ThriftUtility.SerializeBinary(written);

		ClientDataModel read = ThriftUtility.DeserializeBinary<ClientDataModel>(bytes);
		Assert.Equal(bytes, ThriftUtility.SerializeBinary(read));
		Assert.Equal(new[] { "L1", "L2", "D1", "D2", "L3", "D3" }, read.missionsDM.Keys);
		MissionDM l2 = read.missionsDM["L2"];
		Assert.Equal(ForceSide.LIGHT_SIDE, l2.forceSide);
		Assert.Equal(2, l2.missionIndex);
		Assert.Equal("L1", l2.prerequisite_MissionId);
		Assert.Equal(new[] { "L2_wave" }, l2.waveIds);
		WorldDM w1 = read.worldsDM["w1"];
		Assert.Equal(Faction.EMPIRE, w1.darkSide_Faction);
		Assert.Equal(new[] { "L2", "L1" }, w1.missionDefs.Select(d => d.lightSide_missionId));
		Assert.Equal("w1", read.worldsDM["w2"].prerequisite_WorldId);
		Assert.Equal(new[] { "r2", "r1" }, read.championsDM["c1"].championRarityIds);
		Assert.Equal(new[] { "p1" }, read.championRaritiesDM["r1"].perkIds);
		Assert.Equal(10, read.perksDM["p1"].reqItems[0].amount);
		Assert.Equal("e2", read.statusesDM["st1"].effectId);
		Assert.Equal(new[] { 2, 1 }, read.stepUpStoreOffersDM["su1"].steps.Select(s => s.purchaseLimit));
		Assert.Equal(TaskType.PLANETARY, read.tasksDM["task2"].taskType);
		Assert.Equal(2000, read.eventsDM["ev1"].endTimeTs);

		ClientDataModel.SetCurrent(read);
		read.PostProcess();

		Assert.Same(read, ClientDataModel.current);
		Assert.True(ClientDataModel.postProcessFinished);
		// A world's missions, in mission index order, each linked to its world and its side's faction.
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
		ClientDataModel dm = Load(NewDataModel());
		TaskDM planetaryTask = dm.tasksDM["task2"];

		SetProfile(new Dictionary<string, MissionProgress> { { "L1", Won("L1", 1, StarsAmount.ONE) }, { "D1", Won("D1", 1, StarsAmount.ONE) } });
		Assert.False(planetaryTask.canDisplay);

		SetProfile(new Dictionary<string, MissionProgress> { { "D1", Won("D1", 1, StarsAmount.ONE) }, { "D2", Won("D2", 1, StarsAmount.ONE) } });
		Assert.True(planetaryTask.canDisplay);
	}

	[Fact]
	public void AWorldsStarsCountEveryDifficultyBelowTheOneReached()
	{
		Load(NewDataModel());
		SetProfile(new Dictionary<string, MissionProgress> { { "L1", Won("L1", 2, StarsAmount.TWO) }, { "D1", Won("D1", 1, StarsAmount.ONE) } });

		// L1: the 3 stars of difficulty 1 and 2 of difficulty 2; D1: 1 star of difficulty 1.
		Assert.Equal("w1_6", ReportingUtils.GetTotalStarsPerWorld(ForceSide.LIGHT_SIDE));
	}

	[Fact]
	public void ATasksStateFollowsTheTimesOfItsInstance()
	{
		ClientDataModel dm = Load(NewDataModel());
		TaskProgress progress = dm.tasksDM["task1"].progress;
		long now = TimeUtility.ServerTs;

		SetProfile();
		Assert.Equal(TaskProgress.TaskStatus.READY, progress.status);

		// task1: one hour of cooldown after a claim, two hours to collect a finished task.
		var cases = new[]
		{
			new { endTs = now + Hour, claimTs = 0L, timesCompleted = 0, status = TaskProgress.TaskStatus.IN_PROGRESS },
			new { endTs = now - Hour, claimTs = 0L, timesCompleted = 0, status = TaskProgress.TaskStatus.FINISHED },
			new { endTs = now - 3 * Hour, claimTs = 0L, timesCompleted = 0, status = TaskProgress.TaskStatus.NOT_COLLECTED },
			new { endTs = now - Hour, claimTs = now - Hour / 2, timesCompleted = 1, status = TaskProgress.TaskStatus.COOLDOWN },
			new { endTs = now - 3 * Hour, claimTs = now - 2 * Hour, timesCompleted = 1, status = TaskProgress.TaskStatus.READY },
		};
		foreach (var c in cases)
		{
			Task task = new Task { taskId = "task1", champions = new TaskChampionSlot[0], endTs = c.endTs, claimTs = c.claimTs, timesCompleted = c.timesCompleted };
			SetProfile(tasks: new Dictionary<string, Task> { { "task1", task } });
			Assert.Equal(c.status, progress.status);
		}
	}

	[Fact]
	public void AStepUpOfferSellsEachStepUpToItsLimitThenTheNextAndThenStartsAgain()
	{
		ClientDataModel dm = Load(NewDataModel());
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
	public void AnEventShowsComingSoonActiveOrEndedByItsTimeWindow()
	{
		ClientDataModel dm = Load(NewDataModel());
		SetProfile();
		SWTDEventManager.instance.managerController = new GameObject("EventManager").AddComponent<EventManagerChallengeController>();
		Engine.RegisterScene("EventItem", root => root.AddComponent<EventSelectionListItemController>());
		EventSelectionListItemController item = Engine.BuildScene("EventItem").GetComponent<EventSelectionListItemController>();
		SWTDEventDM ev = dm.eventsDM["ev1"];
		long now = TimeUtility.ServerTs;

		ev.startTimeTs = now + Hour;
		ev.endTimeTs = now + 2 * Hour;
		item.Configure(ev);
		Assert.Equal(new[] { true, false, false }, new[] { item.comingSoonContainer.activeSelf, item.activeContainer.activeSelf, item.endedContainer.activeSelf });

		ev.startTimeTs = now - Hour;
		ev.endTimeTs = now + Hour;
		item.Configure(ev);
		Assert.Equal(new[] { false, true, false }, new[] { item.comingSoonContainer.activeSelf, item.activeContainer.activeSelf, item.endedContainer.activeSelf });

		ev.startTimeTs = now - 2 * Hour;
		ev.endTimeTs = now - Hour;
		item.Configure(ev);
		Assert.Equal(new[] { false, false, true }, new[] { item.comingSoonContainer.activeSelf, item.activeContainer.activeSelf, item.endedContainer.activeSelf });
	}
}
