/*
 * Shows a tutorial's asset-bundle prefabs one page at a time, pausing game time for the pop-up's
 * lifetime and resuming it in OnDestroy. Start checks the model and calls ChangeAsset, which sets
 * the buttons for the current page and starts ChangeAssetCoroutine to load and fade in that page.
 * The left, right and back handlers move assetIndex and call ChangeAsset again. Stepping past the
 * last page can mark the tutorial as viewed and then closes through the base right-button handler.
 * All button colliders are off while a page loads, so assetIndex cannot change mid-load.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using Holoville.HOTween;
using UnityEngine;

public class DynamicTutorialPopupController : PopupController
{
    /// <summary>
    /// Fade durations in seconds: the loading overlay fades out over 0.2 and each page prefab fades
    /// in over 0.4.
    /// </summary>
    const float loadingCrossFadeDelay = 0.2f;
    const float prefabCrossFadeDalay = 0.4f;

    public class Model : PopupDataModel
    {
        public DynamicTutorialsDM dynamicTutorialsDM;
        public ForceSide forceSide;
        public bool save;
    }

    Model popupModel;
    public PrefabProxy prefabProxy;
    public GameObject finishButton;
    public UIWidget loadingWidget;

    /// <summary>
    /// Becomes true after the first page fades in; from then on the opaque loading overlay is
    /// skipped between pages.
    /// </summary>
    bool alreadyLoaded;
    int assetIndex;

    protected override void Start()
    {
        leftButton.SetActive(false);
        rightButton.SetActive(true);
        finishButton.SetActive(false);
        loadingWidget.gameObject.SetActive(false);

        // Time is paused before the model check, so even the early return below leaves time paused
        // until OnDestroy resumes it.
        Singleton<MiniGameRealTime>.instance.PauseTime();

        popupModel = model as Model;

        // With no model or no pages, ChangeAsset is never called, so nothing loads and only the
        // right button set above is visible.
        if (popupModel == null || popupModel.dynamicTutorialsDM.popups.Length == 0)
        {
            Log.Error("Tutorial assets not found for id {0}", popupModel == null ? string.Empty : popupModel.dynamicTutorialsDM.id);
            return;
        }

        gameObject.SetForceSide(popupModel.forceSide);
        ChangeAsset();
    }

    void OnDestroy()
    {
        Singleton<MiniGameRealTime>.instance.ResumeTime();
    }

    void ChangeAsset()
    {
        // An index equal to popups.Length means the user moved past the last page; with 3 pages,
        // assetIndex 3 lands here and closes.
        if (popupModel == null || popupModel.dynamicTutorialsDM.popups.Length <= assetIndex)
        {
            if (popupModel != null && popupModel.save)
            {
                // The response callback is empty, so closing does not wait for the server's
                // answer.
                Singleton<SessionManager>.instance.MarkTutorialAsViewed(new[] { popupModel.dynamicTutorialsDM.id }, response => { });
            }

            // Calls the base handler because this class's OnRightButton would increment assetIndex
            // and re-enter ChangeAsset.
            base.OnRightButton();
            return;
        }

        // With 3 pages, index 0 hides left and shows right; index 2 is last, so it swaps right for
        // finish.
        bool last = assetIndex == popupModel.dynamicTutorialsDM.popups.Length - 1;
        leftButton.SetActive(assetIndex > 0);
        rightButton.SetActive(!last);
        finishButton.SetActive(last);

        StartCoroutine(ChangeAssetCoroutine());
    }

    IEnumerator ChangeAssetCoroutine()
    {
        // Only the first page gets the fully opaque loading overlay; later pages only cross-fade.
        if (!alreadyLoaded)
        {
            loadingWidget.gameObject.SetActive(true);
            loadingWidget.alpha = 1;
        }

        leftButton.collider.enabled = false;
        rightButton.collider.enabled = false;
        finishButton.collider.enabled = false;

        AssetBundleDataDM assetInfo = popupModel.dynamicTutorialsDM.popups[assetIndex];
        yield return StartCoroutine(prefabProxy.ChangeAssetCoroutine(assetInfo.assetName, assetInfo.bundleId));

        // A failed load re-enables input and hides the overlay so the user can still navigate;
        // alreadyLoaded stays false, so the next page shows the overlay again.
        if (prefabProxy.Prefab == null)
        {
            Log.Warning("DynamicTutorialPopupController.ChangeAssetCoroutine: asset is null {0}", assetInfo.assetName);
            leftButton.collider.enabled = true;
            rightButton.collider.enabled = true;
            finishButton.collider.enabled = true;
            loadingWidget.gameObject.SetActive(false);
            yield break;
        }

        prefabProxy.Prefab.SetForceSide(popupModel.forceSide);

        var prefabWidget = prefabProxy.Prefab.GetComponent<UIWidget>();

        if(prefabWidget == null)
        {
            // Adding a UIWidget gives the prefab root an alpha property that HOTween can animate.
            prefabWidget = prefabProxy.Prefab.AddComponent<UIWidget>();
        }

        // The page starts invisible and is activated, then waits one frame before the controller
        // lookup and fade below.
        prefabWidget.alpha = 0;
        prefabProxy.Prefab.SetActive(true);

        yield return null;

        var towerUnlockedController = prefabProxy.Prefab.GetComponent<TowerUnlockedDTController>();

        if (towerUnlockedController != null)
        {
            towerUnlockedController.Configure(camera);
        }

        // The fade-in starts without waiting here; on the first page the coroutine waits only on
        // the 0.2 s overlay fade, so input returns while the 0.4 s page fade is still running.
        Tweener prefabTween = HOTween.To(prefabWidget, prefabCrossFadeDalay, "alpha", 1);

        if (!alreadyLoaded)
        {
            if (loadingWidget != null)
            {
                Tweener tween = HOTween.To(loadingWidget, loadingCrossFadeDelay, "alpha", 0);
                yield return StartCoroutine(tween.WaitForCompletion());
            }

            loadingWidget.gameObject.SetActive(false);
            alreadyLoaded = true;
        }
        else
        {
            yield return StartCoroutine(prefabTween.WaitForCompletion());
        }

        leftButton.collider.enabled = true;
        rightButton.collider.enabled = true;
        finishButton.collider.enabled = true;
    }

    /// <summary>
    /// Back acts like left: previous page, or a dismiss attempt on the first page.
    /// </summary>
    public override void OnBackButton()
    {
        OnLeftButton();
    }

    public override void OnLeftButton()
    {
        if (assetIndex == 0)
        {
            OnDismissButton();
        }
        else
        {
            assetIndex--;
            ChangeAsset();
        }
    }

    public override void OnDismissButton()
    {
        // Dismissal only goes through when there is no model or the tutorial's step is already
        // completed; otherwise left or back on the first page does nothing.
        if (popupModel == null || BridaFen.Common.Singleton.Singleton<DynamicTutorialsState>.instance.isStepCompleted(popupModel.dynamicTutorialsDM.id))
        {
            base.OnDismissButton();
        }
    }

    public override void OnRightButton()
    {
        assetIndex++;
        ChangeAsset();
    }
}
