using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Explicit values keep each account type's number fixed even if members are reordered.
/// </summary>
public enum AccountType
{
		NONE = 0,
        FB = 1,
        GUEST = 2,
        MOBAGE = 3
}
/// <summary>
/// Explicit values 0 to 19 stay fixed if members move; a new type needs an unused number.
/// </summary>
public enum AchievementType {
	KILL_ACHIEVEMENT = 0,
	HERO_LEVEL_ACHIEVEMENT = 1,
	HERO_EVOLUTION_LEVEL_ACHIEVEMENT = 2,
	MISSION_PROGRESS_ACHIEVEMENT = 3,
	COMPOSITE_ACHIEVEMENT = 4,
	ENERGY_ACHIEVEMENT = 5,
	DIFFERENT_MISSIONS_ACHIEVEMENT = 6,
	ACTIONS_ACHIEVEMENT = 7,
	LOGIN_ACHIEVEMENT = 8,
	SOFT_CURRENCY_ACHIEVEMENT = 9,
	TOWER_UPGRADE_ACHIEVEMENT = 10,
	TOWER_PLACEMENT_ACHIEVEMENT = 11,
	COLLECTIONS_ACHIEVEMENT = 12,
	PLAYER_RANK_ACHIEVEMENT = 13,
	PLANETARY_ACHIEVEMENT = 14,
	ACTIVE_PERK_ACHIEVEMENT = 15,
	CHAMPION_PROMOTE_ACHIEVEMENT = 16,
	SPECIFIC_PERK_ACHIEVEMENT = 17,
	RAID_ACHIEVEMENT = 18,
	TASK_ACHIEVEMENT = 19
}

/// <summary>
/// Implicit values start at 0 in declaration order; inserting a member shifts the later ones.
/// </summary>
public enum ActionType {
	END_TUTORIAL,
	UNLOCK_TASK_SYSTEM
}

public enum AmountReference
{ 
	NONE, 
	SELF, 
	OTHER, 
	ALLY, 
	ENEMY, 
	ALL
}

public enum AmountType
{ 
	NONE, 
	QUANTITY, 
	PERCENTAGE
}

public enum ArenaEnemyTierType
{
	EASY,
	M_EASY,
	MEDIUM,
	M_HARD,
	HARD
}

public enum ArenaEnemyTimerType
{
	NO_TIMER,
	WITH_TIMER
}

public enum ArenaPowerUpType
{
	TIME,
	SHIELD,
	ATTACK,
    HEAL,
}

/// <summary>
/// What the trophy screens, popups and reports show of an achievement, whatever its type. The
/// server defines each achievement in a table of its type (kill, mission progress, login...);
/// ClientDataModel builds one AchievementDM from the entry (see TryGetAchievement), keeping the
/// fields every type shares and the type it came from. The player's progress is in Achievement.
/// </summary>
[Serializable]
public class AchievementDM
{
	public string id;
	public AchievementType achievementType;
	public TrophyType trophyType;
	/// <summary>
	/// The id of the AchievementCategory the trophy screen files it under; empty for none.
	/// </summary>
	public string category;
	/// <summary>
	/// An inactive achievement is not tracked: its updates raise no popup and are dropped.
	/// </summary>
	public bool isActive;
	/// <summary>
	/// A hidden achievement shows in the collection only once it is completed.
	/// </summary>
	public bool isVisibleInCollection;

	private string _achievementRewardId;
	private RewardSetDM _rewards;

	public AchievementDM(KillAchievementDM dm) : this(dm.id, AchievementType.KILL_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(ChampionLevelAchievementDM dm) : this(dm.id, AchievementType.HERO_LEVEL_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(MissionProgressAchievementDM dm) : this(dm.id, AchievementType.MISSION_PROGRESS_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(PlanetaryStarsAchievementDM dm) : this(dm.id, AchievementType.PLANETARY_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(CompositeAchievementDM dm) : this(dm.id, AchievementType.COMPOSITE_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(EnergyAchievementDM dm) : this(dm.id, AchievementType.ENERGY_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(DifferentMissionsAchievementDM dm) : this(dm.id, AchievementType.DIFFERENT_MISSIONS_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(ActionsAchievementDM dm) : this(dm.id, AchievementType.ACTIONS_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(LoginAchievementDM dm) : this(dm.id, AchievementType.LOGIN_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(SoftCurrencyAchievementDM dm) : this(dm.id, AchievementType.SOFT_CURRENCY_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(TowerUpgradeAchievementDM dm) : this(dm.id, AchievementType.TOWER_UPGRADE_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(TowerPlacementAchievementDM dm) : this(dm.id, AchievementType.TOWER_PLACEMENT_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(PlayerRankAchievementDM dm) : this(dm.id, AchievementType.PLAYER_RANK_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(CollectionsAchievementDM dm) : this(dm.id, AchievementType.COLLECTIONS_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(ActivePerksAchievementDM dm) : this(dm.id, AchievementType.ACTIVE_PERK_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(ChampionPromotesAchievementDM dm) : this(dm.id, AchievementType.CHAMPION_PROMOTE_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(SpecificPerkListAchievementDM dm) : this(dm.id, AchievementType.SPECIFIC_PERK_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(RaidAchievementDM dm) : this(dm.id, AchievementType.RAID_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	public AchievementDM(TaskAchievementDM dm) : this(dm.id, AchievementType.TASK_ACHIEVEMENT, dm.trophyType, dm.category, dm.rewardSetId, dm.active, dm.isVisibleInCollection)
	{
	}

	private AchievementDM(string id, AchievementType achievementType, TrophyType trophyType, string category, string rewardSetId, bool isActive, bool isVisibleInCollection)
	{
		this.id = id;
		this.achievementType = achievementType;
		this.trophyType = trophyType;
		this.category = category;
		this.achievementRewardId = rewardSetId;
		this.isActive = isActive;
		this.isVisibleInCollection = isVisibleInCollection;
	}

	/// <summary>
	/// The id of the reward set, in ClientDataModel.achievementsRewardsDM, that completing the
	/// achievement grants. Setting it drops the rewards found for the previous id.
	/// </summary>
	public string achievementRewardId
	{
		get
		{
			return _achievementRewardId;
		}
		set
		{
			_achievementRewardId = value;
			_rewards = null;
		}
	}

	/// <summary>
	/// The reward set of achievementRewardId, looked up on first use. An id with no reward set
	/// gives an empty set, so the achievement shows no rewards.
	/// </summary>
	public RewardSetDM rewards
	{
		get
		{
			if (_rewards == null)
			{
				Dictionary<string, RewardSetDM> rewardSets = ClientDataModel.current == null ? null : ClientDataModel.current.achievementsRewardsDM;
				if (rewardSets == null || string.IsNullOrEmpty(_achievementRewardId) || !rewardSets.TryGetValue(_achievementRewardId, out _rewards))
				{
					_rewards = new RewardSetDM(_achievementRewardId, new RewardItem[0]);
				}
			}
			return _rewards;
		}
	}

	/// <summary>
	/// Localized through the id, like the other data classes: id "X" looks up "X_name".
	/// </summary>
	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
		}
	}
}
