/*
 * Popup for picking champions from a list shown three per row in a scrollable table, in single or
 * multiple choice mode. Initialize runs once the app is online: it takes the model, or builds a
 * test model from the profile, picks a sort utility by selector type, sorts and reloads the table,
 * moves already selected champions to the front and shows the modal. Rows call back into
 * OnChampionSelected and OnChampionInfo; the selection lives in the model and is passed to the
 * model's callback when the popup closes, or null when it is backed out. Tutorial steps pin
 * specific champions, advance the tutorial state and block the back and left buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using BridaFen.Common.Singleton;

public class ChampionSelectorPopupController : PopupController {
    /// <summary>
    /// Champions per table row; the row count, the slice each row shows and the tutorial scroll
    /// target are all derived from it.
    /// </summary>
    private const int CHAMPION_ITEMS_NUM = 3;

    public enum ChoiceOption {
        SINGLE,
        MULTIPLE
    }

    public enum SelectorType {
        CHAMPION_DECK,
        INVENTORY,
        TASK
    }

    public class Model : PopupDataModel {
        public List<ChampionInstance> champions;
        public List<ChampionInstance> selectedChampions;
        public Action<List<ChampionInstance>> callback;
        public ChoiceOption choiceOption;        // does not really checks single type constraint, just how UI behaves
        public SelectorType selectorType;        // defines how champions and information will be sorted
        public ForceSide forceSide;
        public int maxSelectedChampion = 3; // max selected champions, if MULTIPLE is a choice
    }

    public ScrollableList table;
    public AnimatedSlideWithOffset animatedSlider;
    public SlidingModalsManager manager;
    public UIButton confirmButton;

    public UILabel sortButtonLabel;

    // champion counters that choose UI to show
    public UILabel singleSelectionLabel;
    public UILabel multipleSelectionLabel;

    // anim and controller for info panel
    public AnimatedSlideWithOffset animatedInfoPanel;
    public ChampionInfoPanelController championInfoPanelController;

    public GameObject unselectMessageContainer;

    private Model championModel;
    private SortChampionsUtility sortUtil;
    
    public TutorialUIController tutorialController;
    public TutorialUIController taskTutorialController;

    private bool IsInTutorial
    {
        get
        {
            return !TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.PreBattle_ChampionSelect;
        }
    } 

    private bool IsInTaskTutorial
    {
        get
        {
            return !TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskChampionSelect;
        }
    }
    
    protected override void Awake() {
        base.Awake();

        // Paired with the decrement in OnDestroy, so the counter rises for the lifetime of each
        // selector popup.
        PopupManager.popupIdCounter++;

        // Gives the table camera a higher depth than the popup's own camera, so the list rows
        // render over the popup.
        table.camera.depth = camera.depth + 1;

    }

    protected override void Start() {
        // Initialize waits for the online state; in the editor with no model, going online is also
        // triggered after boot so the popup can be opened on its own for testing.
        InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
        if (model == null && Application.isEditor) {
            InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }
    }

    void OnDestroy() {
        PopupManager.popupIdCounter--;
    }

    private void Initialize() {
        championModel = model as Model;

        if (championModel == null) {
            // create a default model for tests
            UserProfile profile = UserProfileManager.instance.userProfile;

            if (profile.champions == null || profile.champions.Count == 0) {
                Log.Error("User has no champions");
                PopupManager.DestroyPopup(championModel);
                return;
            }

            List<ChampionInstance> champions = new List<ChampionInstance>(profile.champions.Values);
            championModel = new Model() {
                champions = champions,
                callback = (c) => { Log.Debug("Callback called"); },
                choiceOption = ChoiceOption.MULTIPLE,
                selectorType = SelectorType.INVENTORY
            };
        }

        if(IsInTaskTutorial)
        {
            // For the task tutorial, the first champion not in the current deck is chosen, falling
            // back to the first champion; its id is stored so rows and the scroll position can
            // find it.
            ChampionInstance tutorialChampion = championModel.champions.Find( c => !UserProfileManager.instance.userProfile.IsChampionInCurrentDeck(c));
            if(tutorialChampion == null)
            {
                tutorialChampion = championModel.champions[0];
            }
            TaskTutorialHardcodeManager.tutorialChampionInstanceId  = tutorialChampion.id;
        }

        // Single choice always caps the selection at one, whatever the model held.
        if (championModel.choiceOption == ChoiceOption.SINGLE) {
            championModel.maxSelectedChampion = 1;
        }

        if (championModel.selectedChampions == null) {
            championModel.selectedChampions = new List<ChampionInstance>();
        }

        this.gameObject.SetForceSide(championModel.forceSide);
        singleSelectionLabel.gameObject.SetActive(championModel.choiceOption == ChoiceOption.SINGLE);
        multipleSelectionLabel.gameObject.SetActive(championModel.choiceOption == ChoiceOption.MULTIPLE);
           
        // Only the multiple choice label shows a count, so only that mode sets its parameters.
        if (championModel.choiceOption == ChoiceOption.MULTIPLE) UpdateChampionCounter();

        // Confirm is enabled only if at least one champion is not busy with a task.
        confirmButton.isEnabled = championModel.champions.Exists(c=>!c.isInTask);
        confirmButton.gameObject.SetActive(championModel.choiceOption == ChoiceOption.MULTIPLE);

        switch (championModel.selectorType) {
            case SelectorType.CHAMPION_DECK:
                sortUtil = new SortChampionsPopupUtility();
                break;
            case SelectorType.INVENTORY:
                sortUtil = new SortChampionsUtility();
                break;
            case SelectorType.TASK:
                sortUtil = new TaskSortChampionsUtility();
                break;
            default:
                Log.Error("Undefined selector type {0}", championModel.selectorType);
                return;
        }

        table.SetConfigureInstanceDelegate(ConfigureInstance);
        SortChampions();

        // Selected champions are moved to the front, matched by id, in selection order: sorted
        // [A,B,C,D] with C and A selected becomes [C,A,B,D] (C removed and inserted at 0, then A
        // removed and inserted at 1).
        int i = 0;
        foreach (ChampionInstance selectedChampion in championModel.selectedChampions) {
            ChampionInstance championInstance = championModel.champions.Find(c => c.id == selectedChampion.id);
            if (championInstance != null && championModel.champions.Remove(championInstance)) {
                championModel.champions.Insert(i++, championInstance);
            }
        }

        manager.ShowModal(animatedSlider);

    }

    private void ReloadTable() {
        int nChampions = championModel.champions.Count;

        // In the battle tutorial with no champions, the tutorial champion is created and added
        // from the profile so there is something to pick.
        if (IsInTutorial && nChampions == 0)
        {
            TutorialHardcodeManager.CreateChampionInstance();
            championModel.champions.Add(UserProfileManager.instance.userProfile.champions[TutorialHardcodeManager.tutorialChampionInstanceId]);
            nChampions = championModel.champions.Count;
        }

        // Row count rounds up: 7 champions give 7/3 = 2 plus 1 for the remainder, so 3 rows; 6
        // give exactly 2.
        int items = nChampions / CHAMPION_ITEMS_NUM + (nChampions % CHAMPION_ITEMS_NUM > 0 ? 1 : 0);
        table.ReloadData(items);

        if (IsInTaskTutorial)
        {
            int index = championModel.champions.FindIndex( c => c.id == TaskTutorialHardcodeManager.tutorialChampionInstanceId);
            if(index < 0)
            {
                Log.Error("Couldn't find champion for task tutorial");
                table.GotoTop();
            }
            else
            {
                // Scrolls to the row holding the tutorial champion, for example index 4 lands on
                // row 1.
                table.GotoListItem(index / CHAMPION_ITEMS_NUM, false);
            }

        }
        else
        {  
            table.GotoTop();
        }
    }

    /// <summary>
    /// Called by the table for each row index; the row takes champions index*3 to index*3+2, fewer
    /// on the last row, so with 7 champions row 2 gets only the one at index 6.
    /// </summary>
    private void ConfigureInstance(Transform t, int index) {
        ChampionListRowController controller = t.GetComponent<ChampionListRowController>();
        List<ChampionInstance> list = new List<ChampionInstance>();

        for (int i = 0; i < CHAMPION_ITEMS_NUM && (i + (index * CHAMPION_ITEMS_NUM)) < championModel.champions.Count; i++) {
            list.Add(championModel.champions[i + (index * CHAMPION_ITEMS_NUM)]);
        }

        var separatorSize = 1.2f * table.ViewableSize() / 2f;

        controller.Configure(CHAMPION_ITEMS_NUM, separatorSize, championModel.selectorType, list, championModel.selectedChampions, OnChampionSelected, OnChampionInfo);

        // When this row holds the tutorial champion, that cell's button is made available to the
        // tutorial and the tutorial highlight is moved onto it.
        if(IsInTutorial && controller.tutorialController != null)
        {
            tutorialController.availableButtons.Add(controller.tutorialController.tutorialButton);
            tutorialController.container.transform.position = controller.tutorialController.transform.position;
        }
        else if (IsInTaskTutorial && controller.tutorialController != null)
        {
            taskTutorialController.availableButtons.Add(controller.tutorialController.tutorialButton);
            taskTutorialController.container.transform.position = controller.tutorialController.transform.position;

        }
    }

    /// <summary>
    /// The return value becomes the clicked cell's selected state. Single choice replaces the
    /// selection and confirms at once; multiple choice toggles the champion, adding it only below
    /// the maximum and showing a brief message when full.
    /// </summary>
    private bool OnChampionSelected(ChampionInstance champInstance) {
        if (championModel.choiceOption == ChoiceOption.SINGLE) {
            if(IsInTaskTutorial && champInstance.id == TaskTutorialHardcodeManager.tutorialChampionInstanceId)
            {
                TutorialState.Advance();
            }
            
            // If the clicked champion was already the one selected, the list is left empty, so
            // confirming passes an empty list; otherwise the click replaces the earlier choice.
            ChampionInstance selectedChampion = (championModel.selectedChampions.Count == 0) ? null : championModel.selectedChampions[0];
            championModel.selectedChampions.Clear();

            if (selectedChampion == null || selectedChampion.id != champInstance.id) {
                championModel.selectedChampions.Add(champInstance);
            }

            OnConfirm();
            return true;
        }

        bool selected = false;
        if (championModel.selectedChampions.Contains(champInstance)) {
            championModel.selectedChampions.Remove(champInstance);
        } else if (championModel.selectedChampions.Count < championModel.maxSelectedChampion) {
            if(IsInTutorial && champInstance.id == TutorialHardcodeManager.tutorialChampionInstanceId)
            {
                TutorialState.Advance();
            }
            championModel.selectedChampions.Add(champInstance);
            selected = true;
        } else {
            // At the maximum nothing is added and the cell stays unselected; the warning shows for
            // two seconds.
            StartCoroutine(ShowMessage(unselectMessageContainer));
        }

        UpdateChampionCounter();

        return selected;
    }

    IEnumerator ShowMessage(GameObject messageContainer) {
        // While the message is already visible a second click starts nothing, so only the first
        // coroutine hides it.
        if (messageContainer.activeSelf) {
            yield break;
        }

        messageContainer.SetActive(true);

        yield return new WaitForSeconds(2);

        messageContainer.SetActive(false);
    }

    private void OnChampionInfo(ChampionInstance champInstance) {

        // Clicking info again for the champion already shown closes the panel and clears its
        // champion, so the next info click reopens it.
        if (championInfoPanelController.IsSameChamp(champInstance)) {
            championInfoPanelController.ResetChamp();
            OnChampionInfoClose();
            return;
        }

        // Slides in only from the hidden start state; when the panel is already open only its
        // content is replaced.
        if (animatedInfoPanel.currentState == AnimatedSlideWithOffset.CurrentState.Start) {
            animatedInfoPanel.StartShowTransition();
        }

        championInfoPanelController.Configure(champInstance, this);
    }

    public void OnChampionInfoClose() {
        if (animatedInfoPanel.currentState == AnimatedSlideWithOffset.CurrentState.End) {
            animatedInfoPanel.StartHideTransition();
        }
    }


    public override void OnBackButton() {
        // Back is ignored while the tutorial is running.
        if(!TutorialState.IsDone){ return; }

        manager.HideEverythingWithDelay(delegate {
            // Back passes null to the callback, whereas confirm passes the selected list, so
            // callers can tell a cancel from an empty choice.
            championModel.callback(null);
            PopupManager.DestroyPopup(championModel);
        });
    }

    public void OnConfirm() {
        // Confirming at the tutorial's confirm step moves the tutorial on.
        if(!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.PreBattle_ConfirmChampion)
        {
            TutorialState.Advance();
        }

        // The info panel is slid away before the popup hides so it does not linger over the next
        // screen.
        OnChampionInfoClose();

        manager.HideEverythingWithDelay(delegate {
            championModel.callback(championModel.selectedChampions);
            PopupManager.DestroyPopup(championModel);
        });
    }

    private void UpdateChampionCounter() {
        int items = (championModel.selectedChampions == null ? 0 : championModel.selectedChampions.Count);

        multipleSelectionLabel.SetLocalizationParameters(items, championModel.maxSelectedChampion);
    }

    public void SortChampions() {
        // The label key is built from the current criterion, "sort_by_" followed by its text.
        sortButtonLabel.text = AppLocalization.instance.Get("sort_by_" + sortUtil.currentSortCriterion);
        // Sorts the model's list in place, then reloads the table so rows read the new order.
        sortUtil.Sort(championModel.champions);
        ReloadTable();
    }

    public override void OnLeftButton()
    {
        // The left button is ignored until the tutorial is done.
        if(!TutorialState.IsDone)
        {
            return;
        }
        base.OnLeftButton();
    }
}
