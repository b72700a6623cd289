/*
 * Fills the equipped-relic panel with the relic's owning tower: its icon, class name and side
 * background, found by the relic's owner id. An unknown owner logs an error and leaves the panel
 * as it was.
 */
using UnityEngine;

public class InventoryEquipedRelicController : MonoBehaviour
{
	public UILabel towerName;
	public UISprite towerIcon;
	public ForceSideUIController background;

	public void Configure(RelicInstance relicInstance)
	{
		TowerDM towerDM;
		if (ClientDataModel.current.towersDM.TryGetValue(relicInstance.owner, out towerDM))
		{
			towerIcon.spriteName = towerDM.icon;
			towerName.text = towerDM.towerClassName;
			background.UpdateSide(relicInstance.currentSide);
		}
		else
		{
			Log.Error("Could not find tower class of id '" + relicInstance.owner + "'");
		}
	}
}
