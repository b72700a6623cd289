/*
 * Hands each enemy to the item at the same index with one shared click callback; items needs at
 * least as many entries as enemies, and surplus items keep their old state.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCollectionItemSetController : MonoBehaviour
{
	public List<EnemyCollectionItemController> items;

	public void Configure(EnemyDM[] enemies, System.Action<EnemyDM> onClick)
	{
		for (int i = 0 ; i < enemies.Length ; ++i)
		{
			items[i].Configure(enemies[i], onClick);
		}
	}
}
