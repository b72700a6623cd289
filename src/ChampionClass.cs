/*
 * Champion classes; NONE at zero is what an unset field holds.
 */
using UnityEngine;

public enum ChampionClass
{
	NONE,
	WARRIOR,
	SCOUNDREL,
	TACTICIAN,
}
