using UnityEngine;

/// <summary>
/// Marker that PrefabInflator replaces with the named atlas and sprite.
/// </summary>
public class PrefabAtlas : MonoBehaviour
{
	public string savedName;
	public string spriteName;

	public class AtlasNameContainer
	{
		public UIAtlas atlasObject;         // Texture atlas that this sprite is stored in
		public string   spriteName;         // The name of the sprite within the atlas
	}
}
