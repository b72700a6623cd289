/*
 * Fills one requirement row for a task slot, labeled with the one-based slot number. It uses one
 * lock item per requirement, in a fixed order: class, specific champion, level, rarity. Each item
 * receives whether its bit in flags is clear (1, 2, 4 and 8 in that order). Unused items are
 * hidden, and the number used is returned for layout.
 */
using System;
using UnityEngine;

using BridaFen.Common;

public class TaskChampionRequirementsListItemController : MonoBehaviour {
	public UILabel slotLabel;
	public PreBattleLockItem[] reqItems;
		
	public int Configure(TaskChampionRequirementDM reqDM, int flags, int index)
	{
		slotLabel.SetLocalizationParameters(new object[] {index + 1});
		int k = 0;
		
		if (k < reqItems.Length && reqDM.req_ChampionClass != ChampionClass.NONE) {
			string className = AppLocalization.instance.Get("" + reqDM.req_ChampionClass + "_name");
			reqItems[k].Configure(className, (flags & 1) == 0);
			k++;
		}
		
		if (k < reqItems.Length && !String.IsNullOrEmpty(reqDM.championId)) {
			ChampionDM champDM = ClientDataModel.current.championsDM.TryGetValue(reqDM.championId);
			// An unknown champion id shows as "ERROR: " followed by the id.
			string name = (champDM == null) ? "ERROR: " + reqDM.championId : champDM.name;
			reqItems[k].Configure(name, (flags & 2) == 0);
			k++;
		}
		
		if (k < reqItems.Length && reqDM.championLevel > 0) {
			string level = AppLocalization.instance.Get("TaskRequirement_ChampionLevel");
			reqItems[k].Configure(String.Format(level, reqDM.championLevel), (flags & 4) == 0);
			k++;
		}
		
		if (k < reqItems.Length && reqDM.championRarity > 0) {
			string rarity = AppLocalization.instance.Get("TaskRequirement_ChampionRarity");
			reqItems[k].Configure(String.Format(rarity, reqDM.championRarity), (flags & 8) == 0);
			k++;
		}
		
		for (int i = k ; i < reqItems.Length; i++) {
			reqItems[i].gameObject.SetActive(false);
		}
		
		return k;
	}

}
