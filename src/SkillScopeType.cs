/// <summary>
/// Where a skill acts: targets around an entity, a point, the whole map, or a value of the mission itself
/// (MINIGAME_VALUE_*).
/// </summary>
public enum SkillScopeType
{
	RANGE,
	LAST,
	SPLASH,
	SELF,
	WEAKEST,
	CONE,
	AREA,
	TARGET_EXPLOSION,
	MOUSE_POS_EXPLOSION,
	TRIGGERED_ON_HIT_AREA,
	GLOBAL,
	MOUSE_POS,
	RANDOM_AREA,
	MINIGAME_VALUE_SOFT_CURRENCY,
	MINIGAME_VALUE_CREDITS,
	MINIGAME_VALUE_LIVES,
	MINIGAME_VALUE_ARENA_TIMER,
	MINIGAME_VALUE_EXP
}
