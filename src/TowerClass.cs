/// <summary>
/// The class of a tower. The first four follow the order in which the champion collection sorts tower
/// affinities.
/// </summary>
public enum TowerClass
{
	RANGE,
	SPAWNER,
	ARTILLERY,
	SUPPORT,
	ARMY,
	GUARDIAN
}
