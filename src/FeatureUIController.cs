/*
 * Once online, turns its own object on or off by whether the feature is enabled, and OnEnable
 * reapplies that choice on each re-enable.
 */
using UnityEngine;
using System.Collections;

using BridaFen.Common.Singleton;

public class FeatureUIController : MonoBehaviour 
{
	public FeatureType feature;

	bool showGameObject = true;

	IEnumerator Start()
	{
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		// If the feature's name doesn't parse back to the enum, the object is hidden.
		var featureType = ParseUtility.ParseEnum(typeof(FeatureType),  feature.ToString());

		if (featureType == null) {
			showGameObject = false;
		}else{
			showGameObject = ClientDataModel.current.IsFeatureEnabled(feature);
		}

		OnEnable();
	}

	void OnEnable()
	{
		gameObject.SetActive(showGameObject);
	}
}
