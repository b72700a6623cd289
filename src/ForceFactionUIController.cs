/*
 * Shows only the object matching the current mission's faction. All four objects start hidden.
 * When useMissionFaction is set, Start and each later OnEnable wait for the online state and for
 * the mini game manager to configure, then pass the mission faction to OnUpdateFaction.
 * OnUpdateFaction is public, so callers can also apply a faction directly.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common;
using BridaFen.Common.Singleton;

public class ForceFactionUIController : MonoBehaviour
{
	public bool useMissionFaction = true;
	public GameObject separatistsGameObject;
	public GameObject rebelsGameObject;
	public GameObject republicanGameObject;
	public GameObject empireGameObject;

	private bool alreadyStarted = false;

	private void Awake()
	{
		if (separatistsGameObject != null) 
		{
			separatistsGameObject.SetActive(false);
		}
		
		if (rebelsGameObject != null) 
		{
			rebelsGameObject.SetActive(false);
		}
		
		if (republicanGameObject != null) 
		{
			republicanGameObject.SetActive(false);
		}
		
		if (empireGameObject != null) 
		{
			empireGameObject.SetActive(false);
		}
	}

	// Use this for initialization
	private void Start () 
	{
		CheckAndStart();

		// Set only after the first check, so OnEnable, which Unity calls before Start, doesn't
		// launch a second wait on first activation.
		alreadyStarted = true;
	}

	private void OnEnable()
	{
		if (alreadyStarted)
		{
			CheckAndStart();
		}
	}

	private void CheckAndStart()
	{
		if (useMissionFaction)
		{
			if (DisposableSingleton<MiniGameManager>.instance == null)
			{
				Log.Warning(this, "[ForceFactionUIController] component [{0}] requires MiniGameManager.instance, but is null", gameObject.PathName());
				return;
			}

			StartCoroutine(WaitForConfigure());
		}
	}

	private IEnumerator WaitForConfigure()
	{
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		// The manager is checked again because it may be gone after the wait for online.
		if (DisposableSingleton<MiniGameManager>.instance == null)
			yield break;
		yield return StartCoroutine(DisposableSingleton<MiniGameManager>.instance.WaitForConfigure());
		OnUpdateFaction(DisposableSingleton<MiniGameManager>.instance.missionDM.faction);
	}

	/// <summary>
	/// Any faction other than these four hides all four objects.
	/// </summary>
	public void OnUpdateFaction(Faction faction)
	{
		if (separatistsGameObject != null) 
		{
			separatistsGameObject.SetActive(faction == Faction.SEPARATISTS);
		}

		if (rebelsGameObject != null) 
		{
			rebelsGameObject.SetActive(faction == Faction.REBELS);
		}

		if (republicanGameObject != null) 
		{
			republicanGameObject.SetActive(faction == Faction.REPUBLIC);
		}

		if (empireGameObject != null) 
		{
			empireGameObject.SetActive(faction == Faction.EMPIRE);
		}
	}
}
