/*
 * Shows one of three objects for the current event: the arena or challenge object for events of
 * those types, or the non-event object when there is no event. All three start hidden; once
 * online, it listens for event updates and refreshes on each one, unsubscribing on destroy.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class EventUIReferenceController : MonoBehaviour 
{
	public GameObject arenaGameObject;
	public GameObject challengeGameObject;
	public GameObject nonEventGameObject;

	IEnumerator Start () 
	{
		TurnOffObjects();
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());
		Singleton<SWTDEventManager>.instance.onEventUpdated += OnEventUpdated;	
		OnEventUpdated();
	}

	void TurnOffObjects()
	{
		if (arenaGameObject != null)
		{
			arenaGameObject.SetActive(false);
		}

		if (challengeGameObject != null)
		{
			challengeGameObject.SetActive(false);
		}

		if (nonEventGameObject != null)
		{
			nonEventGameObject.SetActive(false);
		}
	}

	void OnEventUpdated()
	{
		// Hiding everything first means an event of any other type leaves all three objects
		// hidden.
		TurnOffObjects();

		var currentEvent = Singleton<SWTDEventManager>.instance.currentEvent;

		if (nonEventGameObject != null)
		{
			nonEventGameObject.SetActive(currentEvent == null);
		}

		if (currentEvent != null)
		{
			switch(currentEvent.sWTDEventType)
			{
			case SWTDEventType.ARENA:

				if (arenaGameObject != null)
				{
		arenaGameObject.SetActive(true);
				}

				break;
			case SWTDEventType.CHALLENGE:

				if (challengeGameObject != null)
				{
		challengeGameObject.SetActive(true);
				}
				break;
			}
		}
	}

	void OnDestroy()
	{
		Singleton<SWTDEventManager>.instance.onEventUpdated -= OnEventUpdated;	
	}
}
