/*
 * Once online, points the countdown at the current event's end time. With no current event it only
 * logs a warning and leaves the timer unset.
 */
using System.Collections;
using UnityEngine;
using BridaFen.Common.Singleton;

public class EventTimerController : MonoBehaviour
{
  public TimerController timer;

  private SWTDEventDM eventDM;

  private UserProfile userProfile
  {
    get
    {
      return Singleton<UserProfileManager>.instance.userProfile;
    }
  }

  IEnumerator Start()
  {
    yield return StartCoroutine (Singleton<InitializationManager>.instance.WaitForOnline ());
    eventDM = Singleton<SWTDEventManager>.instance.currentEvent;

    if(eventDM != null)
    {
      timer.SetEndTime(eventDM.endTimeTs);
    }
    else
    {
      Log.Warning("EventDay is not set");
    }
  }
}
