/*
 * Fills the event center's how-to-play screen with a topic list and the selected page's title,
 * text and optional header asset. Start waits until online, copies the event's pages into a list
 * and picks the page named by the scene model, or the first page otherwise. It then binds the list
 * and shows that page. Each row gets delegates back into this controller, so its selected and new
 * marks come from selectedPage and the key-value store at the time the row is configured.
 * ConfigureTopicDetails is the one place that changes the selection and records a page as seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// How to play screen of the Event Center.
/// </summary>
public class EventHowToPlayController : SceneController
{
    /// <value>The event identifier.</value>
    public string eventId;
    public ScrollableList howToPlayTopicsList;
    public UILabel howToPlayContentTitle;
    public PrefabProxy howToPlayHeaderContent;
    public UILabel howToPlayContentDetailsMedium;
    public UILabel howToPlayContentDetailsFull;

    /// <summary>
    /// Store of page ids already opened. Only an id's presence is checked, not its stored value.
    /// </summary>
    private KeyValueStorage kvs;
    private Model model;
    private List<HowToPlayEventPageDM> pages = new List<HowToPlayEventPageDM>();
    /// <summary>
    /// Id of the page shown in the detail area; it is empty until Start picks one.
    /// </summary>
    private String selectedPage = string.Empty;
    
    private IEnumerator Start()
    {
        howToPlayContentTitle.text = String.Empty;
        howToPlayContentDetailsFull.text = String.Empty;
        howToPlayContentDetailsMedium.text = String.Empty;

        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        // With no active event, the screen returns from the event and leaves its labels empty.
        if (!SWTDEventManager.instance.IsAnyEventActive())
        {
            SWTDEventManager.instance.ReturnFromEvent();
            yield break;
        }

        model = SceneTransitionManager.CurrentSceneDM as Model;
        kvs = KeyValueStorage.Instance(KeyValueStorage.Storage.HOW_TO_PLAY_PAGES);

        Dictionary<string, HowToPlayEventPageDM> howToPlayPagesDM = SWTDEventManager.instance.howToPlayEventPages;

        // With no pages, the list is never bound and the detail labels stay empty.
        if (howToPlayPagesDM == null || howToPlayPagesDM.Count == 0)
        {
            Log.Warning("There is no pages to load ... unable to continue ...!!!");
            yield break;
        }

        // Pages follow the dictionary's enumeration order, which also decides which page is first
        // and therefore the default.
        Dictionary<String, HowToPlayEventPageDM>.Enumerator enumerator = howToPlayPagesDM.GetEnumerator();
        while (enumerator.MoveNext())
        {
            pages.Add(enumerator.Current.Value);
        }

        if (model != null && !String.IsNullOrEmpty(model.eventPageIdToGo))
        {
            selectedPage = model.eventPageIdToGo;
        }
        else
        {
            selectedPage = pages[0].id;
            Log.Debug("HowToPlay SceneModel is null or doesn't contain an eventPageIdToGo. Selecting first page as default");
        }

        howToPlayTopicsList.SetConfigureInstanceDelegate(ConfigureTopicPage);
        howToPlayTopicsList.ReloadData(pages.Count);

        // An id from the model that is not among the pages falls back to the first page, and
        // selectedPage is corrected to match.
        int pageIndex = pages.FindIndex(w => w.id == selectedPage);
        if (pageIndex == -1)
        {
            pageIndex = 0;
            Log.Warning("Id to look up not found: {0}", selectedPage);
            selectedPage = pages[0].id;
        }

        // Scrolls to the chosen row, then fills the details, which also records that page as seen.
        howToPlayTopicsList.GotoListItem(pageIndex);
        ConfigureTopicDetails(pages[pageIndex]);
    }

    private void ConfigureTopicPage(Transform transform,
                                    int position)
    {
        HowToPlayItem controller = transform.GetComponent<HowToPlayItem>();
        if (controller != null)
        {
            // The page is captured per row, so clicking a row shows that row's page regardless of
            // where the list has scrolled.
            HowToPlayEventPageDM currentPage = pages[position];
            controller.SetData(currentPage,
                               CheckIfPageIsSelected,
                               CheckIfPageIsNew,
                               () => ConfigureTopicDetails(currentPage));
        }
    }

    /// <summary>
    /// Checks if page is new.
    /// </summary>
    /// <returns><c>true</c>, if is new was checked, <c>false</c> otherwise.</returns>
    /// <param name="pageId">Page identifier.</param>
    private bool CheckIfPageIsNew(String pageId)
    {
        return !kvs.Contains(pageId);
    }

    /// <summary>
    /// Checks if the page is selected.
    /// </summary>
    /// <returns><c>true</c>, if is selected was checked, <c>false</c> otherwise.</returns>
    /// <param name="pageId">Page identifier.</param>
    private bool CheckIfPageIsSelected(String pageId)
    {
        return selectedPage.Equals(pageId);
    }

    /// <summary>
    /// Configures the topic details.
    /// </summary>
    /// <param name="page">Page.</param>
    private void ConfigureTopicDetails(HowToPlayEventPageDM page)
    {
        selectedPage = page.id;

        if (CheckIfPageIsNew(page.id))
        {
            // The write is started without waiting for it to finish.
            kvs.SetValueAsync(page.id, true);
        }

        // With no title key, the previous title text is kept.
        if (!String.IsNullOrEmpty(page.contentTitleLocalizationKey))
        {
            howToPlayContentTitle.text = AppLocalization.instance.Get(page.contentTitleLocalizationKey);
        }

        // CONTENT uses the full-size text and hides the header; HEADER_AND_CONTENT uses the medium
        // text plus a header asset. Any other type changes only the title.
        if (page.howToPlayContentType == HowToPlayContentType.CONTENT)
        {
            howToPlayHeaderContent.gameObject.SetActive(false);

            if (!String.IsNullOrEmpty(page.contentLocalizationKey))
            {
                howToPlayContentDetailsFull.text = AppLocalization.instance.Get(page.contentLocalizationKey);
            }

            howToPlayContentDetailsMedium.text = String.Empty;
        }
        else if (page.howToPlayContentType == HowToPlayContentType.HEADER_AND_CONTENT)
        {
            if (!String.IsNullOrEmpty(page.contentLocalizationKey))
            {
                howToPlayContentDetailsMedium.text = AppLocalization.instance.Get(page.contentLocalizationKey);
            }

            // The other text label is cleared in each branch, so only one of the two shows text.
            howToPlayContentDetailsFull.text = String.Empty;

            AssetScreenDM assetScreenDM = SWTDEventManager.instance.eventScreenDM(page.contentHeaderEventScreenId);
            // The header is hidden when the page's header screen id has no asset data.
            howToPlayHeaderContent.gameObject.SetActive(assetScreenDM != null);
            if (assetScreenDM != null)
            {
                // The asset is loaded into the header object's own layer.
                StartCoroutine(howToPlayHeaderContent.ChangeAssetCoroutine(assetScreenDM.assetName,
                    assetScreenDM.bundleId,
                    howToPlayHeaderContent.gameObject.layer));
            }
        }
    }

    public class Model : SceneModel
    {
        /// <summary>
        /// Page id that the caller wants opened first. A missing or unknown id falls back to the
        /// first page.
        /// </summary>
        public string eventPageIdToGo;
    }
}
