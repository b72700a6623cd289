/// <summary>
/// How a tower attacks.
/// </summary>
public enum TowerType
{
	RANGED,
	MULTITARGETRANGE,
	SPAWNER
}
