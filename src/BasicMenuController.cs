/*
 * Once the app is online, shows eventContainer when the event manager's current event exists and
 * is ACTIVE and shows noEventContainer otherwise. It checks again on every event update until
 * destroyed.
 */
using System.Collections;
using UnityEngine;
using BridaFen.Common.Singleton;

public class BasicMenuController : MonoBehaviour
{
	public GameObject eventContainer;
	public GameObject noEventContainer;
	
	private IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		Configure();
		
		SWTDEventManager.instance.onEventUpdated += Configure;
	}
	
	private void OnDestroy()
	{
		SWTDEventManager.instance.onEventUpdated -= Configure;
	}
	
	private void Configure()
	{
		SWTDEventDM swtddm = SWTDEventManager.instance.currentEvent;
		bool eventActive = swtddm != null && swtddm.state == SWTDEventState.ACTIVE;

		if (eventContainer != null)
		{
			eventContainer.SetActive(eventActive);
		}
		if (noEventContainer != null)
		{
			noEventContainer.SetActive(!eventActive);
		}
	}
	
}
