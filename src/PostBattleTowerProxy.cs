/*
 * Shows a tower's base name and asynchronously loads into the proxy the tower asset variant chosen
 * by the given faction.
 */
using UnityEngine;

public class PostBattleTowerProxy : MonoBehaviour {
	
	public TowerClass towerClass;
	public PrefabProxy towerProxy;
	public UILabel nameLabel;
	
	public void Configure(TowerDM towerDM, Faction faction) {
		nameLabel.text = towerDM.baseName;
		
		AssetBundleInfo assetInfo = towerDM.GetAssetInfo(faction);
		StartCoroutine(towerProxy.ChangeAssetCoroutine(assetInfo.assetName , assetInfo.bundleId));
	}
	
}
