namespace LeaderBoards
{
	/// <summary>
	/// The two mission leaderboards kept per world: the player's friends, and the top players.
	/// </summary>
	public enum LeaderboardType
	{
		Friends,
		TopUsers
	}
}
