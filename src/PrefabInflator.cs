/*
 * Restores the fonts, atlases and materials that a prefab instance refers to by name. Marker
 * components on its labels, sprites and mesh renderers, inactive ones included, hold a resource
 * name. Each marker is read, destroyed, and replaced by the asset loaded from Resources.
 */
using UnityEngine;

public class PrefabInflator : MonoBehaviour
{
	public static T GetObjectFromResources<T>(string assetName) where T : Object {
		// Resources paths carry no extension, so everything from the last dot onward is cut:
		// "UI/Title.prefab" loads "UI/Title". A name with no dot returns null.
		int foundLocation = assetName.LastIndexOf('.');
		T retval = null;
		if (foundLocation >= 0) {
			string assetPath = assetName.Remove(foundLocation);
			retval = (T)Resources.Load<T>(assetPath);
		}
		return retval;
	}

	public void Inflate(GameObject instance) {
		foreach (UILabel label in instance.GetComponentsInChildren<UILabel>(true)) {
			PrefabFont marker = label.GetComponent<PrefabFont>();
			if (marker != null) {
				string fontName = marker.savedName;
				Destroy(marker);
				label.bitmapFont = PrefabInflator.GetObjectFromResources<GameObject>(fontName).GetComponent<UIFont>();
			}
		}
		
		foreach (UISprite sprite in instance.GetComponentsInChildren<UISprite>(true)) {
			PrefabAtlas marker = sprite.GetComponent<PrefabAtlas>();
			if (marker != null) {
				string atlasName = marker.savedName;
				string spriteName = marker.spriteName;
				Destroy(marker);
				sprite.atlas = PrefabInflator.GetObjectFromResources<GameObject>(atlasName).GetComponent<UIAtlas>();
				sprite.spriteName = spriteName;
			}
		}
		
		foreach (MeshRenderer renderer in instance.GetComponentsInChildren<MeshRenderer>(true)) {
			PrefabMaterial marker = renderer.GetComponent<PrefabMaterial>();
			if (marker != null) {
				string materialName = marker.savedName;
				Destroy(marker);
				renderer.sharedMaterial = PrefabInflator.GetObjectFromResources<Object>(materialName) as Material;
			}
		}
	}	
}
