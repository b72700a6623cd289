/// <summary>
/// Attack kinds; NONE comes first, so it is the zero default.
/// </summary>
public enum AttackType
{
	NONE,
	MELEE,
	RANGE,
	ARTILLERY,
	PULSE,
	RAY
}
