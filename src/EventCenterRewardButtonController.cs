/*
 * Opens the event reward scene when the button is tapped.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class EventCenterRewardButtonController : MonoBehaviour 
{
  public void GotToRewardScene()
  {
    SceneTransitionManager.PushToScene (SceneRegistry.EventRewardScene);
  }
}
