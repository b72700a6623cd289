/*
 * Recolours a single UI or rendering component on its GameObject to match a ForceSide value. It
 * does this either by tinting or, for a UISprite whose name has a d_, l_ or n_ prefix, by
 * switching to the same base name with the new side's prefix. UpdateSide stores the side in
 * localForceSide, then dispatches the first component it finds, in a fixed order, to one virtual
 * Configure method that reads that field. Colours come from shared static palettes that private
 * getters copy and scale by the alpha field. Subclasses override the Configure methods to change
 * how colours are chosen.
 */
using UnityEngine;

using BridaFen.Common;

/// <summary>
/// Runs in edit mode too, so side changes preview in the editor via OnEnable.
/// </summary>
[ExecuteInEditMode]
public class ForceSideUIController : MonoBehaviour 
{
	#region Constants

	/// <summary>
	/// Sprites whose names start with these two-letter prefixes are swapped by name instead of
	/// tinted.
	/// </summary>
	private const string DARK_SIDE_SPRITE_PREFIX = "d_";
	private const string LIGHT_SIDE_SPRITE_PREFIX = "l_";
	private const string NORMAL_SPRITE_PREFIX = "n_";

	/// <summary>
	/// Default palettes shared by every instance and read by subclasses. Color is a struct, so each
	/// getter below scales a copy and the statics keep their own alpha.
	/// </summary>
	public static Color LIGHT_SIDE_SPRITE_NORMAL = new Color(0f, 0.52941176f, 1f);
	public static Color DARK_SIDE_SPRITE_NORMAL = new Color(0.84313726f, 0f, 0);
	public static Color NORMAL_SPRITE_NORMAL = new Color(1f, 1f, 1f);

	public static Color LIGHT_SIDE_SPRITE_PRESSED = new Color(0.34901962f, 0.85490197f, 1f);
	public static Color DARK_SIDE_SPRITE_PRESSED = new Color(0.94117647f, 0.34901962f, 0.34901962f);
	public static Color NORMAL_SPRITE_PRESSED = new Color(0.58039216f, 0.58039216f, 0.58039216f);

	public static Color LIGHT_SIDE_SPRITE_HOVER = new Color(0f, 0.77647059f, 1f);
	public static Color DARK_SIDE_SPRITE_HOVER = new Color(0.94117647f, 0.34901962f, 0.34901962f);
	public static Color NORMAL_SPRITE_HOVER = new Color(0.47058824f, 1f, 25.5f);

	public static Color LIGHT_SIDE_SPRITE_DISABLED = new Color(0f, 0.25882354f, 0.42352942f);
	public static Color DARK_SIDE_SPRITE_DISABLED = new Color(0.30588236f, 0, 0);
	/// <summary>
	/// The only palette entry whose own alpha is below 1; its getter multiplies it further, e.g.
	/// alpha 127.5 gives about 0.235.
	/// </summary>
	public static Color NORMAL_SPRITE_DISABLED = new Color(0.32156864f, 0.32156864f, 0.32156864f, 0.47058824f);

	private Color lightSideSpriteNormal
	{
		// alpha is on a 0-255 scale and multiplies the colour's own alpha, e.g. alpha 127.5 turns
		// 1.0 into 0.5.
		get { Color outColor = LIGHT_SIDE_SPRITE_NORMAL; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color darkSideSpriteNormal
	{
		get { Color outColor = DARK_SIDE_SPRITE_NORMAL; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color noSideSpriteNormal
	{
		get { Color outColor = NORMAL_SPRITE_NORMAL; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color lightSideSpritePressed
	{
		get { Color outColor = LIGHT_SIDE_SPRITE_PRESSED; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color darkSideSpritePressed
	{
		get { Color outColor = DARK_SIDE_SPRITE_PRESSED; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color noSideSpritePressed
	{
		get { Color outColor = NORMAL_SPRITE_PRESSED; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color lightSideSpriteHover
	{
		get { Color outColor = LIGHT_SIDE_SPRITE_HOVER; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color darkSideSpriteHover
	{
		get { Color outColor = DARK_SIDE_SPRITE_HOVER; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color noSideSpriteHover
	{
		get { Color outColor = NORMAL_SPRITE_HOVER; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color lightSideSpriteDisabled
	{
		get { Color outColor = LIGHT_SIDE_SPRITE_DISABLED; outColor.a *= alpha / 255f; return outColor; }
	}
	
	private Color darkSideSpriteDisabled
	{
		get { Color outColor = DARK_SIDE_SPRITE_DISABLED; outColor.a *= alpha / 255f; return outColor; }
	}

	private Color noSideSpriteDisabled
	{
		get { Color outColor = NORMAL_SPRITE_DISABLED; outColor.a *= alpha / 255f; return outColor; }
	}
	#endregion Constants

	/// <summary>
	/// Scales every palette alpha: 255 keeps each colour's own alpha and 0 makes them all fully
	/// transparent. It is read only when a Configure method runs, so changing it alone recolours
	/// nothing until UpdateSide runs again, for example from OnEnable.
	/// </summary>
	[Range(0, 255)]
	public float alpha = 255f;

	/// <summary>
	/// The current side. The Configure methods read this field rather than a parameter, and
	/// OnEnable reapplies its serialized value.
	/// </summary>
	public ForceSide localForceSide; 

	private void OnEnable()
	{
		// Reapplies the serialized side whenever the component is enabled.
		UpdateSide(localForceSide);
	}

	/// <summary>
	/// Public entry point for changing side at runtime; it is virtual so subclasses can extend the
	/// dispatch.
	/// </summary>
	public virtual void UpdateSide(ForceSide newForceSide)
	{
		// Must be set before the dispatch below, since every Configure method reads
		// localForceSide.
		localForceSide = newForceSide;

		// Only the first matching component is configured, in this order; a UISprite wins over a
		// UIButton on the same object.
		var uiSprite = GetComponent<UISprite>();
		if (uiSprite != null)
		{
			ConfigureSprite(uiSprite);
			return;
		}
		
		var uiButton = GetComponent<UIButton>();
		if (uiButton != null)
		{
			ConfigureButton(uiButton);
			return;
		}

		var spriterRenderer = GetComponent<SpriteRenderer>();
		if (spriterRenderer != null)
		{
			ConfigureSpriteRenderer(spriterRenderer);
			return;
		}

		var texture = GetComponent<UITexture>();
		if (texture != null)
		{
			ConfigureTexture(texture);
			return;
		}

		var label = GetComponent<UILabel>();
		if (label != null)
		{
			ConfigureLabel(label);
			return;
		}

		// If none of the six component types is present, the call only records the new side.
		var meshRenderer = GetComponent<MeshRenderer>();
		if (meshRenderer != null)
		{
			ConfigureMeshRenderer(meshRenderer);
			return;
		}
	}

	/// <summary>
	/// A side outside the three handled values leaves the label's colour unchanged; the same holds
	/// for the other tinting methods below.
	/// </summary>
	virtual protected void ConfigureLabel(UILabel label)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			label.color = lightSideSpriteNormal;
			break;
		case ForceSide.DARK_SIDE:
			label.color = darkSideSpriteNormal;
			break;
		case ForceSide.NONE:
			label.color = noSideSpriteNormal;
			break;
		default:
			break;
		}
	}

	virtual protected void ConfigureSprite(UISprite sprite)
	{
		string prefix = null;

		// Names shorter than two characters get a null prefix and fall through to tinting.
		if (sprite.spriteName.Length >= 2)
		{
			prefix = sprite.spriteName.Substring(0, 2);
		}

		// The prefix comparison is exact and case-sensitive, so names such as "D_icon" or "dx" go
		// to the tinting branch.
		if (prefix == DARK_SIDE_SPRITE_PREFIX ||
		    prefix == LIGHT_SIDE_SPRITE_PREFIX ||
		    prefix == NORMAL_SPRITE_PREFIX)
		{
			// Keeps the name after the prefix, e.g. "d_icon" becomes "icon" and then "l_icon" for
			// the light side.
			string spriteName = sprite.spriteName.Substring(2, sprite.spriteName.Length - 2);
			string newPrefix = string.Empty;
			switch (localForceSide)
			{
			case ForceSide.DARK_SIDE:
				newPrefix = DARK_SIDE_SPRITE_PREFIX;
				break;
			case ForceSide.LIGHT_SIDE:
				newPrefix = LIGHT_SIDE_SPRITE_PREFIX;
				break;
			case ForceSide.NONE:
				newPrefix = NORMAL_SPRITE_PREFIX;
				break;
			default:
				break;
			}

			// Skips reassigning an unchanged name; an unhandled side leaves an empty prefix, which
			// differs and so strips the prefix.
			if (newPrefix == prefix)
				return;

			// Only the name changes here: sprite.color is not touched, so any earlier tint stays.
			sprite.spriteName = newPrefix + spriteName;
		}
		else
		{
			// Unprefixed names, including ones shorter than two characters, are tinted with the
			// alpha-scaled Normal colour instead.
			switch (localForceSide)
			{
			case ForceSide.DARK_SIDE:
				sprite.color = darkSideSpriteNormal;
				break;
			case ForceSide.LIGHT_SIDE:
				sprite.color = lightSideSpriteNormal;
				break;
			case ForceSide.NONE:
				sprite.color = noSideSpriteNormal;
				break;
			default:
				break;
			}
		}
	}

	virtual protected void ConfigureButton(UIButton button)
	{
		// A button with no tweenTarget is left unchanged.
		if (button.tweenTarget == null)
		{
			return;
		}

		// Each side sets all four state colours together, each one alpha-scaled like the rest of
		// the palette.
		switch (localForceSide)
		{
		case ForceSide.DARK_SIDE:
			button.hover = darkSideSpriteHover;
			button.pressed = darkSideSpritePressed;
			button.disabledColor = darkSideSpriteDisabled;
			button.defaultColor = darkSideSpriteNormal;
			break;
		case ForceSide.LIGHT_SIDE:
			button.hover = lightSideSpriteHover;
			button.pressed = lightSideSpritePressed;
			button.disabledColor = lightSideSpriteDisabled;
			button.defaultColor = lightSideSpriteNormal;
			break;
		case ForceSide.NONE:
			button.hover = noSideSpriteHover;
			button.pressed = noSideSpritePressed;
			button.disabledColor = noSideSpriteDisabled;
			button.defaultColor = noSideSpriteNormal;
			break;
		default:
			break;
		}
		// Runs even for an unhandled side, reapplying the button's existing colours.
		button.UpdateColor(button.isEnabled, true);
	}

	virtual protected void ConfigureSpriteRenderer(SpriteRenderer spriterRenderer)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			spriterRenderer.color = lightSideSpriteNormal;
			break;
		case ForceSide.DARK_SIDE:
			spriterRenderer.color = darkSideSpriteNormal;
			break;
		case ForceSide.NONE:
			spriterRenderer.color = noSideSpriteNormal;
			break;
		default:
			break;
		}
	}

	virtual protected void ConfigureTexture(UITexture texture)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			texture.color = lightSideSpriteNormal;
			break;
		case ForceSide.DARK_SIDE:
			texture.color = darkSideSpriteNormal;
			break;
		case ForceSide.NONE:
			texture.color = noSideSpriteNormal;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Writes material.color, which Unity applies to this renderer's own material instance rather
	/// than a shared one.
	/// </summary>
	virtual protected void ConfigureMeshRenderer(MeshRenderer meshRenderer)
	{
		switch (localForceSide)
		{
		case ForceSide.LIGHT_SIDE:
			meshRenderer.material.color = lightSideSpriteNormal;
			break;
		case ForceSide.DARK_SIDE:
			meshRenderer.material.color = darkSideSpriteNormal;
			break;
		case ForceSide.NONE:
			meshRenderer.material.color = noSideSpriteNormal;
			break;
		default:
			break;
		}
	}
}
