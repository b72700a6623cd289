/*
 * Shows the price and the unlock requirement of a locked hero slot. Both are read once in Start
 * from the client data model, using the slot's index and the player's current side.
 */
using UnityEngine;

public class CharacterSelectionSlotSelectedLockedView : MonoBehaviour {
	
	public UILabel priceLabel;
	public UILabel unlockLabel;
	public int index;
	
	void Start() {
		GeneralConfigDM generalConfigDM = ClientDataModel.current.generalConfigDM;
		
		// Index 1 maps to the second slot price and index 2 to the third; any other index shows a
		// price of 0.
		switch (index) {
		case 1: 
			priceLabel.text = generalConfigDM.heroSecondSlotPrice.ToString();
			break;
		case 2: 
			priceLabel.text = generalConfigDM.heroThirdSlotPrice.ToString();
			break;
		default: priceLabel.text = "0";
			break;					
		}
		
		MissionsControlVarsDM missionsCtrlDM = ClientDataModel.current.missionsControlVarsDM;
		string missionId = string.Empty;
		if (UserProfileManager.instance.userProfile.currentSide == ForceSide.LIGHT_SIDE) {
			switch (index) {
			case 1: missionId = missionsCtrlDM.lightSideSecondSlotUnlock;
				break;
			case 2: missionId = missionsCtrlDM.lightSideThirdSlotUnlock;
				break;
			}
		} else {
			switch (index) {
			case 1: missionId = missionsCtrlDM.darkSideSecondSlotUnlock;
				break;
			case 2: missionId = missionsCtrlDM.darkSideThirdSlotUnlock;
				break;
			}
		}
		
		MissionDM mission;
		// The unlock label is filled only when the chosen mission id is found; it receives the
		// mission's index and its world name.
		if (ClientDataModel.current.missionsDM.TryGetValue(missionId, out mission)) {
			int missionIndex = MissionUtils.GetMissionIndex(mission);
			string worldName = mission.worldDM.name;
			
			unlockLabel.SetLocalizationParameters(missionIndex, worldName);
		}
	}
}
