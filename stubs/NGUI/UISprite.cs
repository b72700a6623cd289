// Stand-in for NGUI's UISprite (Tasharen NGUI): a widget showing a sprite of an atlas by name; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	/// <summary>
	/// The atlas's data for the current sprite, or null.
	/// </summary>
	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite( mSpriteName ) : null;
	}

	/// <summary>
	/// Takes the sprite's own size from the atlas and puts it on whole pixels.
	/// </summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sprite = GetAtlasSprite();
		if( sprite != null )
		{
			width = sprite.width;
			height = sprite.height;
		}
		base.MakePixelPerfect();
	}
}
