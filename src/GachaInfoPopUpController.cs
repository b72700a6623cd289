/*
 * Shows an offer's full-info asset. Start raises the shared popup counter, which OnDestroy lowers
 * again, puts the proxy camera two depth steps above this popup's camera, and loads the asset only
 * when a Model is present.
 */
using UnityEngine;
using System.Collections;

public class GachaInfoPopUpController : PopupController
{
	new public class Model : PopupDataModel
	{
		public GachaOfferDM gachaDM;
	}
	
	Model popupModel;
	
	public PrefabProxy prefabProxy;
	public Camera proxyCamera;
	
	protected override void Start()
	{
		PopupManager.popupIdCounter++;
		
		proxyCamera.depth = base.camera.depth + 2;
		
		popupModel = PopupManager.CurrentPopupDM as Model;
		if (popupModel != null)
			StartCoroutine(ChangeProxy());
	}
	
	void OnDestroy()
	{
		PopupManager.popupIdCounter--;
	}
	
	IEnumerator ChangeProxy()
	{
		yield return StartCoroutine(prefabProxy.ChangeAssetCoroutine(popupModel.gachaDM.fullInfoAssetName, popupModel.gachaDM.infoBundle));
	}
}
