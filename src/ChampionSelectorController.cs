/*
 * Runs the pre-battle deck screen. Once online, it reads the stage-selection model handed over by
 * the scene transition, or builds a fallback one. It then loads the player's deck for the
 * mission's force side and fills the champion slots and tower slots. UpdateCharactersUI redraws
 * everything; it runs at start, after the selection popup returns a deck through OnHeroSelected,
 * and as the purchase callback of locked slots. Clicking a slot opens a multi-choice popup of the
 * player's champions of that side, with the current deck pre-selected. Back returns to stage
 * selection with a copy of the model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using System;

public class ChampionSelectorController : SceneController
{
    /// <summary>
    /// Filled in array order: deck champions first, then add slots up to the player's hero slot
    /// count, then locked slots for the rest.
    /// </summary>
    public CharacterSelectionSlot[] championSlots;
    public ChampionSelectorTowerSlotController[] towerSlots;

    public TowerStatPreviewController.TowerPreviewCameraColors towerPreviewCameraColors;

    StageSelectionController.Model model;

    /// <summary>
    /// Keyed by champion id, as OnHeroSelected refills it.
    /// </summary>
    Dictionary<string, ChampionInstance> currentDeck;

    ForceSide side;

    IEnumerator Start()
    {
        // Nothing below runs until the WaitForOnline coroutine has finished.
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        model = SceneTransitionManager.CurrentSceneDM as StageSelectionController.Model;
        if (model == null)
        {
            // Create a default model. Should only happen in debugging.
            model = new StageSelectionController.Model()
            {
                worldDM = ClientDataModel.current.worldsDM["C01W01"],
                preBattleModel = new PreBattlePopupController.Model()
                {
                    worldDM = ClientDataModel.current.worldsDM["C01W01"],
                    missionDM = ClientDataModel.current.missionsDM["C01W01M01"],
                    openSecondContainer = true
                }
            };
        }
        
        // This side picks the deck, the champions offered in the popup, the force side set on the
        // scene and the camera background.
        side = model.preBattleModel.missionDM.forceSide;

        // Get the current deck
        currentDeck = UserProfileManager.instance.userProfile.currentDeck(side);

        // Initialize the UI
        UpdateCharactersUI();
        
        gameObject.SetForceSide(side);
        // Any other side value leaves the camera background as it was.
        switch (side)
        {
            case ForceSide.LIGHT_SIDE:
                UICamera.mainCamera.backgroundColor = towerPreviewCameraColors.lightSideColor;
                break;
            case ForceSide.DARK_SIDE:
                UICamera.mainCamera.backgroundColor = towerPreviewCameraColors.darkSideColor;
                break;
        }
    }

    /// <summary>
    /// Tower bonuses start at each class's ranking baseRank (0 when a class has no ranking), then
    /// each placed champion adds its GetIncreaseDelta from every base tower of that class. For
    /// example, baseRank 10 and two champions adding 5 each gives 20.
    /// </summary>
    void UpdateCharactersUI()
    {
        // Create dictionary for each tower class
        Dictionary<TowerClass, float> percentages = new Dictionary<TowerClass, float>();
        Dictionary<TowerClass, TowerRankingConfigDM> towerRankings = ClientDataModel.current.towerRankingsDM;

        // Every enum value gets a key here, so the += below never meets a missing class.
        foreach (TowerClass towerClass in Enum.GetValues(typeof(TowerClass)))
        {
            TowerRankingConfigDM baseRankingDM = towerRankings.TryGetValue(towerClass);
            float startValue = (baseRankingDM != null) ? baseRankingDM.baseRank : 0;
            percentages.Add(towerClass, startValue);
        }

        var currentDeckList = new List<ChampionInstance>(currentDeck.Values);

        // Update the characters based on the current deck
        int maxDeck = UserProfileManager.instance.userProfile.heroSlots;
        // Smallest of slot count, deck size and hero slots. For example, with 3 slots, a
        // 2-champion deck and 3 hero slots, 2 champions are placed and i ends at 2.
        int count = Math.Min(championSlots.Length, Math.Min(currentDeckList.Count, maxDeck));
        int i = 0;
        for (; i < count; i++)
        {
            var champion = currentDeckList[i];

            championSlots[i].PlaceChampionView(champion, OnChampionSelected);

            // Update the percentages
            foreach (var tower in ClientDataModel.current.baseTowers.Values)
            {
                percentages[tower.towerClass] += tower.GetIncreaseDelta(champion);
            }
        }

        // Update the towers
        foreach (var tSlot in towerSlots)
        {
            float amount = percentages[tSlot.towerClass];

            // Checks the whole deck list, so a champion not placed because of the count limit
            // still sets the flag.
            bool haveSomeAffinity = currentDeckList.Any(s => s.championDM.affinity_TowerClass == tSlot.towerClass);

            tSlot.Configure(model.preBattleModel.missionDM.faction, amount, haveSomeAffinity);
        }

        // Add characters
        count = Math.Min(championSlots.Length, maxDeck);
        // i carries on from the champion loop. In the example above, slot 2 becomes an add slot.
        while (i < count)
        {
            championSlots[i++].PlaceAddView(OnChampionSelected);
        }

        // Lock characters
        while (i < championSlots.Length)
        {
            // A locked slot re-runs this method after a purchase, so the freshly unlocked slot
            // turns into an add slot.
            championSlots[i++].PlaceLockedView(OnChampionSelected, UpdateCharactersUI);
        }
    }

    /// <summary>
    /// The clicked slot's champion is not used; every slot opens the same popup.
    /// </summary>
    void OnChampionSelected(ChampionInstance champion)
    {
        // Advance tutorial if necessary
        if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.PreBattle_Add)
        {
            TutorialState.Advance();
        }

        var championList = UserProfileManager.instance.userProfile.champions.Values
            .Where(c => c.championDM.forceSide == model.preBattleModel.missionDM.forceSide).ToList();

        var popupModel = new ChampionSelectorPopupController.Model()
        {
            champions = championList,
            callback = OnHeroSelected,
            choiceOption = ChampionSelectorPopupController.ChoiceOption.MULTIPLE,
            selectedChampions = currentDeck.Values.ToList(),
            forceSide = side,
            maxSelectedChampion = UserProfileManager.instance.userProfile.heroSlots,
            scene = SceneRegistry.ChampionSelectorPopupScene
        };

        PopupManager.ShowPopup(popupModel);
    }

    /// <summary>
    /// A null deck leaves the current deck and UI unchanged.
    /// </summary>
    void OnHeroSelected(List<ChampionInstance> deck)
    {
        if (deck == null)
        {
            return;
        }

        // The whole deck is replaced by the popup's list rather than merged.
        currentDeck.Clear();

        foreach (var champion in deck)
        {
            // Add throws if the list holds two champions with the same id.
            currentDeck.Add(champion.id, champion);
        }

        UpdateCharactersUI();
    }

    public override void OnBackButton()
    {
        // Advance tutorial if necessary
        if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.PreBattle_ConfirmDeck)
        {
            TutorialState.Advance();
        }

        // A clone is passed back, so the stage selection scene does not get this scene's model
        // object itself.
        SceneTransitionManager.PopToScene(SceneRegistry.StageSelectionScene,
            model.Clone());
    }
}
