/*
 * Once online, sets the countdown to the hero offer's end. Tapping the store reports a sale click
 * for a challenge or arena event, with no report for other types, then opens the champion
 * promotion scene.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class EventCenterChampionController : MonoBehaviour
{
  public TimerController timer;
  
  IEnumerator Start()
  {
    yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline ());

    timer.SetEndTime(Singleton<SWTDEventManager>.instance.heroOfferEndTs);
  }

  public void GotToStore()
  {
    switch (Singleton<SWTDEventManager>.instance.currentEvent.sWTDEventType) {
      case SWTDEventType.CHALLENGE:
        Reporting.EventSaleClick ();
        break;
      case SWTDEventType.ARENA:
        Reporting.ArenaSaleClick ();
        break;
    }
    SceneTransitionManager.PushToScene(SceneRegistry.EventChampionPromotion);
  }
}
