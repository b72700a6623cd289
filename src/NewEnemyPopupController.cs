/*
 * Popup that introduces an enemy: Start fills the labels from the EnemyDM in its model and loads
 * that enemy into a character preview that ignores taps. AdjustCameraAndPosition places each popup
 * by its model id and scales the overlay to the screen. The left button destroys the 3D scene,
 * resumes mission time and removes the popup.
 */
using UnityEngine;

public class NewEnemyPopupController : PopupController
{
	public UILabel		nameLabel;
	public UILabel		descriptionLabel;	
	public UILabel		description2Label;	
	public CharacterPreviewer	characterPreviewer;
	public Camera			UIcamera;
	public GameObject		scene3DContainer;


	public UITexture	overlayTexture;

	private Model enemyPopUpModel;

	public class Model : PopupDataModel
	{
		public EnemyDM enemyDM;
	}

	protected override void Start()
	{
		enemyPopUpModel = model as Model;
		
		nameLabel.text = enemyPopUpModel.enemyDM.name;
		descriptionLabel.text = enemyPopUpModel.enemyDM.description;
		description2Label.text = enemyPopUpModel.enemyDM.description_2;
		
		characterPreviewer.shouldReactToTap = false;
		characterPreviewer.SetCharacterCameraRect();
		StartCoroutine( characterPreviewer.ChangeAsset( this.enemyPopUpModel.enemyDM ));
	}

	protected override void AdjustCameraAndPosition()
	{
		// Each popup id gets its own camera depth and a 1000-unit horizontal slot, e.g. id 2 moves
		// by x+2000, y-1000, z-2 from its current position.
		UIcamera.depth = model.id + cameraDepthDelta;
		transform.AddLocalPosition(new Vector3(model.id *1000, -1000, -model.id));

		Resize();
	}

	private void Resize()
	{
		// Integer pixel sizes are divided as floats, e.g. 1920/1080 gives about 1.78 rather than 1.
		float aspectRatioMultiplier = Mathf.Max( (float)UIcamera.pixelWidth/UIcamera.pixelHeight , 1f );
		// Only the longer screen axis is stretched: landscape 1920x1080 gives about (1.78, 1, 1),
		// portrait 1080x1920 gives about (1, 1.78, 1).
		float inverseAspectRatioMultiplier = Mathf.Max( (float)UIcamera.pixelHeight/UIcamera.pixelWidth , 1f );
		this.overlayTexture.transform.localScale = new Vector3( aspectRatioMultiplier , inverseAspectRatioMultiplier , 1);
	}

	public override void OnLeftButton()
	{
		Destroy (scene3DContainer);
		Singleton<MiniGameRealTime>.instance.ResumeTime();
		PopupManager.DestroyPopup(this.enemyPopUpModel);
	}
}
