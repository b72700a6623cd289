using System;

/// <summary>
/// Base of the rules a challenge can add to its mission (allowed towers, locked tower spots,
/// initial scraps, defense points, no heroes, no boosters). ClientDataModel gathers the six typed
/// tables into one map by id, and each ChallengeDM lists the rules it applies.
/// </summary>
[Serializable]
public abstract class ChallengeTypeDM
{
	/// <summary>
	/// Read and written by each rule type as its field 1.
	/// </summary>
	public string id;
}
