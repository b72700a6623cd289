/*
 * Sets the hero relic's frame sprite from its rarity and its core icon from the modifier type of
 * the first relic chunk.
 */
using UnityEngine;

public class HeroRelicPrefabController : RelicPrefabController
{
	public override void Configure(RelicDM relic)
	{
		// Rarity is shifted by one, so rarity value 0 gives "H_Frame_1".
		frame.spriteName = string.Format("H_Frame_{0}", (int)relic.relicRarity + 1);
		// Modifier types not listed leave the core sprite unchanged.
		switch (relic.relicChunks[0].relicModifierType)
		{
			case RelicModifierType.ARMOR:
				core.spriteName = "h_relic_icon_armor";
				break;
			case RelicModifierType.ASPEED:
				core.spriteName = "h_relic_icon_atkspd";
				break;
			case RelicModifierType.CCHANCE:
				core.spriteName = "h_relic_icon_crit";
				break;
			case RelicModifierType.DAMAGE:
				core.spriteName = "h_relic_icon_dmg";
				break;
			case RelicModifierType.DODGE:
				core.spriteName = "h_relic_icon_dodge";
				break;
			case RelicModifierType.HP:
				core.spriteName = "h_relic_icon_hp";
				break;
			case RelicModifierType.MVSPEED:
				core.spriteName = "h_relic_icon_movspeed";
				break;
		}
	}
}
