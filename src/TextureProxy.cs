/*
 * Loads a texture by asset name and bundle id, preferring a copy found through Resources, and
 * exposes it through texture.
 */
using System.Collections;
using BridaFen.ABM;
using UnityEngine;
using BridaFen.Common.Singleton;

public class TextureProxy : BaseProxy<Texture>
{
	private Texture _texture;
	
	public Texture texture {
		get { return _texture; }
	}
	
	public virtual IEnumerator ChangeAssetCoroutine(string assetName, int bundleId)
	{
		this.assetName = assetName;
		this.bundleId = bundleId;
		
		// Destroys the texture from the previous load before looking up the new one.
		if(_texture != null) {
			Destroy(_texture);
		}
		
		// Try to load from Resources
        Texture localAsset = AssetBundleManager.instance.GetAssetInResources<Texture>(assetName, bundleId);

        if (localAsset != null)
        {
			yield return StartCoroutine(ProcessAsset(localAsset, true));
            yield break;
        } 

        // With no local copy, a download runs only when the name is set and the bundle id is not
        // -1.
        if (!string.IsNullOrEmpty(assetName) && bundleId != -1) {
            yield return StartCoroutine(UpdateAsset(true, true));;
        }
	}
	
	protected override IEnumerator ProcessAsset(Texture asset, bool activeState = true)
    {
        _texture = asset;
        
		yield break;
    }
}
