/*
 * On Start, looks up interactiveElementId in the client data model, has the proxy download the
 * element's asset, and passes the data to the IEActivator on the loaded prefab. Each failure is
 * logged and ends the load.
 */
using System.Collections;
using UnityEngine;

public class InteractiveElementLoader : MonoBehaviour {

	public PrefabProxy proxy;

	public string interactiveElementId;

	InteractiveElementDM data;

	void Awake() {

	}

	// Use this for initialization
	IEnumerator Start() {

		Log.Debug ( "Initializing loader ..." );

		// Iniciamos la información
		if ( ! ClientDataModel.current.interactiveElementsDM.TryGetValue( interactiveElementId, out data ) ) {

			Log.Warning( "Error while loading interactive element {0}, Id {1} doesn't exists on active datamodel \"interactiveElementsDM\"",
						gameObject.name, interactiveElementId );
			yield break;
		}

		if ( proxy != null ) {

			// Descargar el prefab de UI que corresponde a esta instancia
			yield return StartCoroutine( proxy.ChangeAssetCoroutine( data.assetName, data.bundleId, -1, true ) );
			Log.Debug( "Checking if prefab was downloaded successfully" );
			// A null Prefab after the download coroutine means no asset was loaded.
			if ( proxy.Prefab != null ) {

				var activator = proxy.Prefab.GetComponent<IEActivator>();
				// StartAndInit stores the data, attaches any skill, then waits for the map before
				// positioning.
				activator.StartAndInit( data );
			} else {

				Log.Warning( "Unable to download asset: {0}", data.assetName );
			}

		} else {

			Log.Warning( "Unable to download asset, proxy reference doesn't exists : {0}", data.assetName );
		}
	}
}
