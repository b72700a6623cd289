/*
 * Drives the event center scene. The transition in waits for every listed prefab proxy to report
 * its asset ready, runs the base transition and only then sets loadDone. Meanwhile Start waits to
 * be online, refreshes the event user data and polls loadDone before filling the UI. The on or off
 * container depends on whether a current event day exists, and the continue button shows only for
 * an active event. After that it may queue the first-time help popup, then starts the day-end
 * check.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class EventCenterController : SceneController
{
  public PrefabProxy[] prefabsToCheck;
  private bool loadDone;

  public GameObject continueButton;

  public UILabel dayEndsInLabel;
  public GameObject eventOffContainer;
  public GameObject eventOnContainer;

  public TimerController dayTimerController;

  public override IEnumerator OnBeginTransitionIn ()
  {
    if (prefabsToCheck != null && prefabsToCheck.Length > 0)
    {
      for (int i = 0; i < prefabsToCheck.Length; i++)
      {
        // Proxies are awaited one after another, and a proxy that never becomes ready holds the
        // transition and loadDone back indefinitely.
        while (!prefabsToCheck[i].AssetReady)
        {
          yield return null;
        }
      }
    }

    yield return StartCoroutine (base.OnBeginTransitionIn ());

    loadDone = true;
  }

  IEnumerator Start()
  {
    yield return StartCoroutine (Singleton<InitializationManager>.instance.WaitForOnline ());

    yield return StartCoroutine (Singleton<SWTDEventManager>.instance.RefreshCurrentEventUserDataCoroutine ());

    while (!loadDone)
    {
      yield return null;
    }

    SWTDEventDM currentEvent = Singleton<SWTDEventManager>.instance.currentEvent;
    EventDayDM currentDayDM = Singleton<SWTDEventManager>.instance.currentEventDay;
    eventOffContainer.SetActive(currentDayDM == null);
    eventOnContainer.SetActive(currentDayDM != null);
    if(currentDayDM != null)
    {
      dayEndsInLabel.text = string.Format(Singleton<AppLocalization>.instance.Get("Event_Ends_in"), currentDayDM.dayIndex);
      dayTimerController.SetEndTime(currentDayDM.endTs);
    }
    continueButton.SetActive(currentEvent != null && currentEvent.state == SWTDEventState.ACTIVE);

    TriggerFirstTimeHelpPopUp();
    
    StartCoroutine (Singleton<SWTDEventManager>.instance.CheckDayEndCoroutine ());
  }

  void TriggerFirstTimeHelpPopUp()
  {
    KeyValueStorage kvs = KeyValueStorage.Instance(KeyValueStorage.Storage.HOW_TO_PLAY_PAGES);
    // The flag is written only from the popup's OK callback, so the help shows again on later
    // visits until that callback has run.
    if(!kvs.Contains("FIRST_TIME_HELP_SHOWN"))
    {
      PopupManager.ShowPopup (PopupDataModel.Ok (string.Empty, string.Empty, () => 
      {
        kvs.SetValueAsync("FIRST_TIME_HELP_SHOWN", true);
      }, SceneRegistry.EventHowToPlayFirstTimeHelpPopUpScene));
    }
  }

  public void GotToEvent()
  {
    var currentEvent = Singleton<SWTDEventManager>.instance.currentEvent;

    if (currentEvent == null) {
      Log.Warning ("Event null .. not sure what to do");
      return;
    }
    // Event types other than challenge and arena open nothing.
    switch(currentEvent.sWTDEventType) {
      case SWTDEventType.CHALLENGE:
        SceneTransitionManager.PushToScene(SceneRegistry.PreBattleEventBoardScene);
        break;
      case SWTDEventType.ARENA:
        SceneTransitionManager.PushToScene(SceneRegistry.PreBattleArenaBoardScene);
        break;
    }
  }

  public void GotToEventHelp()
  {
    SceneTransitionManager.PushToScene(SceneRegistry.EventHowToPlayScene, new EventHowToPlayController.Model{eventPageIdToGo = ClientDataModel.current.eventControlVarsDM.eventMainRewardHowToGetHelpPageId});
  }
}
