/*
 * Once online, shows either the ended state or the player's tier, accumulated points and rank for
 * the current event. The results button is routed to the scene that matches the event's state and
 * type.
 */
using System.Collections;
using UnityEngine;
using BridaFen.Common.Singleton;

public class EventCenterCurrentResults : MonoBehaviour
{
  public UILabel points;
  public UILabel tier;
  public UILabel position;

  public GameObject activeContainer;
  public GameObject endedContainer;

  private SWTDEventDM currentEvent
  {
    get
    {
      return Singleton<SWTDEventManager>.instance.currentEvent;
    }
  }

  IEnumerator Start()
  {
    yield return StartCoroutine (Singleton<InitializationManager>.instance.WaitForOnline ());

    if(currentEvent == null || currentEvent.state == SWTDEventState.ENDED)
    {
      activeContainer.SetActive(false);
      endedContainer.SetActive(true);
      yield break;
    }
    else
    {
      activeContainer.SetActive(true);
      endedContainer.SetActive(false);

      int bracket = Singleton<SWTDEventManager>.instance.currentBracket;
      // -1 means no bracket yet, so every label shows a dash. A null points or rank string also
      // becomes a dash.
      if(bracket != -1)
      {
        tier.text = Singleton<AppLocalization>.
                instance.Get("Bracket_" + bracket);
        points.text = Singleton<SWTDEventManager>.
                instance.managerController.GetUserAccumulatedEventPoints() ?? "-";
        position.text = Singleton<SWTDEventManager>.
                instance.managerController.GetUserRankPosition() ?? "-";
      }
      else
      {
        tier.text = "-";
        points.text = "-";
        position.text = "-";
      }
    }
  }

  public void GotToResult()
  {
    if (currentEvent == null) 
    {
      // With no event at all, pops back to planet selection instead of showing any results.
      SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene, new SceneModel());
      return;
    }
    else if(currentEvent.state != SWTDEventState.ENDED)
    {
      // Set to -1 before the daily leaderboard opens. Arena events get the arena variant, and
      // every other type gets the event one.
      EventDailyLeaderboardController.currentResult = -1;
      if(currentEvent.sWTDEventType == SWTDEventType.ARENA)
      {
        SceneTransitionManager.PushToScene(SceneRegistry.ArenaDailyLeaderboardScene);
      }
      else
      {
        SceneTransitionManager.PushToScene(SceneRegistry.EventDailyLeaderboardScene);
      }
    }
    else
    {
      SceneTransitionManager.PushToScene(SceneRegistry.EventResultsScene);
    }
  }
}
