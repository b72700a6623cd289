/*
 * Scene controller that waits until the app is online, then preloads a one-entry asset bundle list
 * and swaps the asset of the info prefab proxy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.ABM;
public class EventInfoController : SceneController {

	public GameObject infoProxy;
	public PrefabProxy eventInfoPrefabProxy;

	public static string EVENT_LOOKUP_NAME = "planet-selection";

	/// <summary>
	/// Unity runs this Start as a coroutine, so each yield lets its nested coroutine finish before
	/// the next step begins.
	/// </summary>
	private IEnumerator Start () {
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());
		yield return StartCoroutine(PreloadAssetBundles());
	}

	private IEnumerator PreloadAssetBundles() {
		List<AssetBundleInfo> assetsToLoad = new List<AssetBundleInfo>();
		assetsToLoad.Add(new AssetBundleInfo(){assetName = string.Empty, bundleId = -1});
		
		yield return StartCoroutine(Singleton<AssetBundleManager>.instance.PreloadAssetBundles(assetsToLoad, false));

		yield return StartCoroutine(
			eventInfoPrefabProxy.ChangeAssetCoroutine(
				string.Empty, 
				-1, 
				-1, 
				true)
		);
	}


}
