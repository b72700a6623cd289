/*
 * Lists the base tower of each class for a light-side and a dark-side faction, each row of icons
 * tied to one faction field. Start waits for the online state, sets the default factions and
 * configures every icon with a click handler that opens the detail popup for that class and the
 * row's current faction, handing RefreshTowers to the popup data. Since later Configure calls only
 * reread relic slots, calling RefreshTowers again redraws the relics. The faction button flips
 * each row within its pair of factions.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class TowersSceneController : SceneController {
    #region Class/Struct
    /// <summary>
    /// Popup data read by the detail controller; it hides the base Model type.
    /// </summary>
    public new class Model : PopupDataModel {
        public TowerClass currentTower;
        public Faction currentFaction;
        public System.Action onChangeRelics;
    }
    #endregion

    #region Vars / Prop

    public TowerUpgradeIcon[] iconsLS;
    public TowerUpgradeIcon[] iconsDS;
    public UILabel levelLabel;
    public UILabel currentLevelLabel;
    public UILabel levelProgressLabel;
    public GameObject maxLevelLabel;
    public UILabel changeFactionLabel;

    public UISprite xpBarSprite;
    public UILabel xpLabel;

    public HomeButtonController homeButton;

    public const string dynamicTutorialId = "DT_TowerRelics";

    private int upgradeCost;
    private int currentLvlMinXp = 0;
    private int nextLvlMinXp = 0;

    private Faction factionLS;
    private Faction factionDS;
    #endregion

    public float animationBarDuration = 4.0f;

    #region Start/Init/Uninit

    private IEnumerator Start() {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

	    // Defaults must be set before RefreshTowers, which reads them for every icon.
	    factionLS = Faction.REBELS;
		factionDS = Faction.EMPIRE;
		
	    RefreshTowers();
		
		DynamicTutorialsState.instance.CheckStepById(dynamicTutorialId);
    }

    public void RefreshTowers() {
        foreach (TowerUpgradeIcon i in iconsLS) {
            // The handler reads factionLS when clicked, so after a faction switch the popup opens
            // with the faction currently shown.
            i.Configure(ClientDataModel.current.baseTowers[i.towerClass], factionLS, true, (TowerClass t) => {
                PopupManager.ShowPopup(PopupDataModel.TowerDetailPopUp(t, factionLS, RefreshTowers, SceneRegistry.TowerDetailScene));
            });
        }

        foreach (TowerUpgradeIcon i in iconsDS) {
            i.Configure(ClientDataModel.current.baseTowers[i.towerClass], factionDS, true, (TowerClass t) => {
                PopupManager.ShowPopup(PopupDataModel.TowerDetailPopUp(t, factionDS, RefreshTowers, SceneRegistry.TowerDetailScene));
            });
        }
    }
    #endregion

    #region Click
    public void OnChangeFactionButton() {
        // Each side toggles between its two factions, e.g. REBELS becomes REPUBLIC and EMPIRE
        // becomes SEPARATISTS; only the models change, not the relic slots.
        factionLS = (factionLS == Faction.REBELS) ? Faction.REPUBLIC : Faction.REBELS;
        factionDS = (factionDS == Faction.EMPIRE) ? Faction.SEPARATISTS : Faction.EMPIRE;
        foreach (TowerUpgradeIcon icon in iconsLS) {
            icon.ChangeFaction(factionLS);
        }

        foreach (TowerUpgradeIcon icon in iconsDS) {
            icon.ChangeFaction(factionDS);
        }
    }
    #endregion
}
