/// <summary>
/// Where a spawned entity stays once its caster moves.
/// </summary>
public enum SpawnRelocationType
{
	STAY_IN_POSITION,
	STAY_IN_AREA,
	FOLLOW_ITS_CASTER
}
