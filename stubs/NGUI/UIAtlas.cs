// Stand-in for NGUI's UIAtlas (Tasharen NGUI): a texture atlas and the sprites it holds by name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	/// <summary>
	/// The sprite of that name, or null.
	/// </summary>
	public UISpriteData GetSprite( string name )
	{
		if( string.IsNullOrEmpty( name ) )
			return null;
		return spriteList.Find( s => s != null && s.name == name );
	}
}
