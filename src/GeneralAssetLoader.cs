/*
 * Loads a prefab whose asset name and bundle id come from one of two data-model tables, picked in
 * the inspector, and attaches it through the base prefab loader. Loading starts from OnEnable when
 * loadOnEnable is set and waits until the client is online before looking up the id. A missing
 * entry, or the None table, logs a warning and loads nothing.
 */
using System.Collections;
using UnityEngine.Serialization;
using BridaFen.Common.Singleton;
using BridaFen.ABM;
using UnityEngine;

public class GeneralAssetLoader : PrefabProxy
{

    public enum DataModelCollection {
    	None,
    	GeneralAssetsDM,
    	EventScreenAssetsDM
    }

	[SerializeField]
	[Tooltip("DataModel Collection name -> sheet name from datamodel")]
	private DataModelCollection datamodelCollection;

	[Tooltip("Id from datamodel: based on Data Model Collection")]
	[SerializeField]
	private string assetId;

	[SerializeField]
	[FormerlySerializedAs("loadOnAwake")]
	[Tooltip("Start loading inmmediately?")]
	private bool loadOnEnable = true;

	[Tooltip("Before load, this object will be start active?")]
	[SerializeField]
	private bool activateOnLoad = true;

    /// <summary>
    /// Unity runs OnEnable before Start, so this call stops that first load and starts it again,
    /// unless a prefab already exists. The empty-assetId return happens before this call, but it
    /// does not cancel the load OnEnable started.
    /// </summary>
    private void Start()
    {
    	if(string.IsNullOrEmpty(assetId)) {
    		Log.Error("Unable to load asset from empty string ...\nCanceling load ...");
    		return;
    	}
    	
    	if (loadOnEnable) {
    		OnEnable ();
    	}
    }

	public IEnumerator LoadAsset ()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		
		AssetScreenDM assetDef = null;
		
		switch (datamodelCollection) {
			case DataModelCollection.GeneralAssetsDM: {
				assetDef = ClientDataModel.current.generalAssetsDM.TryGetValue(assetId);
			} break;
			case DataModelCollection.EventScreenAssetsDM: {
				assetDef = SWTDEventManager.instance.eventScreenDM(assetId);
			} break;
		}

		if (assetDef == null) {
			Log.Warning("Asset to load [{0}] doesn't exists in {1} ... skipping load ...", assetId, datamodelCollection.ToString());
			yield break;
		}
		
		yield return StartCoroutine(ChangeAssetCoroutine (
                                 assetDef.assetName,
		                         assetDef.bundleId,
                                 gameObject.layer,
								 activateOnLoad));
	}

	private void OnEnable ()
	{
		if (!loadOnEnable || Prefab != null) {
			return;
		}

		StopAllCoroutines();
    	StartCoroutine(LoadAsset());
	}
}
