/// <summary>
/// Entity kinds, plus spawn kinds for heroes, enemies, towers and consumables.
/// </summary>
public enum EntityType
{
	Hero,
	Enemy,
	Tower,
	Debris,
	Consumable,
	HeroSpawn,
	EnemySpawn,
	TowerSpawn,
	ConsumableSpawn
}
