/*
 * A button that waits until initialization reaches OnlineReady, then hides itself if the
 * first-time offer is inactive. Otherwise it loads the icon and starts the countdown. Update hides
 * the button when the window closes, and a click reports an open and shows the offer popup.
 */
using UnityEngine;
using System.Collections;

public class FirtTimePurchaseOfferButtonController : MonoBehaviour 
{
	public TimerController timer;

	private bool isInitialized = false;

	public PrefabProxy iconProxy;

	/// <summary>
	/// Because Start returns IEnumerator, Unity runs it as a coroutine and it polls once per frame.
	/// </summary>
	IEnumerator Start()
	{
		while(Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady)
		{
			yield return null;
		}

		if(!Singleton<FirstTimePurchaseManager>.instance.isActive())
		{
			gameObject.SetActive(false);
			yield break;
		}

		iconProxy.StartCoroutine(iconProxy.ChangeAssetCoroutine(ClientDataModel.current.generalConfigDM.ftupIconAssetName, ClientDataModel.current.generalConfigDM.ftupIconBundleId, -1, true));

		timer.SetEndTime(Singleton<FirstTimePurchaseManager>.instance.endTimeMilliseconds);

		isInitialized = true;
	}

	private void Update()
	{
		if(!isInitialized)
		{
			return;
		}

		if(!Singleton<FirstTimePurchaseManager>.instance.isActive())
		{
			// Once deactivated, Update no longer runs, so the button does not reappear on its own.
			gameObject.SetActive(false);
			return;
		}
	}

	public void OnClick()
	{
		// Ignores clicks made before the checks in Start have finished.
		if(!isInitialized)
		{
			return;
		}

		Reporting.FTUP(null, Reporting.ClickType.OPEN);

		PopupManager.ShowPopup(PopupDataModel.EmptyModel(SceneRegistry.FirstTimePurchasePopup));
	}
}
