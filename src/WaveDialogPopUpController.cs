/*
 * Shows a champion's multi-line wave dialog. Start loads the portrait, title and sound and shows
 * the first text. Each right press advances one text while the animator is idle. After the last
 * text it plays the hide animation and closes once the hidden state is reached. Without a model,
 * Start does nothing.
 */
using UnityEngine;
using System.Collections;

public class WaveDialogPopUpController : PopupController {

	public PrefabProxy portraitProxy;
	public Animator animator;
	public string animatorTrigger;
	public string animatorIdleState;
	public string animatorHiddenState;

	Model popupModel;
	int textCount;

	protected override void Start () {

		popupModel = model as Model;

		if(popupModel == null) {
			return;
		}
		
		var champion = popupModel.dialogDM.championDM;

		if(champion != null) {
			StartCoroutine(portraitProxy.ChangeAssetCoroutine(champion.metaGameAsset, champion.metaGameBundleId));
		}

		title.text = champion == null ? string.Empty : champion.name;



		textCount = 0;

		UpdateText();

		GeneralSoundDM soundDM = ClientDataModel.current.generalSoundsDM.TryGetValue(popupModel.dialogDM.soundId);

		if(soundDM != null) {
			AudioFactory.instance.LoadAndPLayAudio(new SoundAssetDM() {
				soundAssetName = soundDM.assetName,
				soundAssetBundleId = soundDM.bundleId 
			});
		}

		if(champion != null) {
			gameObject.SetForceSide(champion.forceSide);
		}
	}

	void UpdateText() {
		message.text = AppLocalization.instance.Get(popupModel.dialogDM.localizationTexts[textCount]);
	}
	

	
	public override void OnRightButton() {
		
		// Presses during any non-idle animator state are ignored, so the text cannot advance
		// mid-transition.
		if(!animator.GetCurrentAnimatorStateInfo(0).IsName(animatorIdleState)) {
			return;
		}

		textCount++;

		if(popupModel != null && textCount < popupModel.dialogDM.localizationTexts.Length) {
			UpdateText();
		} else {
			StartCoroutine(HidingAnimation());
		}
	}

	IEnumerator HidingAnimation() {
		animator.SetTrigger(animatorTrigger);
		
		while(!animator.GetCurrentAnimatorStateInfo(0).IsName(animatorHiddenState)) {
			yield return null;
		}
		
		base.OnRightButton();
	}

	/// <summary>
	/// Back closes straight away through the base right action and skips the hide animation.
	/// </summary>
	public override void OnBackButton ()
	{
		base.OnRightButton();
	}
	
	public class Model : PopupDataModel {
		public WaveDialogDM dialogDM;
	}
}
