/*
 * Champion slot for task setup. Besides its base views, it can show a requirement prompt with
 * level and rarity, or a blocked state for slots the task does not use.
 */
using System;
using System.Linq;
using UnityEngine;

using BridaFen.Common;

public class TaskCharacterSelectionSlot : CharacterSelectionSlot {
	public GameObject blockedView;
	public GameObject conflictIcon;
	public UILabel reqLabel;
	public UILabel levelLabel;
	public GameObject[] rarityStars;
	
	protected override void HideEverything()
	{
		base.HideEverything();
		blockedView.SetActive(false);
	}
	
	public void PlaceTaskAddView(TaskChampionRequirementDM req, ForceSide forceSide, bool conflict, Action<ChampionInstance> cb)
	{
		PlaceAddView(cb);
		conflictIcon.SetActive(conflict);
		
		reqLabel.text = req.name;
		levelLabel.SetLocalizationParameters(new object[] {req.championLevel});
		levelLabel.gameObject.SetActive(req.championLevel > 0);
		// A requirement without a name falls back to a localized empty-slot text for the task's
		// side.
		if (string.IsNullOrEmpty(reqLabel.text)) {
			string key = (forceSide == ForceSide.LIGHT_SIDE) ? "TaskDetail_EmptySlot_LightSide" : "TaskDetail_EmptySlot_DarkSide";
			reqLabel.text = AppLocalization.instance.Get(key);
		}
		
		// The star count is clamped to the stars available, so rarity 7 with five stars lights all
		// five.
		int realRarity = Mathf.Min(req.championRarity, rarityStars.Length);
		for (int i = 0; i < rarityStars.Length; i++) {
			rarityStars[i].SetActive(i < realRarity);
		}
	}
	
	public void PlaceBlockedView()
	{
		HideEverything();

		blockedView.SetActive(true);
		
		actualState = STATE.NONE;
	}
}
