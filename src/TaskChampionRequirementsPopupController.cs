/*
 * Shows a scrollable stack of requirement rows, one per task slot, each marking which requirements
 * the given flags leave unmet. Awake sizes the stack from the viewport corners. Initialize then
 * lays the rows out from the top down, moving lower by the lines each row used.
 */
using UnityEngine;

using BridaFen.Common;

public class TaskChampionRequirementsPopupController : PopupController {

	public class Model : PopupDataModel {
		public TaskDM taskDM;
		public int[] reqFlags;
	}

	public UIDraggableCamera draggableCamera;
	public TaskChampionRequirementsListItemController reqPrefab;
	public Transform prefabContainer;
	public Transform cameraTopEdge;
	public Transform cameraBottomEdge;
	public float separation;

	private float prefabHeight;

	protected override void Awake ()
	{
		base.Awake ();
		
		// Paired with the decrement in OnDestroy. The scroll camera draws one step above the
		// popup.
		PopupManager.popupIdCounter++;
		draggableCamera.camera.depth = camera.depth + 1f;
		
		ScrollableListViewport viewPort = draggableCamera.GetComponent<ScrollableListViewport>();
		// Starting y for the first row. Corners at 200 and -200 with separation 20 give 0.5 * |400
		// - 20| = 190.
		prefabHeight = 0.5f * Mathf.Abs(viewPort.corner1.localPosition.y - viewPort.corner2.localPosition.y - separation);
		
		float h = 0.5f * Mathf.Abs(viewPort.corner1.localPosition.y - viewPort.corner2.localPosition.y);
		cameraTopEdge.localPosition = h * Vector3.up;
		cameraBottomEdge.localPosition = h * Vector3.down;
	}

	protected override void Start()
	{
		if (model == null && Application.isEditor) {
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
	}
	
	private void OnDestroy()
	{
		PopupManager.popupIdCounter--;
	}
	
	private void Initialize()
	{
		Model popupModel = model as Model;
		if (popupModel == null && Application.isEditor) {
			popupModel = new Model();
			popupModel.taskDM = ClientDataModel.current.tasksDM["T0001"];
			// The editor sample marks every requirement as met.
			popupModel.reqFlags = new int[popupModel.taskDM.reqSlots];
		}
		
		for (int i=0; i < popupModel.taskDM.reqSlots; i++) {
			var item = Instantiate(reqPrefab) as TaskChampionRequirementsListItemController;
			prefabContainer.MakeChild(item.transform, draggableCamera.gameObject.layer);
			item.transform.localPosition = prefabHeight * Vector3.up;
			
			int lines = item.Configure(popupModel.taskDM.championReqs[i], popupModel.reqFlags[i], i);
			// Each row takes one separation per line plus one more as a gap, so 3 lines with
			// separation 20 move the next row down by 80.
			prefabHeight -= (lines + 1) * separation;
		}
		
		gameObject.SetForceSide(popupModel.taskDM.forceSide);
	}
}
