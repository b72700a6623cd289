/*
 * Popup showing a world's name, description and map. Start schedules Initialize for the
 * online-ready state and, in the editor with no model, also starts going online once boot is
 * ready. Initialize falls back to a world with a fixed id in the editor.
 */
using UnityEngine;

public class StageSelectionInfoPopupController : PopupController 
{
	public PrefabProxy mapProxy;

	public class Model : PopupDataModel 
	{
		public WorldDM worldDM;
	}

	protected override void Start()
	{
		InitializationManager.instance.ExecuteOnState (InitializationManager.State.OnlineReady, Initialize);
		if (this.model == null && Application.isEditor) 
		{
			InitializationManager.instance.ExecuteOnState (
				InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
	}

	private void Initialize()
	{
		var linkedModel = this.model as Model;
		if (linkedModel == null && Application.isEditor) 
		{
			linkedModel = new Model ();
			linkedModel.worldDM = ClientDataModel.current.worldsDM ["C01W02"];
		}

		title.text = linkedModel.worldDM.name;
		message.text = linkedModel.worldDM.description;
		StartCoroutine (mapProxy.ChangeAssetCoroutine (
			linkedModel.worldDM.mapAssetName, linkedModel.worldDM.mapBundle, mapProxy.gameObject.layer));
	}
}
