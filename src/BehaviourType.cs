/// <summary>
/// Behaviour kinds; NORMAL comes first at zero, so it is the default.
/// </summary>
public enum BehaviourType
{
	NORMAL,
	SNIPER,
	SNIPER_ACTIVE,
	ESCAPE,
	ESCAPE_ATTACKER,
	ESCAPE_ATTACKER_WITH_ROTATION
}
