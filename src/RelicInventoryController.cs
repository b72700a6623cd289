using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Inventory of owned relics shown two per table row, with per-type counters, a details panel and
/// selling.
/// </summary>
public class RelicInventoryController : SceneController
{
  public enum RelicFilter
  {
    ALL,
    HERO,
    TOWER
  }

  public ScrollableList table;
  public GameObject emptyLabel;

  public RelicPrefabSwitch relicProxy;
  public GameObject detailsContainer;
  public UILabel relicTypeLabel;
  public UILabel relicNameLabel;
  public UILabel relicDescriptionLabel;
  public UILabel relicEquippedLabel;
  public UILabel relicPriceLabel;
  public UILabel relicLevelRequirement;
  public UILabel relicCounter;

  public GameObject upArrowSprite;
  public GameObject downArrowSprite;

  public RelicInventoryFilter[] filterButtons;
  /// <summary>
  /// Starts as TOWER, not ALL, so the first OnFilterSelected(ALL) in Start gets past its
  /// same-filter early return and builds the list.
  /// </summary>
  private RelicFilter currentFilter = RelicFilter.TOWER;
  
  private IList<RelicInstance> relicList;
  private RelicInstance currentRelic;
  private Dictionary<RelicFilter, int> relicCounterDict;
  
  private IEnumerator Start()
  {
    yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
    // Counts are built once here and afterwards only adjusted on sale, so anything else that
    // changes relics leaves them stale.
    relicCounterDict = new Dictionary<RelicFilter, int>();
    foreach (RelicFilter filter in Enum.GetValues(typeof(RelicFilter)))
    {
      relicCounterDict.Add(filter, 0);
    }
    UserProfile userProf = UserProfileManager.instance.userProfile;
    foreach (KeyValuePair<string, RelicInstance> kv in userProf.relics)
    {
      switch (kv.Value.relicDM.relicType)
      {
        case RelicType.HERO:
          relicCounterDict[RelicFilter.HERO]++;
          break;

        case RelicType.TOWER:
          relicCounterDict[RelicFilter.TOWER]++;
          break;
      }
      // ALL counts every relic, including types that are neither HERO nor TOWER, so it can exceed
      // HERO plus TOWER.
      relicCounterDict[RelicFilter.ALL]++;
    }

    table.SetConfigureInstanceDelegate(ConfigureInstance);
    OnFilterSelected(RelicFilter.ALL);
    UpdateCounters();
  }

  void UpdateCounters()
  {
    foreach (RelicInventoryFilter rif in filterButtons)
    {
      rif.buttonLabel.SetLocalizationParameters(new object[] { relicCounterDict[rif.filter] });
    }

    // The shown cap is the smaller of the number of relic definitions and the configured maximum,
    // e.g. 40 definitions and a max of 50 shows "n/40".
    int maxAmount = Mathf.Min(ClientDataModel.current.relicsDM.Count, ClientDataModel.current.generalConfigDM.maxRelicsAmount);
    relicCounter.SetLocalizationParameters(new object[] { relicCounterDict[RelicFilter.ALL] ,  maxAmount});
  }

  void Update ()
  {
    if (table != null)
    {
      upArrowSprite.SetActive(!table.IsOnBeginningPosition() );
      downArrowSprite.SetActive(!table.IsOnEndPosition());
    }
    else
    {
      upArrowSprite.SetActive(false);
      downArrowSprite.SetActive(false);
    }
  }

  void RefreshUI()
  {
    emptyLabel.SetActive(relicList.Count == 0);
    ConfigureTable();

    OnRelicClicked(null);
  }
  
  void ConfigureTable()
  {
    // Reloading with one row before the real count makes the table rebuild its instances even when
    // the row count is unchanged.
    table.ReloadData(1);
    // Two relics per row, rounded up: 5 relics give 5/2 + 5%2 = 3 rows.
    table.ReloadData(relicList.Count / 2 + relicList.Count % 2);
    table.GotoTop();
  }

  /// <summary>
  /// Row pos holds list entries 2*pos and 2*pos+1; a missing second entry is passed as null so that
  /// slot is hidden.
  /// </summary>
  private void ConfigureInstance(Transform t, int pos)
  {
    RelicInventoryItem item = t.GetComponent<RelicInventoryItem>();
    
    int relicListCount = relicList.Count;
    
    RelicInstance firstRelic = 2 * pos < relicListCount ? relicList[2 * pos] : null;
    RelicInstance secondRelic = 2 * pos + 1 < relicListCount ? relicList[2 * pos + 1] : null;

    item.Configure(0, firstRelic, firstRelic == currentRelic);
    item.Configure(1, secondRelic, secondRelic == currentRelic);

    item.onClickAction = OnRelicClicked;
  }

  /// <summary>
  /// Null clears the selection and hides details; this runs on every list refresh, so a filter
  /// change always drops the selection.
  /// </summary>
  private void OnRelicClicked(RelicInstance relic)
  {
    currentRelic = relic;
    if (relic == null)
    {
      detailsContainer.SetActive(false);
    }
    else
    {
      detailsContainer.SetActive(true);
      RelicDM relicDM = currentRelic.relicDM;

      relicProxy.Configure(relicDM);
      relicTypeLabel.text = AppLocalization.instance.Get(relicDM.relicType.ToString());
      relicNameLabel.text = relicDM.name;
      relicDescriptionLabel.text = relicDM.description;
      relicPriceLabel.text = ClientDataModel.current.relicRaritiesDM[relicDM.relicRarity].price.ToString();
      relicLevelRequirement.text = String.Format(AppLocalization.instance.Get("RelicSelection_LevelRequired"), relicDM.levelRequirement);
      
      if (relic.equipped)
      {
        relicEquippedLabel.gameObject.SetActive(true);
        relicEquippedLabel.SetLocalizationParameters(new object[] {currentRelic.ownerName});
      }
      else
      {
        relicEquippedLabel.gameObject.SetActive(false);
      }
    }
    
    // Only live row instances are updated; rows built later get their selection from currentRelic
    // in ConfigureInstance.
    List<Transform> itemList = table.GetListItemInstances();
    foreach (Transform itemTransform in itemList)
    {
      RelicInventoryItem item = itemTransform.GetComponent<RelicInventoryItem>();
      item.SelectRelic(relic);
    }
  }
  
  public void OnFilterButton()
  {
    foreach (RelicInventoryFilter rif in filterButtons)
    {
      rif.SetBackground(false);
    }

    UIButton currentButton = UIButton.current;
    RelicInventoryFilter filter = currentButton.GetComponent<RelicInventoryFilter>();
    filter.SetBackground(true);
    OnFilterSelected(filter.filter);
  }

  /// <summary>
  /// Reselecting the current filter does nothing; callers wanting a forced rebuild must change
  /// currentFilter first.
  /// </summary>
  private void OnFilterSelected(RelicFilter newFilter)
  {
    if (newFilter == currentFilter) return;
    currentFilter = newFilter;

    UserProfile userProfile = UserProfileManager.instance.userProfile;
    
    RelicInventoryFilter changedFilter = null;
    for (int i = 0; i < filterButtons.Length; ++i)
    {
      if (filterButtons[i].filter == newFilter)
      {
        changedFilter = filterButtons[i];
      }
    }
    if (changedFilter != null)
    {
      changedFilter.SetBackground(true);
    }

    switch (newFilter)
    {
      case RelicFilter.ALL:
        relicList = new List<RelicInstance>(userProfile.relics.Values);
        break;
      case RelicFilter.HERO:
        relicList = userProfile.relics.Values.Where(item => { return item.relicDM.relicType == RelicType.HERO; }).ToList();
        break;
      case RelicFilter.TOWER:
        relicList = userProfile.relics.Values.Where(item => { return item.relicDM.relicType == RelicType.TOWER; }).ToList();
        break;
    }
    
    RefreshUI();
  }

  /// <summary>
  /// Uses currentRelic, so it needs a relic selected; the shown price is the label text from the
  /// details panel.
  /// </summary>
  public void OnRelicSell()
  {
    PopupManager.ShowPopup(PopupDataModel.CancelOk(AppLocalization.instance.Get("RelicInventory_Sell"),
                                                   String.Format(AppLocalization.instance.Get("RelicInventory_SellMsg"), relicPriceLabel.text),
                                                   () => 
                                                   {
                                                        UICamera.StartBlockingInput();
                                                        RelicDM relicDM = currentRelic.relicDM;

                                                        SessionManager.instance.SellRelic(currentRelic, resp => 
                                                        {
                                                          Reporting.RelicSell(relicDM);
                                                          // Sets currentFilter to some other value so
                                                          // OnFilterSelected(oldFilter) is not skipped and
                                                          // rebuilds the list without the sold relic.
                                                          RelicFilter oldFilter = currentFilter;
                                                          currentFilter = currentFilter == RelicFilter.ALL ? RelicFilter.HERO : RelicFilter.ALL;
                                                          OnFilterSelected(oldFilter);
                                                          relicCounterDict[RelicFilter.ALL]--;
                                              
                                                          if (relicDM.relicType == RelicType.HERO)
                                                            relicCounterDict[RelicFilter.HERO]--;
                                                          else if (relicDM.relicType == RelicType.TOWER)
                                                            relicCounterDict[RelicFilter.TOWER]--;

                                                          UpdateCounters();
                                                        } );
                                                        // Runs right after SellRelic is started, not when
                                                        // its response arrives.
                                                        UICamera.StopBlockingInput();
                                                        
                                                   }, null, SceneRegistry.PopUpScene));
  }
  
  public override void OnBackButton()
  {
    StartCoroutine(ExitSceneCoroutine(base.OnBackButton));
  }

  /// <summary>
  /// The half-second wait lets blocking input or loading popups begin before deciding; the back
  /// action is dropped if either is active.
  /// </summary>
  private IEnumerator ExitSceneCoroutine(Action cb)
  {
    yield return new WaitForSeconds(0.5f);

    if (!UICamera.IsBlockingInput() && !LoadingPopupManager.ShouldBlockInput)
    {
      cb();
    }
  }


}
