/*
 * Shows the active or inactive frenzy marker once online, then polls the profile every frame. The
 * markers are toggled only when the frenzy flag differs from the cached value, so SetActive is not
 * called each frame.
 */
using System.Collections;
using UnityEngine;
using BridaFen.Common.Singleton;

public class EventFrenzyMarker : MonoBehaviour
{
  public GameObject activeFrenzy;
  public GameObject inactiveFrenzy;

  private bool isInFrenzyOld;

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
    isInFrenzyOld = userProfile.IsInFrenzy;
    activeFrenzy.SetActive(isInFrenzyOld);
    inactiveFrenzy.SetActive(!isInFrenzyOld);
  }

  void Update()
  {
    if(userProfile != null && isInFrenzyOld != userProfile.IsInFrenzy)
    {
      isInFrenzyOld = userProfile.IsInFrenzy;
      activeFrenzy.SetActive(isInFrenzyOld);
      inactiveFrenzy.SetActive(!isInFrenzyOld);
    }
  }
}
