using UnityEngine;

/// <summary>
/// Controls what prefab to use, based on its type.
/// To do this, we duplicate the necessary prefab, leaving a downsized version
/// of the prefab to be used by the TOWER, and a more detailed prefab to be used
/// according the need on SELECT_HERO
/// </summary>
public class RelicPrefabSwitch : MonoBehaviour {

	public RelicPrefabController towerRelicProxy;

	/// <summary>
	/// The tower proxy is active only for TOWER relics, but it is configured for every relic.
	/// </summary>
	public void Configure(RelicDM relic)
	{
		//set active the corresponding prefab
		towerRelicProxy.gameObject.SetActive(relic.relicType == RelicType.TOWER);

		//configure it
		towerRelicProxy.Configure(relic);
	}
}
