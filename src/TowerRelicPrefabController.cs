/*
 * Sets the tower relic's frame sprite from its rarity ("T_Frame_" plus rarity + 1) and its core
 * icon from the first chunk's modifier type.
 */
using UnityEngine;

public class TowerRelicPrefabController : RelicPrefabController
{

	public override void Configure(RelicDM relic)
	{
		frame.spriteName = string.Format("T_Frame_{0}", (int)relic.relicRarity + 1);
		// Only three modifier types have tower icons; any other leaves the core sprite unchanged.
		switch (relic.relicChunks[0].relicModifierType)
		{
			case RelicModifierType.ASPEED:
				core.spriteName = "t_relic_icon_atkspd";
				break;
			case RelicModifierType.CCHANCE:
				core.spriteName = "t_relic_icon_crit";
				break;
			case RelicModifierType.DAMAGE:
				core.spriteName = "t_relic_icon_dmg";
				break;
		}
	}
}
