/*
 * Displays one tower: its name, icon sprite, faction-specific 3D model loaded through a prefab
 * proxy, and its equipped relic slots. The first Configure call stores the tower data, click
 * callback and side; later calls only refresh the relic slots from the profile. ChangeFaction
 * cancels any load in progress and starts a coroutine that swaps the proxy's asset, then records
 * the model's particle container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;

public class TowerUpgradeIcon : MonoBehaviour {

    /// <summary>
    /// Set by the caller before Configure; it picks which class's relics fill the slots.
    /// </summary>
    public TowerClass towerClass;
    public PrefabProxy towerProxy;
    public UISprite towerIcon;
    public ForceFactionUIController forceFactionUIController;
    public UILabel nameLabel;
    public GameObject particleContainer;
    public RelicSlotController[] relics;

    private ForceSide currentSide;
    private List<RelicEquipSlot> currentRelics;
    private TowerDM towerDM;

    private System.Action<TowerClass> clickAction;
    private bool alreadyCofigured;

    /// <summary>
    /// Only the first call takes the tower data, faction, isBase and callback; later calls ignore
    /// them and only reread the relics for towerClass and the side saved on that first call.
    /// </summary>
    public void Configure(TowerDM _towerDM, Faction faction, bool isBase, System.Action<TowerClass> c) {
        if (!alreadyCofigured) {
            towerDM = _towerDM;
            clickAction = c;

            nameLabel.text = isBase ? towerDM.baseName : towerDM.name;
            towerIcon.spriteName = towerDM.icon;
            currentSide = faction.getForce();
			ChangeFaction(faction);
			alreadyCofigured = true;
		}
        
        currentRelics = UserProfileManager.instance.userProfile.GetTowerRelicByClass(towerClass, currentSide);
        foreach (RelicSlotController slot in relics) {
            RelicEquipSlot equip = currentRelics.Find((RelicEquipSlot e) => { return e.position == slot.index; });
            slot.ConfigureSlot(equip == null ? null : equip.relicDM);
        }
    }

    public void ChangeFaction(Faction faction) {
        // Cancels any model load still running from an earlier call so an older faction's asset
        // cannot finish last.
        StopAllCoroutines();

        forceFactionUIController.OnUpdateFaction(faction);
        AssetBundleInfo info = towerDM.GetAssetInfo(faction);
        
        StartCoroutine(GetParticlesContainer(info.assetName, info.bundleId));
    }

    private IEnumerator GetParticlesContainer(string assetName, int bundleId) {
        // Waits for the proxy to finish swapping its asset before searching the new model;
        // particleContainer keeps its old value when no CharacterParticles is found.
        yield return StartCoroutine(towerProxy.ChangeAssetCoroutine(assetName, bundleId, gameObject.layer, true));
        CharacterParticles particlesContainerData = towerProxy.gameObject.GetComponentInChildren<CharacterParticles>();
        if (particlesContainerData != null) {
            particleContainer = particlesContainerData.gameObject;
        }
    }

    public void OnTowerClicked() {
        // The callback can be null, as when the detail popup configures its icons.
        if (clickAction != null) {
            clickAction(towerClass);
        }
    }
}
