/*
 * Subclasses ForceSideUIController so that each force side's colours come from per-instance
 * inspector fields instead of the shared alpha-scaled palette. The base class's UpdateSide still
 * picks the one component on the GameObject to configure, and stores localForceSide before calling
 * the overridden Configure methods, which read that field. Every override here only tints: unlike
 * the base, sprites are never swapped by name prefix. A side other than LIGHT_SIDE, DARK_SIDE or
 * NONE leaves labels, sprites, sprite renderers, textures and mesh renderers untouched.
 */
using UnityEngine;

using BridaFen.Common;

[ExecuteInEditMode]
public class ForceSideCustomColorUIController : ForceSideUIController
{
	/// <summary>
	/// Inspector colours replace the base class's alpha-scaled palette; the alpha field is ignored
	/// here.
	/// </summary>
	public Color lightSideColorNormal = LIGHT_SIDE_SPRITE_NORMAL;
	/// <summary>
	/// The Hover, Pressed and Disabled fields of every side are read only by ConfigureButton; all
	/// other component types use only the Normal colour.
	/// </summary>
	public Color lightSideColorHover = LIGHT_SIDE_SPRITE_HOVER;
	public Color lightSideColorPressed = LIGHT_SIDE_SPRITE_PRESSED;
	public Color lightSideColorDisabled = LIGHT_SIDE_SPRITE_DISABLED;
	
	/// <summary>
	/// Field initializers copy the base class's static defaults when the component is constructed,
	/// and Unity then replaces them with any serialized inspector values. Color is a struct, so
	/// later changes to the statics do not reach existing instances.
	/// </summary>
	public Color darkSideColorNormal = DARK_SIDE_SPRITE_NORMAL;
	public Color darkSideColorHover = DARK_SIDE_SPRITE_HOVER;
	public Color darkSideColorPressed = DARK_SIDE_SPRITE_PRESSED;
	public Color darkSideColorDisabled = DARK_SIDE_SPRITE_DISABLED;

	public Color noSideNormal = NORMAL_SPRITE_NORMAL;
	public Color noSideHover = NORMAL_SPRITE_HOVER;
	public Color noSidePressed = NORMAL_SPRITE_PRESSED;
	public Color noSideDisabled = NORMAL_SPRITE_DISABLED;

	override protected void ConfigureLabel(UILabel label)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			label.color = lightSideColorNormal;
			break;
		case ForceSide.DARK_SIDE:
			label.color = darkSideColorNormal;
			break;
		case ForceSide.NONE:
			label.color = noSideNormal;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Always tints, even when the sprite name carries a d_, l_ or n_ prefix that the base class
	/// would swap by name instead.
	/// </summary>
	override protected void ConfigureSprite(UISprite sprite)
	{
		switch (localForceSide)
		{
		case ForceSide.DARK_SIDE:
			sprite.color = darkSideColorNormal;
			break;
		case ForceSide.LIGHT_SIDE:
			sprite.color = lightSideColorNormal;
			break;
		case ForceSide.NONE:
			sprite.color = noSideNormal;
			break;
		default:
			break;
		}
	}

	override protected void ConfigureButton(UIButton button)
	{
		// Unlike the base class, this requires a UISprite on tweenTarget and leaves the button
		// untouched otherwise.
		if (button.tweenTarget.GetComponent<UISprite>() == null)
		{
			return;
		}

		// An unhandled side assigns nothing here, yet UpdateColor below still runs with the
		// button's current colours.
		if (localForceSide == ForceSide.DARK_SIDE)
		{
			button.hover = darkSideColorHover;
			button.pressed = darkSideColorPressed;
			button.disabledColor = darkSideColorDisabled;
			button.defaultColor = darkSideColorNormal;
		}
		else if (localForceSide == ForceSide.LIGHT_SIDE)
		{
			button.hover = lightSideColorHover;
			button.pressed = lightSideColorPressed;
			button.disabledColor = lightSideColorDisabled;
			button.defaultColor = lightSideColorNormal;
		}
		else if (localForceSide == ForceSide.NONE)
		{
			button.hover = noSideHover;
			button.pressed = noSidePressed;
			button.disabledColor = noSideDisabled;
			button.defaultColor = noSideNormal;
		}
		// Reapplies the colour immediately so the new default shows without waiting for a state
		// change.
		button.UpdateColor(button.isEnabled, true);
	}
	
	override protected void ConfigureSpriteRenderer(SpriteRenderer spriterRenderer)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			spriterRenderer.color = lightSideColorNormal;
			break;
		case ForceSide.DARK_SIDE:
			spriterRenderer.color = darkSideColorNormal;
			break;
		case ForceSide.NONE:
			spriterRenderer.color = noSideNormal;
			break;
		default:
			break;
		}
	}

	override protected void ConfigureTexture(UITexture texture)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			texture.color = lightSideColorNormal;
			break;
		case ForceSide.DARK_SIDE:
			texture.color = darkSideColorNormal;
			break;
		case ForceSide.NONE:
			texture.color = noSideNormal;
			break;
		default:
			break;
		}
	}

	override protected void ConfigureMeshRenderer(MeshRenderer meshRenderer)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			// Renderer.material gives this renderer its own material instance, so the tint does
			// not spread to other objects sharing that material.
			meshRenderer.material.color = lightSideColorNormal;
			break;
		case ForceSide.DARK_SIDE:
			meshRenderer.material.color = darkSideColorNormal;
			break;
		case ForceSide.NONE:
			meshRenderer.material.color = noSideNormal;
			break;
		default:
			break;
		}
	}
}
