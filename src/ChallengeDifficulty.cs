/*
 * Difficulties numbered 1 to 3, so the zero default names no member.
 */
using UnityEngine;

public enum ChallengeDifficulty
{
	EASY = 1,
	MEDIUM = 2,
	HARD = 3
}
