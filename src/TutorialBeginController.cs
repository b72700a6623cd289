/*
 * Waits for the initialization manager to report online, then serves three handlers: a name-change
 * popup, a gacha results popup of the tutorial offer's reward items, and a tutorial finish that
 * clears history, fades in a loading popup and moves to the crawl intro scene.
 */
using System.Collections;
using BridaFen.Common.Singleton;

public class TutorialBeginController : SceneController
{
    IEnumerator Start()
    {
        yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());
    }

    void OnNameCreation()
    {
        PopupManager.ShowPopup(PopupDataModel.EmptyModel(SceneRegistry.ChangeNamePopUpScene));
    }

    void OnTutorialDone()
    {
        StartCoroutine(OnTutorialDoneCoroutine());
    }

    /// <summary>
    /// History is cleared first so back cannot return into the tutorial after the loading popup.
    /// </summary>
    IEnumerator OnTutorialDoneCoroutine()
    {
        SceneTransitionManager.ClearHistory();
        // The crawl intro push waits until this fade-in coroutine completes.
        yield return StartCoroutine(LoadingPopupManager.ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType.ScreenShot, null, LoadingParams.Full | LoadingParams.BgmMusic));
        SceneTransitionManager.PushToScene(SceneRegistry.CrawlIntroScene);
    }

    void OnStoreResults()
    {
        PopupManager.ShowPopup(PopupDataModel.GachaResultsPopup(TutorialHardcodeManager.tutorialOfferReward.rewardItems, null, false, false, null));
    }
}
