/*
 * An HP bar drawn in the upper container. Its colour is set once in Start from the target and the
 * player's force side, and its fill follows the character's normalized HP.
 */
using UnityEngine;

public class HpCharacterDisplayItem : CharacterDisplay3DBar
{
	public static Color HERO_COLOR_BAR = Color.green;

	public override CharacterDisplay.DisplayPosition displayPosition
	{
		get
		{
			return CharacterDisplay.DisplayPosition.UPPER;
		}
	}

	private Color sideColor
	{
		get
		{
			ForceSide playerForceSide = DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide;
			// Heroes are always green, whatever their team.
			if (characterDisplay.target is HeroEntity)
			{
				return HERO_COLOR_BAR;
			}
			if (characterDisplay.target.team == Entity.TEAM.PLAYER)
			{
				// The player's team uses the colour of the player's own side, and enemies use the
				// opposite side's colour. A light-side player therefore sees enemies in the
				// dark-side colour.
				if (playerForceSide == ForceSide.LIGHT_SIDE)
				{
					return ForceSideUIController.LIGHT_SIDE_SPRITE_NORMAL;
				}
				return ForceSideUIController.DARK_SIDE_SPRITE_NORMAL;
			}
			if (characterDisplay.target.team == Entity.TEAM.ENEMY)
			{
				if (playerForceSide == ForceSide.LIGHT_SIDE)
				{
					return ForceSideUIController.DARK_SIDE_SPRITE_NORMAL;
				}
				return ForceSideUIController.LIGHT_SIDE_SPRITE_NORMAL;
			}
			return Color.white;
		}
	}

	protected override void Start()
	{
		base.Start();
		// The base Start runs first so the foreground quad exists in its start layout before it is
		// tinted.
		foreground.renderer.material.color = sideColor;
	}

	public void UpdateChangeHp(CharacterEntity character)
	{
		UpdateFillRate(character.currentHpNormalized);
	}
}
