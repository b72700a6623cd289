using System;
using System.Collections.Generic;

/// <summary>
/// What one killer (a hero, a tower class) killed during the mission: how many of each enemy, and
/// how many of each spawn, by their ids.
/// </summary>
[Serializable]
public class KillSummary
{
	public Dictionary<string, int> enemies;
	public Dictionary<string, int> spawns;

	public void AddEnemy(string enemyId)
	{
		enemies = Add(enemies, enemyId);
	}

	public void AddSpawn(string spawnId)
	{
		spawns = Add(spawns, spawnId);
	}

	private static Dictionary<string, int> Add(Dictionary<string, int> kills, string id)
	{
		if (kills == null)
		{
			kills = new Dictionary<string, int>();
		}

		int count;
		kills.TryGetValue(id, out count);
		kills[id] = count + 1;
		return kills;
	}
}
