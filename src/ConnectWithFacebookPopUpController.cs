using UnityEngine;

public class ConnectWithFacebookPopUpController : PopupController
{
	public class Model : PopupDataModel
	{
		public SceneRegistry previousScene;
	}

	public PrefabProxy dynamicContentRoot;
	public string generalAssetId;

	protected Model popupModel;

	/// <summary>
	/// The model is cast before the content-root check, so the buttons can report without a content
	/// root. A missing asset definition leaves the popup without dynamic content.
	/// </summary>
	protected override void Start()
	{
		popupModel = model as Model;

		if (dynamicContentRoot == null)
		{
			return;
		}

		AssetScreenDM assetDef = ClientDataModel.current.generalAssetsDM.TryGetValue(generalAssetId);

		if (assetDef == null)
		{
			return;
		}

		StartCoroutine(dynamicContentRoot.ChangeAssetCoroutine(assetDef.assetName, assetDef.bundleId, dynamicContentRoot.gameObject.layer));
	}

	/// <summary>
	/// Both buttons report the player's choice together with the originating scene before the base
	/// popup handling runs.
	/// </summary>
	public override void OnLeftButton()
	{
		Reporting.FBUpSell(popupModel.previousScene, Reporting.FBAction.CLOSE);
		base.OnLeftButton();
	}

	public override void OnRightButton()
	{
		Reporting.FBUpSell(popupModel.previousScene, Reporting.FBAction.CONNECT);
		base.OnRightButton();
	}
}
