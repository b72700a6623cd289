/// <summary>
/// Message origins; GAME_TEAM at zero is what an unset field holds.
/// </summary>
public enum MessageSource
{
	GAME_TEAM,
	EVENT_REWARD,
	ADMIN,
	ACHIEVEMENTS,
	FB_CONNECT,
	FRIENDS,
	EVENT_DAILY_GIFT,
	MIGRATION
}
