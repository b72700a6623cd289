/*
 * One store entry: Configure stores the offer, links the entry's drag handle to the table camera,
 * sets its notification marker from the user's store notifications, and applies the offer's force
 * side. Clicks go to onClickAction. CheckVisibilityState hides the root widget when it falls
 * outside the list viewport and shows it again when it comes back.
 */
using UnityEngine;
using System;

public class StoreListItemController : MonoBehaviour 
{

	#region Exposed Attributes
	public UIWidget rootWidget;
	public UIDragCamera dragCamera;
	public GameObject notification;
	
	#endregion
	
	#region Properties
	/// <summary>
	/// Local width times the x scale, so a widget 200 wide at scale 0.5 gives 100.
	/// </summary>
	public float uiWidth
	{
		get
		{
			return rootWidget.width * rootWidget.transform.localScale.x;
		} 
	}

	public BaseOfferDM offerDM
	{
		get; private set;
	}
	#endregion

	#region Delegate/Events
	public Action<StoreListItemController> onClickAction;
	#endregion
	
	#region Methods
	public virtual void Configure(BaseOfferDM offer, UIDraggableCamera dCamera) 
	{
		offerDM = offer;
		dragCamera.draggableCamera = dCamera;
		CheckNotification();
		gameObject.SetForceSide(offer.baseForceSide);

		// Cached for CheckVisibilityState; if the camera has no viewport component, only the
		// widget's own visibility is used.
		scrollableListCameraViewPort = dragCamera.draggableCamera.GetComponent<ScrollableListViewport>();
		cacheTransform = transform;
	}
	
	protected void CheckNotification()
	{
		// Without the marker object, the offer's notification is not checked.
		if (notification == null) 
		{
			Log.Error ("StoreListItemController. MainAttention gameobject is not set.");
			return;
		}
		// An offer with no notification entry counts as having no notification.
		StoreNotification storeNotification = UserProfileUtils.instance.storeNotifications.TryGetValue(offerDM.baseId);
		if (storeNotification != null) 
		{
			notification.SetActive (storeNotification.hasAnyNotification);
		}
		else 
		{
			notification.SetActive (false);
		}
	}
	
	public virtual void OnClickAction() 
	{
		if (onClickAction != null) onClickAction(this);
	}
	#endregion

	ScrollableListViewport scrollableListCameraViewPort;
	Transform cacheTransform;


	// Calculer visibility state, to enable / disable labels and visuals

	void CheckVisibilityState()
	{
		if (rootWidget == null)
		{
			return;
		}
		bool visible = rootWidget.isVisible;
		if (visible && scrollableListCameraViewPort != null)
		{
			// Uses a little margin, because the .position isn't accurate
			Rect rootRect = new Rect(cacheTransform.position.x, cacheTransform.position.y,
			                          rootWidget.width * cacheTransform.lossyScale.x, rootWidget.height * cacheTransform.lossyScale.y);
			visible = scrollableListCameraViewPort.CheckIfInsideCameraViewPort(rootRect, 1);
		}
		// SetActive is only called when the state actually changes.
		if (!visible && rootWidget.gameObject.activeSelf)
		{
			rootWidget.gameObject.SetActive(false);
		}
		else if (visible && !rootWidget.gameObject.activeSelf)
		{
			rootWidget.gameObject.SetActive(true);
		}
	}
}
