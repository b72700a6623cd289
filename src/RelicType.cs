/*
 * Relic kinds; TOWER is the single member and the default value.
 */
using UnityEngine;

public enum RelicType
{
	TOWER
}
