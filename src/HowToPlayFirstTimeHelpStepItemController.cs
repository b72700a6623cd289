/*
 * Loads the screen asset for one how-to-play page into a prefab proxy. The page's screen id is
 * resolved through the event manager, and a loading coroutine starts only when the asset name or
 * bundle differs from the one already shown.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class HowToPlayFirstTimeHelpStepItemController : MonoBehaviour {

	public PrefabProxy prefabLoader;

	AssetScreenDM currentAssetData;

	public void SetData(HowToPlayFirstTimeHelpPageDM page) {
		AssetScreenDM assetData = SWTDEventManager.instance.eventScreenDM(page.content_eventScreenId);
		if (assetData == null)
			return;
		// The same asset name and bundle means that prefab is already loaded, so the reload is
		// skipped.
		if (currentAssetData != null && currentAssetData.assetName == assetData.assetName && currentAssetData.bundleId == assetData.bundleId)
			return;
		currentAssetData = assetData;
		StartCoroutine(prefabLoader.ChangeAssetCoroutine(currentAssetData.assetName, currentAssetData.bundleId, gameObject.layer, true));
	}
}
