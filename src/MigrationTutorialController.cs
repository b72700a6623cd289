/*
 * Pages through the migration tutorial's asset-bundle prefabs in a scene, then asks with a no/yes
 * pop-up whether to play the migration tutorial. Awake sets the initial buttons, Start waits for
 * online, finds the tutorial data and shows page one. OnLeftButton and OnRightButton move
 * assetIndex and call ChangeAsset. One pop-up choice backs up and clears part of the user profile
 * and enters the MigrationStart step; the other reports a skip, restores the profile, ends the
 * tutorial on the session and moves to the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class MigrationTutorialController : SceneController
{
    const string dynamicTutorialId = "DT_MigrationTutorial";

    public PrefabProxy prefabProxy;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject finishButton;
    public GameObject loadingContainer;
    public UILabel pagesLabel;

    DynamicTutorialsDM dynamicTutorialDM;

    int assetIndex;

    public override void Awake()
    {
        base.Awake();

        leftButton.SetActive(false);
        rightButton.SetActive(true);
        finishButton.SetActive(false);
        loadingContainer.SetActive(false);
    }

    IEnumerator Start()
    {
        yield return StartCoroutine(BridaFen.Common.Singleton.Singleton<InitializationManager>.instance.WaitForOnline());
        dynamicTutorialDM = ClientDataModel.current.dynamicTutorialsDM.TryGetValue(dynamicTutorialId);

        // On missing data ChangeAsset is never called, so neither a page nor the final prompt
        // appears and the buttons keep their Awake state.
        if (dynamicTutorialDM == null || dynamicTutorialDM.popups.Length == 0)
        {
            Log.Error("Tutorial assets not found for id {0}", dynamicTutorialId);
            yield break;
        }

        ChangeAsset();
    }

    void ChangeAsset()
    {
        // An index past the last page shows the prompt instead of a page; with 4 pages, assetIndex
        // 4 lands here.
        if (dynamicTutorialDM == null || dynamicTutorialDM.popups.Length <= assetIndex)
        {
            string title = Singleton<AppLocalization>.instance.Get("MigrationStartPopup_Title");
            string message = Singleton<AppLocalization>.instance.Get("MigrationStartPopup_Message");

            // The two callbacks are GoToMigrationTutorial and a handler that reports the current
            // step as skipped and then calls GoToNextScene.
            PopupDataModel dataModel = PopupDataModel.NoYes(
                title,
                message,
                GoToMigrationTutorial,
                () =>
                {
                    Reporting.TutorialSkip(TutorialState.currentStep.ToString(), true);
                    GoToNextScene();
                },
                SceneRegistry.GenericPopUpScene);

            dataModel.leftLabel = Singleton<AppLocalization>.instance.Get("MigrationStartPopup_No");
            dataModel.rightLabel = Singleton<AppLocalization>.instance.Get("MigrationStartPopup_Yes");
            dataModel.addDismissButton = true;

            PopupManager.ShowPopup(dataModel);

            return;
        }

        bool last = assetIndex == dynamicTutorialDM.popups.Length - 1;
        leftButton.SetActive(assetIndex > 0);
        rightButton.SetActive(!last);
        finishButton.SetActive(last);
        // The label gets a 1-based page number and the total, so index 0 of 3 pages passes 1 and
        // 3.
        pagesLabel.SetLocalizationParameters(assetIndex+1, dynamicTutorialDM.popups.Length);

        StartCoroutine(ChangeAssetCoroutine());
    }

    IEnumerator ChangeAssetCoroutine()
    {
        // Colliders stay off until the prefab load coroutine finishes, then are re-enabled
        // whatever the load's outcome.
        leftButton.collider.enabled = false;
        rightButton.collider.enabled = false;
        finishButton.collider.enabled = false;

        loadingContainer.SetActive(true);

        AssetBundleDataDM assetInfo = dynamicTutorialDM.popups[assetIndex];
        yield return StartCoroutine(prefabProxy.ChangeAssetCoroutine(assetInfo.assetName, assetInfo.bundleId));

        leftButton.collider.enabled = true;
        rightButton.collider.enabled = true;
        finishButton.collider.enabled = true;

        loadingContainer.SetActive(false);
    }

    /// <summary>
    /// Restores the profile backed up by CleanUserProfile, then ends the tutorial on the session
    /// with the private overload below as its callback.
    /// </summary>
    public static void GoToNextScene()
    {
        MigrationTutorialHardcodeManager.RestoreUserProfile();
        Singleton<SessionManager>.instance.EndTutorial(GoToNextScene);
    }

    /// <summary>
    /// Ignores the response; picks the crawl intro when MustSeeCrawlIntro says so, otherwise planet
    /// selection, and sets TutorialDone before pushing.
    /// </summary>
    static void GoToNextScene(DefaultResponse resp)
    {
        List<SceneTransitionManager.Command> commands = new List<SceneTransitionManager.Command>();

        if (CrawlIntroSceneController.MustSeeCrawlIntro())
        {
            commands.Add(new SceneTransitionManager.Command {scene = SceneRegistry.CrawlIntroScene});
        }
        else
        {
            commands.Add(new SceneTransitionManager.Command {scene = SceneRegistry.PlanetSelectionScene});
        }

        TutorialState.SetTutorialState(TutorialState.Step.TutorialDone);
        SceneTransitionManager.PushWithPromotions(commands);
    }

    void GoToMigrationTutorial()
    {
        MigrationTutorialHardcodeManager.CleanUserProfile();
        TutorialState.SetTutorialState(TutorialState.Step.MigrationStart);
        SceneTransitionManager.PushToScene(SceneRegistry.PlanetSelectionScene);
    }

    /// <summary>
    /// Unlike the pop-up version, left on the first page simply does nothing.
    /// </summary>
    public void OnLeftButton()
    {
        if (assetIndex == 0)
            return;

        assetIndex--;
        ChangeAsset();
    }

    /// <summary>
    /// No upper bound is needed here because ChangeAsset treats any index past the last page as the
    /// prompt case.
    /// </summary>
    public void OnRightButton()
    {
        assetIndex++;
        ChangeAsset();
    }
}
