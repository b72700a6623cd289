using UnityEngine;

/// <summary>
/// Different kind of currencies that are handled in the game (graphics included) 
/// </summary>
public enum CurrencyType
{ 
	/// <summary>
	/// SOFT_CURRENCY is 0 and the default; the other values follow declaration order.
	/// </summary>
	SOFT_CURRENCY, 	//Scraps
	CREDITS, 		//credits (Premium)
	ASC, 
	ENERGY,
	TOKEN,
	FREE_TICKET,
	PAID_TICKET,
	EP_BOOST,
	PERK_ITEM,
	CHAMPION_XP,
	TASK_ACCELERATOR,
	CHAMPION_BADGE,
	RANK_XP_ITEM,
	CONTINUE_ITEM,
	RAID_TICKET
}
