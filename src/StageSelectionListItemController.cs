/*
 * One row of the mission list: each side's slot is shown only when it has a mission, and it then
 * gets that mission and the shared click callback.
 */
using System;
using UnityEngine;

public class StageSelectionListItemController : MonoBehaviour 
{
	public StageSelectionListSlotController lightSlot;
	public StageSelectionListSlotController darkSlot;

	public void Configure (MissionDM lightMission, MissionDM darkMission, Action<MissionDM> cb)
	{
		lightSlot.gameObject.SetActive (lightMission != null);
		if (lightMission != null) 
		{
			lightSlot.Configure (lightMission);
			lightSlot.onClickAction = cb;
		}

		darkSlot.gameObject.SetActive (darkMission != null);
		if (darkMission != null) 
		{
			darkSlot.Configure (darkMission);
			darkSlot.onClickAction = cb;
		}
	}
}
