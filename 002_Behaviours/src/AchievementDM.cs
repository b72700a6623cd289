using UnityEngine;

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
