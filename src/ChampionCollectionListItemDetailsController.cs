/*
 * Shows one champion in a list slot, and uses a static counter to cap portrait downloads across
 * all slots at eight at once. Configure hides the slot when data is missing, updates the
 * notification badge and details, and only re-tints when the champion is unchanged. For a new
 * champion it cancels earlier coroutines and starts DownloadHeroPortraitCoroutine. That coroutine
 * waits for a free download slot, loads the portrait, then swaps the name label for the tinted
 * image.
 */
using BridaFen.Common.Singleton;
using System.Collections;
using UnityEngine;

public class ChampionCollectionListItemDetailsController : MonoBehaviour
{
    const int downloadLimit = 8;
    /// <summary>
    /// Shared by every instance; RemoveDownload keeps it from going below zero.
    /// </summary>
    static int downloadCount = 0;
    public static bool canDownload
    {
        get
        {
            return downloadCount < downloadLimit;
        }
    }

    public static void AddDownload()
    {
        downloadCount++;
    }

    public static void RemoveDownload()
    {
        downloadCount = Mathf.Max(0, downloadCount-1);
    }

    public static void ResetDownloadsCounter()
    {
        downloadCount = 0;
    }

    public GameObject mainContainer;
    public GameObject notificationContainer;
    public UIButton heroClickButton;
    public UILabel heroNameLabel;
    public ChampionCollectionController.Structs.ChampionInfo championInfo;
    IEnumerator mainCoroutine;
    IEnumerator downloadPortraitCoroutine;
    IEnumerator setPortraitColorCoroutine;
    PortraitDetailsManager detailsManager;

    public void Configure(ChampionCollectionController.Structs.ChampionInfo newHeroInfo, ChampionCollectionController.Structs.ColorsConfig colorsConfig, PortraitDetailsManager defaultManager)
    {
        if (newHeroInfo == null || newHeroInfo.championDM == null)
        {
            mainContainer.SetActive(false);
            return;
        }

        mainContainer.SetActive(true);

        var hasNotification = UserProfileUtils.instance.championNotifications.TryGetValue(newHeroInfo.championDM.id);
        notificationContainer.SetActive(hasNotification != null && hasNotification.hasAnyNotification);

        // Each slot creates its own copy of the shared manager once, parents it on this layer and
        // reuses it.
        if(detailsManager == null)
        {
            detailsManager = Instantiate (defaultManager) as PortraitDetailsManager;
            mainContainer.transform.MakeChild(detailsManager.gameObject.transform, gameObject.layer);
        }

        detailsManager.SetDetails(newHeroInfo, PortraitDetailsManager.ShowOptions.PortraitConfig, null);

        // The same champion keeps its loaded portrait; only the tint is refreshed, because hired
        // status may have changed.
        if (championInfo != null && championInfo.championDM.id == newHeroInfo.championDM.id)
        {
            if (detailsManager.championIconProxy.Prefab != null)
            {
                StartCoroutine(ChampionCollectionSceneController.SetPortraitColor(detailsManager.championIconProxy, newHeroInfo.championInstance != null, colorsConfig.notHiredColor));
            }
            return;
        }

        championInfo = newHeroInfo;
        heroNameLabel.text = newHeroInfo.championDM.name;
        heroNameLabel.gameObject.SetActive(true);

        // Hides the previous champion's portrait while the new one loads, leaving the name label
        // visible.
        if(detailsManager.championIconProxy.Prefab != null)
        {
            detailsManager.championIconProxy.Prefab.SetActive (false);
        }

        if(mainCoroutine != null)
        {
            StopCoroutine(mainCoroutine);
        }

        // A non-null value means the download was counted but never released. Stopping it must
        // give the slot back, or the counter stays high and slots can wait forever.
        if(downloadPortraitCoroutine != null)
        {
            StopCoroutine(downloadPortraitCoroutine);
            RemoveDownload();
        }

        if(setPortraitColorCoroutine != null)
        {
            StopCoroutine(setPortraitColorCoroutine);
        }

        detailsManager.championIconProxy.StopAllCoroutines();
        mainCoroutine = DownloadHeroPortraitCoroutine(newHeroInfo, colorsConfig);
        StartCoroutine(mainCoroutine);

    }

    IEnumerator DownloadHeroPortraitCoroutine(ChampionCollectionController.Structs.ChampionInfo hero, ChampionCollectionController.Structs.ColorsConfig colorsConfig)
    {
        // Polls once per frame. For example, with eight downloads in flight, a ninth slot waits
        // until one of them calls RemoveDownload.
        while(!canDownload)
        {
            yield return null;
        }

        AddDownload();
        downloadPortraitCoroutine = detailsManager.LoadChampionPortrait(hero.championDM, PortraitDetailsManager.ImageType.Portrait);
        yield return StartCoroutine(downloadPortraitCoroutine);
        downloadPortraitCoroutine = null;
        RemoveDownload();

        // With no loaded prefab, the name label stays shown instead of a portrait.
        if (detailsManager.championIconProxy.Prefab == null)
        {
            yield break;
        }

        detailsManager.championIconProxy.Prefab.SetLayerOnAllRecursive(gameObject.layer);

        heroNameLabel.gameObject.SetActive(false);
        setPortraitColorCoroutine = ChampionCollectionSceneController.SetPortraitColor(detailsManager.championIconProxy, hero.championInstance != null, colorsConfig.notHiredColor);
        yield return StartCoroutine(setPortraitColorCoroutine);
        setPortraitColorCoroutine = null;
        mainCoroutine = null;
    }
}
