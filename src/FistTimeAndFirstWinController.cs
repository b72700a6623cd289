/*
 * Waits until the client is online, then looks up the general asset registered under the first-win
 * id and loads it into the proxy. A missing definition logs a warning and stops, and an empty
 * asset name loads nothing.
 */
using BridaFen.Common.Singleton;
using System.Collections;
using UnityEngine;

public class FistTimeAndFirstWinController : MonoBehaviour
{
	public static string FIRST_WIN_PREFAB = "FirstWinSmall";
	public PrefabProxy firstTimePrefabProxy;

	private IEnumerator Start()
	{
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());
		
		AssetScreenDM assetDef = ClientDataModel.current.generalAssetsDM.TryGetValue(FIRST_WIN_PREFAB);
		if (assetDef == null)
		{
			Log.Warning("Unable to load full bg: general asset id: {0}", FIRST_WIN_PREFAB);
			yield break;
		}

		if (!string.IsNullOrEmpty(assetDef.assetName))
		{
			yield return StartCoroutine(firstTimePrefabProxy.ChangeAssetCoroutine(assetDef.assetName, assetDef.bundleId));
		}
	}
}
