public enum SkillScopeTeam 
{
	/// <summary>
	/// DEFAULT is 0, so an unset scope reads as DEFAULT.
	/// </summary>
	DEFAULT,		//The skill affect the entities in the defined ScopeShape
	OPPOSITE_TEAM,
	SELF_TEAM,
	ALL				//Affect all the players in all ScopeShapes
}
