/*
 * Fills a popup for a locked mission with its name, map preview, the base tower of its first
 * mission info entry, and each unlock requirement with whether it is met. Start defers setup until
 * the online-ready state. In the editor with no model, it also goes online once boot is ready, so
 * the popup can open without a caller. Without a model, it falls back to a fixed mission id.
 */
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class PreBattleLockMissionPopupController : PopupController
{
	public new class Model : PopupDataModel
	{
		public MissionDM missionDM;
	}

	public PrefabProxy mapProxy;
	public PrefabProxy towerProxy;

	public UILabel towerLabel;
	public List<PreBattleLockItem> requirementsList;

	protected override void Start()
	{
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

		if (model == null && Application.isEditor)
		{
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
	}

	private void Initialize()
	{
		var data = model as Model;
		if (data == null)
		{
			data = new Model() { missionDM = ClientDataModel.current.missionsDM["C01W01M01"] }; // If no model is provided, we initialize with a default mission (DEBUG ONLY)
		}

		gameObject.SetForceSide(data.missionDM.forceSide);

		title.text = data.missionDM.name;
		StartCoroutine(mapProxy.ChangeAssetCoroutine(data.missionDM.mapPreviewAssetName, data.missionDM.mapPreviewBundleId, mapProxy.gameObject.layer, true));

		// If there is no mission info, this logs and stops, so the tower label and requirement
		// rows are left as they were.
		var missionInfo =  ClientDataModel.current.missionsInfoDM.TryGetValue(data.missionDM.id);
		if(missionInfo == null) {
			Log.Error("MissionInfoDM is null for mission id {0}", data.missionDM.id);
			return;
		}
			
		var baseTower = ClientDataModel.current.baseTowers[missionInfo.info[0].preset_TowerClass];
		towerLabel.text = baseTower.baseName;
		var towerInfo = baseTower.GetAssetInfo(data.missionDM.faction);
		StartCoroutine(towerProxy.ChangeAssetCoroutine(towerInfo.assetName, towerInfo.bundleId));

		foreach(var item in requirementsList) {
			item.gameObject.SetActive(false);
		}

		// Each requirement fills one row in order, so requirementsList needs at least as many
		// entries as there are requirements, or indexing fails.
		var requirements = MissionUtils.MissionLockedRequirements(data.missionDM);
		int i = 0;
		foreach(var kvp in requirements) {
			requirementsList[i].gameObject.SetActive(true);
			requirementsList[i].Configure(kvp.Key, kvp.Value);
			i++;
		}

		for(; i < requirementsList.Count; i++) {
			requirementsList[i].gameObject.SetActive(false);
		}
	}
}
