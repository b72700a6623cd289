/*
 * Two enemy kinds; CREEP is zero and therefore the default.
 */
using UnityEngine;

public enum EnemyType
{
	CREEP,
	BOSS
}
