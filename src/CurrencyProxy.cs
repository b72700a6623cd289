/*
 * Shows a currency's prefab by looking its id up in the client data model and passing the asset
 * name and bundle id to the base prefab loader. It waits until the client is online first. An
 * unknown id logs a warning and leaves the current prefab in place.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using BridaFen.ABM;
using UnityEngine;

public class CurrencyProxy : PrefabProxy
{
	[Tooltip("Currency Id")]
	public string currencyId;
    
    private IEnumerator ChangeAssetCoroutine()
    {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
        
        CurrencyDM assetDefinition = ClientDataModel.current.currenciesDM.TryGetValue(currencyId);
		if (assetDefinition == null) {
			Log.Warning("Currency Id not found inside currenciesDM ... {0}", currencyId);
			yield break;
		}
		
        yield return StartCoroutine(ChangeAssetCoroutine (
                                 assetDefinition.assetName,
		                         assetDefinition.bundleId,
                                 gameObject.layer));
    }
	
	public IEnumerator ChangeAssetCoroutine(string currencyId) {
		this.currencyId = currencyId;
		yield return StartCoroutine(ChangeAssetCoroutine());
	}
}
