/*
 * Tower preview slot on the deck screen. Configure shows the deck's bonus amount and the base
 * tower's class name, then restarts the faction-change coroutine. A click opens the tower detail
 * popup for the faction stored by the last Configure.
 */
using UnityEngine;

public class ChampionSelectorTowerSlotController : TowerStatPreviewController
{
    Faction faction;

    public void Configure(Faction _faction, float amount, bool hasAffinityWithAny)
    {
        faction = _faction;
        // The "0.#" format keeps at most one decimal, so 12.0 shows as "12" and 7.46 as "7.5".
        percentageLabel.SetLocalizationParameters(amount.ToString("0.#"));

        TowerDM towerDM = ClientDataModel.current.baseTowers[towerClass];

        typeNameLabel.text = towerDM.towerClassName;

        // Stops any earlier ChangeFaction run so repeated Configure calls don't overlap.
        StopAllCoroutines();
        StartCoroutine(ChangeFaction(towerDM, faction, hasAffinityWithAny));
    }
    
    public void OnTowerClicked()
    {
        // Load tower details
        PopupManager.ShowPopup(
            PopupDataModel.TowerDetailPopUp(towerClass, faction, null, SceneRegistry.TowerDetailScene));
    }
}
