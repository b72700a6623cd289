/// <summary>
/// All kind of Challenges the game has
/// </summary>
public enum ChallengeType
{ 
	/// <summary>
	/// Values follow declaration order from 0; reordering changes each member's number.
	/// </summary>
	INITIAL_SCRAPS,
	NO_HEROES,
	NO_ACTIVE_BOOSTER,
	LOCKED_TOWER_SPOTS,
	ALLOWED_TOWERS,
	DEFENSE_POINTS
}
