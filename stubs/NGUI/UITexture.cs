// Stand-in for NGUI's UITexture (Tasharen NGUI): a widget showing a texture, or its material's; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMaterial;

	/// <summary>
	/// The texture set on the widget, else its material's main texture.
	/// </summary>
	public Texture mainTexture
	{
		get { return mTexture != null ? mTexture : mMaterial != null ? mMaterial.mainTexture : null; }
		set { mTexture = value; }
	}

	public Material material
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}
}
