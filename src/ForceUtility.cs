using UnityEngine;

/// <summary>
/// The force sides: which side a faction fights for, which side opposes it, and how a UI shows it.
/// </summary>
public static class ForceUtility
{
	/// <summary>
	/// The side opposing the given one; NONE has none.
	/// </summary>
	public static ForceSide GetEnemyForceSide(ForceSide side)
	{
		switch (side)
		{
			case ForceSide.LIGHT_SIDE:
				return ForceSide.DARK_SIDE;
			case ForceSide.DARK_SIDE:
				return ForceSide.LIGHT_SIDE;
			default:
				return ForceSide.NONE;
		}
	}

	/// <summary>
	/// The side an entity of that team fights for when the player is on playerForceSide: the
	/// player's own for the player's team, the opposing one for the enemies, none otherwise.
	/// </summary>
	public static ForceSide GetForceSideByEntityTeam(Entity.TEAM team, ForceSide playerForceSide)
	{
		switch (team)
		{
			case Entity.TEAM.PLAYER:
				return playerForceSide;
			case Entity.TEAM.ENEMY:
				return GetEnemyForceSide(playerForceSide);
			default:
				return ForceSide.NONE;
		}
	}

	/// <summary>
	/// The Republic and the Rebels fight on the light side, the Separatists and the Empire on the
	/// dark side.
	/// </summary>
	public static ForceSide getForce(this Faction faction)
	{
		switch (faction)
		{
			case Faction.REPUBLIC:
			case Faction.REBELS:
				return ForceSide.LIGHT_SIDE;
			default:
				return ForceSide.DARK_SIDE;
		}
	}

	/// <summary>
	/// Shows the side on every side-aware UI element of the object and below it, active or not.
	/// </summary>
	public static void SetForceSide(this GameObject gameObject, ForceSide side)
	{
		foreach (ForceSideUIController controller in gameObject.GetComponentsInChildren<ForceSideUIController>(true))
		{
			controller.UpdateSide(side);
		}
	}
}
