/*
 * Loads an audio clip by asset name and bundle id and exposes it through audioClip.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using BridaFen.ABM;
using UnityEngine;

public class SoundProxy : BaseProxy<AudioClip>
{
    private AudioClip clip;

    public AudioClip audioClip
    {
        get { return clip; }
    }

    public virtual IEnumerator ChangeAssetCoroutine(string assetName, int bundleId, bool activeState = false)
    {
        this.assetName = assetName;
        this.bundleId = bundleId;
        
        // Try to load from Resources
        AudioClip localAsset = AssetBundleManager.instance.GetAssetInResources<AudioClip>(assetName, bundleId);

        if (localAsset != null)
        {
            yield return StartCoroutine(ProcessAsset(localAsset, activeState));
            yield break;
        } 

        // When no local clip exists and both the name and bundle id are set, the base proxy's
        // update runs with both flags on. activeState plays no part here.
        if (!string.IsNullOrEmpty(assetName) && bundleId != -1) {
            yield return StartCoroutine(UpdateAsset(true, true));;
        }
    }
    
    protected override IEnumerator ProcessAsset(AudioClip asset, bool activeState)
    {
        clip = asset;
        
		yield break;
    }
}
