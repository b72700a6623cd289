/*
 * One cell of the champion selector grid: it shows a champion, or a blank slot, with stats that
 * depend on the selector type, and it tracks whether that champion is selected. A click goes to a
 * callback supplied by the row, and the bool it returns becomes the new selected state; info
 * clicks go to a second callback. Cells are reconfigured when the list is rebuilt, so Configure
 * resets the on-deck flag, stops any running portrait load and reuses the portrait details manager
 * created on the first load.
 */
using UnityEngine;
using System.Collections;
using System;
using BridaFen.Common.Singleton;

public class ChampionListItemController : MonoBehaviour {

    public UISprite selectedSprite;
    public GameObject portraitContainer;
    public GameObject container;
    public GameObject specificStatContainer;
    public UILabel specificStat;
    public UILabel specificStatValue;
    public UILabel xpLabel;
    public GameObject xpContainer;
    public UISprite xpUISpriteBar;
    public GameObject selectContainer;
    public GameObject selectedContainer;
    public GameObject maxLevelContainer;
    public GameObject selectButtonContainer;
    public GameObject taskContainer;
    public GameObject onDeckContainer;

    private ChampionInstance champInstance;
    /// <summary>
    /// Receives the champion on click and decides the outcome; its return value is stored as the
    /// new selected state.
    /// </summary>
    private Func<ChampionInstance, bool> onClickAction;
    private Action<ChampionInstance> onInfo;
    private bool selected = false;
    /// <summary>
    /// Set only for the TASK selector, when the champion is in the current deck; it makes a click
    /// ask for confirmation before selecting.
    /// </summary>
    private bool onDeck = false;
    //Portrait Navigation
    private PortraitDetailsManager detailsManager;

    public UIButton tutorialButton;

    /// <summary>
    /// Blank cell: with a null champion the portrait and content are hidden and both callbacks are
    /// null.
    /// </summary>
    public void Configure()
    {
        Configure(null, ChampionSelectorPopupController.SelectorType.CHAMPION_DECK, false, null, null);
    }

    public void Configure (ChampionInstance _champInstance, ChampionSelectorPopupController.SelectorType selectorType, bool _selected, Func<ChampionInstance, bool> _onSelection, Action<ChampionInstance> _onInfo) {
        champInstance = _champInstance;
        onClickAction = _onSelection;
        onInfo = _onInfo;

        selected = _selected;
        onDeck = false;
        checkUIOnSelectUI();

        // Stops a portrait load left from an earlier configuration, so an older champion's image
        // cannot finish loading after this one.
        StopAllCoroutines();
        if (detailsManager != null)
            detailsManager.championIconProxy.StopAllCoroutines();

        portraitContainer.SetActive(_champInstance != null);
        container.SetActive(_champInstance != null);
        if (_champInstance != null) {
            StartCoroutine(DownloadHeroPortraitCoroutine(champInstance));

            switch (selectorType) {
                case ChampionSelectorPopupController.SelectorType.CHAMPION_DECK:
                    specificStatContainer.SetActive(true);
                    xpContainer.SetActive(false);
                    maxLevelContainer.SetActive(false);
                    
                    // A champion busy with a task shows the task marker instead of the select
                    // button.
                    selectButtonContainer.SetActive(!champInstance.isInTask);
                    taskContainer.SetActive(champInstance.isInTask);
                    onDeckContainer.SetActive(false);

                    specificStat.text = AppLocalization.instance.Get("ui_champion_towerAffinityLabel");
                    specificStatValue.text = champInstance.championDM.championAffinityTowerClassName;
                    break;
                case ChampionSelectorPopupController.SelectorType.INVENTORY:
                    specificStatContainer.SetActive(false);
                    xpContainer.SetActive(true);
                    taskContainer.SetActive(false);
                    onDeckContainer.SetActive(false);

                    // At or above the current maximum level the select button is replaced by the
                    // max-level marker, so the champion cannot be picked for more XP.
                    bool isMaxLevel = champInstance.level >= champInstance.currentMaxLevel;
                    maxLevelContainer.SetActive(isMaxLevel);
                    selectButtonContainer.SetActive(!isMaxLevel);

                    int nextLevelXP = champInstance.NextLevelXPtoDisplay();
                    int currentLevelXP = champInstance.CurrentXPtoDisplay();
                    xpLabel.SetLocalizationParameters(new object[] { currentLevelXP, nextLevelXP });
                    // A next-level XP of zero would divide by zero, so the bar is shown full;
                    // otherwise 150 of 600 XP fills 0.25 of the bar.
                    xpUISpriteBar.fillAmount = nextLevelXP == 0 ? 1f : (currentLevelXP /(float) nextLevelXP);
                    break;
                case ChampionSelectorPopupController.SelectorType.TASK:
                    specificStatContainer.SetActive(true);
                    xpContainer.SetActive(false);
                    maxLevelContainer.SetActive(false);

                    selectButtonContainer.SetActive(!champInstance.isInTask);
                    taskContainer.SetActive(champInstance.isInTask);

                    onDeck = UserProfileManager.instance.userProfile.IsChampionInCurrentDeck(champInstance);
                    onDeckContainer.SetActive(onDeck);
                    
                    specificStat.text = AppLocalization.instance.Get("ui_champion_luck");
                    // "P2" formats the value as a percentage with two decimals, so 0.125 displays
                    // as 12.50 with a percent sign.
                    specificStatValue.text = champInstance.luck.ToString("P2");
                    break;
            }

            this.gameObject.SetForceSide(champInstance.championDM.forceSide);
        }
    }

    public void checkUIOnSelectUI()
    {
        selectContainer.SetActive(!selected);
        selectedContainer.SetActive(selected);
    }

    /// <summary>
    /// Once the tutorial is done, trying to select a champion that is already on the current deck
    /// shows a cancel/ok warning and passes SelectChampion as its callback; deselecting, and any
    /// click while the tutorial runs, goes straight through.
    /// </summary>
    public void OnChampClicked()
    {
        if (TutorialState.IsDone && !selected && onDeck)
        {
            string title = AppLocalization.instance.Get("ui_champion_ondeckwarning_title");
            string desc = AppLocalization.instance.Get("ui_champion_ondeckwarning_message");
            PopupManager.ShowPopup(PopupDataModel.CancelOk(title, desc, SelectChampion));
        }
        else
        {
            SelectChampion();
        }
    }

    private void SelectChampion()
    {
        // The callback may refuse, for instance when the selection is already full, and then
        // returns false so the cell stays unselected.
        selected = onClickAction(champInstance);
        checkUIOnSelectUI();
    }

    public void OnInfoClicked() {
        onInfo(champInstance);
    }


    #region PortraitNavigation
    //Portrait Methods supporting all these features:
    private IEnumerator DownloadHeroPortraitCoroutine(ChampionInstance champInstance) {
        // On the first run the manager is created and returned through the callback; the yield
        // ensures it exists before the portrait load below uses it.
        if (detailsManager == null)
            yield return StartCoroutine(
                PortraitDetailsManager.LoadPortraitDetailsCoroutine(PortraitDetailsManager.ImageType.Portrait, 
                                                                    champInstance.championDM.id, portraitContainer,
                                                                    PortraitDetailsManager.ShowOptions.PortraitConfig, 
                                                                    (result) => this.detailsManager = result) 
            ); 
        else
           detailsManager.SetDetails(
               new ChampionCollectionController.Structs.ChampionInfo(){championInstance = champInstance,
                                                                        championDM = champInstance.championDM },
                                        PortraitDetailsManager.ShowOptions.PortraitConfig);

        // Waits for the portrait before setting layers, since the prefab is replaced when the
        // portrait changes.
        yield return StartCoroutine(
            detailsManager.LoadChampionPortrait(champInstance.championDM, 
                                                PortraitDetailsManager.ImageType.Portrait, true));

        detailsManager.championIconProxy.Prefab.SetLayerOnAllRecursive(portraitContainer.layer);
    }        
    #endregion
}
