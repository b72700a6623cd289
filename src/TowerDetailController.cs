/*
 * Shows one tower class for one faction as a popup: each upgrade level's model, its stats with
 * relic bonuses, and the relic slots shared by every level. Start waits for the online state, then
 * Initialize reads the popup model, collects and sorts the class's levels, and fills icons, slots
 * and stat columns. Relic edits go into a working copy, currentRelics, which the selector and the
 * redraw methods all use. Leaving the popup compares that copy with originalRelics, sends any
 * change to the session manager, and updates the profile and notifies the caller in the response
 * callback. Next/previous buttons move through levels by showing one icon at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BridaFen.Common.Singleton;

public class TowerDetailController : PopupController {
    public TowerUpgradeIcon[] towerIcons;
    public RelicSlotController[] relicSlots;
    public UILabel[] damageLabels;
    public UILabel[] rangeLabels;
    public UILabel[] atkSpeedLabels;
    public UILabel[] costLabels;
    public UILabel[] damageTextLabels;
    public UILabel[] rangeTextLabels;
    public UILabel[] atkSpeedTextLabels;
    public UILabel[] costTextLabels;
    public UILabel nameLabel;
    public UILabel relicsCounter;
    public UILabel viewTowerLabel;
    public SlidingModalsManager manager;
    public RelicSelectorController relicSelectorController;
    public RelicDetailsModalController relicDetailsController;
    private TowersSceneController.Model towerModel;
    private List<RelicEquipSlot> originalRelics;
    private List<RelicEquipSlot> currentRelics;
    private List<TowerDM> towersDM;
    private ForceSide currentSide;
    public DynamicTutorialButtonController dynamicTutorialButton;
    /// <summary>
    /// One-based level being shown; index currentTowerLevel - 1 selects both the icon and the
    /// towersDM entry.
    /// </summary>
    private int currentTowerLevel = 1;

    private enum TowerStat {
        AtkSpeed, Attack, Range, Cost
    }

    private UserProfile profile {
        get { return UserProfileManager.instance.userProfile; }
    }

    protected override void Start() {
        InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
        // With no model in the editor, going online is triggered at boot so the OnlineReady
        // callback above can still run when the popup is opened on its own.
        if (model == null && Application.isEditor) {
            InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }
    }

    private void Initialize() {
        towerModel = model as TowersSceneController.Model;
        if (towerModel == null) {
            // Default used when the popup has no model: the RANGE class for EMPIRE.
            towerModel = new TowersSceneController.Model() { currentTower = TowerClass.RANGE, currentFaction = Faction.EMPIRE };
        }

        towersDM = new List<TowerDM>();
        foreach (TowerDM d in ClientDataModel.current.towersDM.Values) {
            if (d.towerClass == towerModel.currentTower) {
				towersDM.Add (d);
			}
        }

        currentSide = towerModel.currentFaction.getForce();
        // The list order, and so which entry each level number points at, follows ascending id.
        towersDM.Sort((TowerDM a, TowerDM b) => { return a.id.CompareTo(b.id); });

        // With no level data the name is left empty.
        nameLabel.SetLocalizationParameters(towersDM.Count == 0 ? string.Empty : towersDM[0].baseName);

        for (int i = 0; i < towersDM.Count && i < towerIcons.Length; i++) {
            towerIcons[i].towerClass = towerModel.currentTower;
            towerIcons[i].Configure(towersDM[i], towerModel.currentFaction, false, null);
            // Only the parent of the current level's icon stays active, e.g. level 1 shows index 0
            // and hides the rest.
            towerIcons[i].transform.parent.gameObject.SetActive(i == (currentTowerLevel - 1));
        }

        originalRelics = UserProfileManager.instance.userProfile.GetTowerRelicByClass(towerModel.currentTower, currentSide);
        // A separate list, so adding or removing slots leaves originalRelics intact for the change
        // check in OnLeftButton; the entries themselves are the same objects.
        currentRelics = new List<RelicEquipSlot>(originalRelics.ToArray());

        viewTowerLabel.SetLocalizationParameters(towersDM[currentTowerLevel - 1].name);

        UpgradeRelicUI();
        UpdateTowersUI();

        gameObject.SetForceSide(currentSide);

        // The selector receives the working currentRelics list that OnRelicSelected redraws from
        // and OnLeftButton compares.
        relicSelectorController.Initialize(currentSide, currentRelics, OnRelicClicked, OnRelicSelected);
        // One step above this popup's camera, so the selector draws in front of it.
        relicSelectorController.table.camera.depth = camera.depth + 1;

        dynamicTutorialButton.forceSide = currentSide;
    }

    private void UpdateTowerIcon() {
        for (int i = 0; i < towersDM.Count && i < towerIcons.Length; i++) {
            towerIcons[i].transform.parent.gameObject.SetActive(i == (currentTowerLevel - 1));
        }
    }

    public void OnClickNextLevel() {
        currentTowerLevel++;
        // Wraps round to level 1 after the last level that has both an icon and a level entry.
        if (Mathf.Min(towerIcons.Length, towersDM.Count) < currentTowerLevel) {
            currentTowerLevel = 1;
        }

        viewTowerLabel.SetLocalizationParameters(towersDM[currentTowerLevel - 1].name);
        UpdateTowerIcon();
    }

    public void OnClickPrevLevel() {
        // Stops at level 1 instead of wrapping, unlike OnClickNextLevel.
        currentTowerLevel = currentTowerLevel > 1 ? currentTowerLevel - 1 : 1;
        viewTowerLabel.SetLocalizationParameters(towersDM[currentTowerLevel - 1].name);
        UpdateTowerIcon();
    }

    public override void OnLeftButton() {
        if (HaveRelicsChanged()) {
            // The request is sent and the popup goes on closing without waiting; the callback
            // below runs when the response arrives.
            SessionManager.instance.TowerEquipRelic(towerModel.currentTower, currentSide, currentRelics,
                (DefaultResponse resp) => {
                    Reporting.TowerEquipRelicsEvent(towerModel.currentTower, currentSide, originalRelics, currentRelics);
                    Reporting.TowerRelicList();
                    // Clears the equipped flag of each relic in the new set before
                    // UpdateTowerEquipment is called for this side.
                    foreach (RelicEquipSlot r in currentRelics) {
                        profile.relics[r.relicId].equipped = false;
                    }
                    profile.UpdateTowerEquipment(currentSide);

                    if (towerModel.onChangeRelics != null) {
                        towerModel.onChangeRelics();
                    }
                }
            );
        }

        // Open modals are hidden first, and the popup closes only in the delayed callback once
        // they are gone.
        if (manager.isAnyModalActive) {
            manager.HideEverythingWithDelay(() => { base.OnLeftButton(); });
        }
        else {
            base.OnLeftButton();
        }
    }

    public override void OnBackButton() {
        // Back closes the active modal before it closes the popup.
        if (manager.isAnyModalActive) {
            manager.HideActiveModal();
        }
        else {
            base.OnBackButton();
        }
    }

    #region Refresh

    /// <summary>
    /// Fills each slot with the relic whose position equals the slot index, or empty; the counter
    /// shows filled over total, e.g. 2 relics in 3 slots gives 2 and 3.
    /// </summary>
    private void UpgradeRelicUI() {
        int selectedCounter = 0;
        foreach (RelicSlotController slot in relicSlots) {
            RelicEquipSlot equip = currentRelics.Find((RelicEquipSlot e) => { return e.position == slot.index; });
            slot.ConfigureSlot(equip == null ? null : equip.relicDM);
            if (equip != null) selectedCounter++;
        }
        relicsCounter.SetLocalizationParameters(selectedCounter, relicSlots.Length);
    }

    private void UpdateTowersUI() {
        // Built from the working relic list, so the columns show stats as if the pending relics
        // were already equipped.
        RelicStatsManager manager = new RelicStatsManager(currentRelics, RelicType.TOWER);
        // One stat column per level, up to the smaller of the level count and damageLabels length;
        // the other label arrays are indexed the same way.
        for (int i = 0; i < towersDM.Count && i < damageLabels.Length; i++) {
            SetLabelTexts(manager, towersDM[i], atkSpeedLabels[i], damageLabels[i],
                    rangeLabels[i], costLabels[i], atkSpeedTextLabels[i], damageTextLabels[i],
                    rangeTextLabels[i], costTextLabels[i]);
        }
    }

    /// <summary>
    /// Spawner towers show their spawned unit instead: the attack speed row becomes unit armour and
    /// the range row unit HP, and relic bonuses use the unit's values. The value GetModifiedValue
    /// returns is added to the base as a bonus, floored to two decimals first (0.4567 becomes
    /// 0.45), and any non-zero bonus turns the number yellow.
    /// </summary>
    private void SetLabelTexts(RelicStatsManager relicManager, TowerDM towerDM, UILabel atkSpeedLabel, UILabel powerLabel, UILabel rangeLabel,
                                UILabel costLabel, UILabel atkSpeedTextLabel, UILabel damageTextLabel, UILabel rangeTextLabel, UILabel costTextLabel) {

        SpawnEntityDM spawnDM = null;

        bool isSpawner = (towerDM.towerClass == TowerClass.SPAWNER);

        if (isSpawner) {
            spawnDM = ClientDataModel.current.spawnsDM[towerDM.spawnEntityId];
        }

        // Goes through all four TowerStat values in declaration order; Range and Cost have no
        // relic bonus and keep their label colour.
        foreach (TowerStat stat in System.Enum.GetValues(typeof(TowerStat))) {
            Color c = Color.white;
            float baseStat = 0f;
            float relicStat = 0f;

            switch (stat) {
                case TowerStat.AtkSpeed:

                    baseStat = towerDM.CalculateBaseAttackSpeed(currentSide, TowerDM.StatModifier.TowerDetailsConfig);
                    relicStat = relicManager.GetModifiedValue(isSpawner ? spawnDM.attackSpeed : towerDM.attackSpeed, RelicModifierType.ASPEED);
                    relicStat = Mathf.Floor(relicStat * 100.0f) / 100.0f;

                    if (relicStat != 0f) {
                        c = Color.yellow;
                    }

                    baseStat += relicStat;

                    atkSpeedTextLabel.text = AppLocalization.instance.Get(isSpawner ? "TowerUpgrade_UnitsArmor" : "TowerUpgrade_AtkSpeed");
                    atkSpeedLabel.text = baseStat.ToString("0.00");
                    atkSpeedLabel.color = c;
                    break;

                case TowerStat.Attack:

                    baseStat = towerDM.CalculateBaseDamage(currentSide, TowerDM.StatModifier.TowerDetailsConfig);
                    relicStat = relicManager.GetModifiedValue(isSpawner ? spawnDM.minDamage : towerDM.damage, RelicModifierType.DAMAGE);
                    relicStat = Mathf.Floor(relicStat * 100.0f) / 100.0f;

                    if (relicStat != 0f) {
                        c = Color.yellow;
                    }

                    baseStat += relicStat;

                    if (towerDM.towerType == TowerType.MULTITARGETRANGE) {
                        // Multi-target towers show total damage over all targets, e.g. base 10
                        // plus bonus 2.5 times 3 targets gives 37.5.
                        baseStat *= towerDM.CalculateBaseTargetsAmount(currentSide);
                    }

                    damageTextLabel.text = AppLocalization.instance.Get(isSpawner ? "TowerUpgrade_ATKPerUnit" : "TowerUpgrade_ATK");
                    powerLabel.text = baseStat.ToString();
                    powerLabel.color = c;
                    break;

                case TowerStat.Range:

                    rangeTextLabel.text = AppLocalization.instance.Get(isSpawner ? "TowerUpgrade_UnitsHP" : "TowerUpgrade_Range");
                    rangeLabel.text = isSpawner ? towerDM.CalculateBaseSpawnHP(currentSide).ToString() : towerDM.CalculateBaseDetectionRange(currentSide).ToString("0.00");
                    break;

                case TowerStat.Cost:

                    costTextLabel.text = AppLocalization.instance.Get("TowerUpgrade_Cost");
                    costLabel.text = towerDM.CalculateBaseBuildCost(currentSide).ToString();
                    break;
            }
        }
    }
    #endregion

    #region Clicks
    public void OnRelicClicked() {
        // The parameterless overload opens the selector, or a notice popup when there are no
        // relics to choose; the RelicInstance overload below opens the detail modal.
        if (relicSelectorController.relics.Count < 1) {
            string title = AppLocalization.instance.Get("no_relics_title");
            string message = AppLocalization.instance.Get("no_relics_title_msg");
            PopupManager.ShowPopup(PopupDataModel.Ok(title, message, SceneRegistry.GenericPopUpScene));
        }
        else {
            manager.ShowModal(relicSelectorController.modal, false);
            relicSelectorController.ConfigurePanel();
        }
    }

    public void OnChangeFactionButton() {
        var faction = towerModel.currentFaction;
        // Swaps within each pair, REBELS with REPUBLIC and EMPIRE with SEPARATISTS; currentSide
        // and relics stay as they are.
        switch (towerModel.currentFaction) {
            case Faction.REBELS:
                faction = Faction.REPUBLIC;
                break;
            case Faction.REPUBLIC:
                faction = Faction.REBELS;
                break;
            case Faction.EMPIRE:
                faction = Faction.SEPARATISTS;
                break;
            case Faction.SEPARATISTS:
                faction = Faction.EMPIRE;
                break;
        }

        towerModel.currentFaction = faction;
        foreach (TowerUpgradeIcon icon in towerIcons) {
            bool activeState = icon.gameObject.activeInHierarchy;
            // The parent is switched on for the call because Unity cannot start the icon's loading
            // coroutine on an inactive object, then put back to its previous state.
            icon.transform.parent.gameObject.SetActive(true);
            icon.ChangeFaction(towerModel.currentFaction);
            icon.transform.parent.gameObject.SetActive(activeState);
        }
    }
    #endregion

    #region Callbacks

    public void OnRelicSelected() {
        UpgradeRelicUI();
        UpdateTowersUI();
        manager.HideEverythingWithDelay();
    }

    public void OnRelicClicked(RelicInstance relicInstance) {
        relicDetailsController.Configure(relicInstance);
        manager.ShowModal(relicDetailsController.modal, false);
    }
    #endregion

    #region Utils
    public void CloseAllModals() {
        manager.HideEverythingWithDelay();
    }

    /// <summary>
    /// Order matters: the same relics in a different order count as a change, and each pair goes
    /// through the static object Equals, which handles nulls before using the instance Equals.
    /// </summary>
    private bool HaveRelicsChanged() {
        if (originalRelics.Count != currentRelics.Count) {
            return true;
        }

        for (int i = 0; i < originalRelics.Count; i++) {
            RelicEquipSlot ro = originalRelics[i];
            RelicEquipSlot rc = currentRelics[i];

            if (!RelicEquipSlot.Equals(ro, rc)) {
                return true;
            }
        }

        return false;
    }
    #endregion
}
