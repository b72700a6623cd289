/*
 * COMMON is 0 up to ULTRA_RARE at 4, so members compare numerically.
 */
using UnityEngine;

public enum RelicRarity
{
	COMMON,
	UNCOMMON,
	RARE,
	SUPER_RARE,
	ULTRA_RARE
}
