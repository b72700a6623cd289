/*
 * Contract exposing an id and recording enemy kills, flagging spawns separately.
 */
using UnityEngine;

public interface IInteracterDM {
	void AddKill(string enemyId, bool isSpawn);
	string interacterId { get; }
}
