/*
 * Restyles the UISpriteButton on the same object for a force side, taking atlas, sprite names and
 * colours from the shared button config entry at configIndex. The side is recorded in
 * localForceSide even when there is no button or no config entry.
 */
using UnityEngine;

using BridaFen.Common;

[ExecuteInEditMode]
public class ForceSideUISpriteButtonReference : ForceSideUIController
{
	public int configIndex;

	public override void UpdateSide(ForceSide forceSide)
	{
		localForceSide = forceSide;

		var spriteButton = GetComponent<UISpriteButton>();
		if (spriteButton != null)
		{
			UpdateUISpriteButton(spriteButton, forceSide);
		}
	}

	private void UpdateUISpriteButton(UISpriteButton button, ForceSide side)
	{
		// A missing entry logs a warning and leaves the button unchanged.
		var config = ForceSideUISpriteButtonsConfig.Instance.TryGetValue(configIndex);
		if (config == null)
		{
			Log.Warning("Config info for id: {0} not found. Unable to set!", configIndex);
			return;
		}

		if (side == ForceSide.LIGHT_SIDE)
		{
			SetButtonProperties(button, config.lightSideConfig);
		}
		else if (side == ForceSide.DARK_SIDE)
		{
			SetButtonProperties(button, config.darkSideConfig);
		}
		else
		{
			// Any side other than light or dark, including none, uses the neutral config.
			SetButtonProperties(button, config.neutralConfig);
		}
	}

	private void SetButtonProperties(UISpriteButton button, ForceSideUISpriteButtonsConfig.ButtonConfig config)
	{
		button.mAtlas = config.atlas;
		button.mNormalSpriteName = config.normalSpriteName;
		button.mNormalColor = config.normalColor;
		button.mPressedSpriteName = config.pressedSpriteName;
		button.disabledColor = config.disabledColor;
		// Reapplies the colour with the new settings for the button's current enabled state.
		button.UpdateColor(button.isEnabled, true);
	}
}
