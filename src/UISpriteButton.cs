/*
 * An NGUI button that swaps a sprite between a normal and a pressed name from a given atlas. When
 * its enabled state changes it tints a list of extra widgets with a normal colour or the disabled
 * colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISpriteButton : UIButton
{
    public UIAtlas mAtlas;
    public string mNormalSpriteName;
    public string mPressedSpriteName;
    public UISprite mSpriteToChange;
    public Color mNormalColor = Color.white;
    
    public List<UIWidget> widgetsToTint;

    /// <summary>
    /// These empty bodies replace the base hover and drag-over handling, so the sprite changes only
    /// on press and in UpdateColor.
    /// </summary>
    protected override void OnHover(bool isOver) {}
    protected override void OnDragOver () {}

    protected override void OnPress (bool isPressed)
    {
        // The atlas is set again on each press, so the sprite names always resolve against mAtlas.
        if (canClick && isEnabled && mSpriteToChange != null)
        {
            mSpriteToChange.atlas = mAtlas;
            mSpriteToChange.spriteName = isPressed ? mPressedSpriteName : mNormalSpriteName;
        }
    }
    
    /// <summary>
    /// Resets the sprite to its normal name before the base colour update, so a button disabled
    /// while pressed does not keep the pressed sprite.
    /// </summary>
    public override void UpdateColor (bool shouldBeEnabled, bool immediate) {
        if (mSpriteToChange != null) {
            mSpriteToChange.atlas = mAtlas;
            mSpriteToChange.spriteName = mNormalSpriteName;
        }

        base.UpdateColor(shouldBeEnabled, immediate);
        UpdateAllChildsColor(shouldBeEnabled);
    }

    private void UpdateAllChildsColor(bool shouldBeEnabled) {
        if (widgetsToTint == null) {
            return;
        }

        for (int i = 0, c = widgetsToTint.Count; i < c; i++) {
            if (widgetsToTint[i] == null) {
                continue;
            }

            // A null entry in the list is skipped and the rest are still tinted.
            widgetsToTint[i].color = shouldBeEnabled ? mNormalColor : disabledColor;
        }
    }

    protected override void OnEnable ()
    {
        if (isEnabled && mSpriteToChange != null)
        {
            tweenTarget = mSpriteToChange.gameObject;
            defaultColor = mNormalColor;
            mSpriteToChange.color = mNormalColor;
            // OnHover has an empty body here, so under the controller and mouse schemes this
            // branch only sets the tween target and colours above; any other scheme applies the
            // enabled tint.
            if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
            {
                OnHover(UICamera.selectedObject == gameObject);
            }
            else if (UICamera.currentScheme == UICamera.ControlScheme.Mouse)
            {
                OnHover(UICamera.hoveredObject == gameObject);
            }
            else
            {
                UpdateColor(true, false);
            }
        }
        else
        {
            UpdateColor(false, true);
        }
    }
}
