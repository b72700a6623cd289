/*
 * Settings popup that shows version, user and environment details and routes its buttons to
 * account, legal, social and scene actions. Labels are filled only once InitializationManager
 * reaches OnlineReady. The legal and data-transfer screens open as sliding modals held in the
 * Modals struct. Several actions close the popup through OnLeftButton before or after their work.
 * Awake and OnDestroy keep PopupManager's popup counter in step with this popup's lifetime.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

/// <summary>
/// Controller for the settings pop up
/// </summary>
public class SettingsPopUpController : PopupController {
	public UILabel appVersionLabel;
	public UILabel dmVersionLabel;
	public UILabel userIdLabel;
	public UILabel userNameLabel;
	public UILabel environmentLabel;

	public Modals modals;

	public GameObject debugButton;
	public GameObject gameCreditsButton;

	#region Initislization and destruction
	protected override void Awake() {
		base.Awake();
		debugButton.SetActive(AppConfig.showDebugButton);

		// Paired with the decrement in OnDestroy. Both must stay so the shared counter returns to
		// its earlier value.
		PopupManager.popupIdCounter++;
    }


	protected override void Start() {
		// Initialize is deferred until the online state, because it reads the user profile and the
		// client data model.
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
		// In the editor with no model, it also asks InitializationManager to go online once boot
		// is ready, so the OnlineReady wait above can complete.
		if(this.model == null && Application.isEditor) {
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
	}

	void OnDestroy() {
		PopupManager.popupIdCounter--;
	}

	void Initialize() {
		appVersionLabel.SetLocalizationParameters(AppConfig.clientVersion);
		dmVersionLabel.SetLocalizationParameters(InitializationManager.instance.dataModelVersion);
		userIdLabel.SetLocalizationParameters(UserProfileManager.instance.userProfile.basicUserData._id);
		userNameLabel.SetLocalizationParameters(UserProfileManager.instance.userProfile.basicUserData.name);
		environmentLabel.SetLocalizationParameters(AppConfig.specName);
		gameCreditsButton.SetActive(ClientDataModel.current.generalConfigDM.enableGameCredits);
	}
	#endregion

	#region click handlers
	public void OnShowLegalInfo() {
		modals.modalsManager.ShowModal(modals.legalModal, false);
	}

	public void OnShowDataTransferInfo() {
		modals.modalsManager.ShowModal(modals.loadUploadGameModal, false);
	}

	public void OnLinkAnotherDeviceButton() {
		LCDController.instance.LinkAccount(null);
	}

	public void OnLoadGameData() {
		string title = AppLocalization.instance.Get("Settings_LoadAccountWarningTitle");
		string message = AppLocalization.instance.Get("Settings_LoadAccountWarningMsg");
		// On confirm, it loads the existing game data and closes this popup only if the load
		// reports no error. No cancel callback is given.
		PopupManager.ShowPopup(PopupDataModel.CancelOk(title, message, () => {
		        LCDController.instance.LoadExistingGameData(result => {
		        	if(!result.error) {
						OnLeftButton();
		        	}
		        });
			},
			null, SceneRegistry.GenericPopUpScene)
		);
	}

	public override void OnLeftButton() {
		if(this.modals.modalsManager.isAnyModalActive) {
			// Hide the modal and execute the onLeftButton once the modals are hide.
			this.modals.modalsManager.HideEverythingWithDelay(() => { base.OnLeftButton(); });
		}

		base.OnLeftButton();
	}

	public void OnConnectWithFacebookButton() {
		StartCoroutine(WaitForSyncSocialAccountToFinish());
	}

	IEnumerator WaitForSyncSocialAccountToFinish() {
		AsyncResult<string> result = FacebookManager.instance.SyncSocialAccount(true);
		// Waits for the Facebook sync to finish. It then closes the popup only if the sync
		// succeeded and a linked account was just loaded.
		yield return StartCoroutine(result.WaitForCompletition());
		if(!result.error && UserProfileManager.instance.userJustLoadedLinkedAccount) {
			OnLeftButton();
		}
	}

	public void OnDebugButton() {
		OnLeftButton();
		SceneTransitionManager.PushToScene(SceneRegistry.DebugScene);
	}

	public void OnTermsOfUseButton() {
		Application.OpenURL(ClientDataModel.current.generalConfigDM.termsOfUseURL);
	}

	public void OnPrivacyPolicyButton() {
		Application.OpenURL(ClientDataModel.current.generalConfigDM.privacyPolicyURL);
	}

	public void OnSupportButton() {
		Application.OpenURL(ClientDataModel.current.generalConfigDM.supportURL);
	}

	public void OnCreditsButton() {
		OnLeftButton();
		SceneTransitionManager.PushToScene(SceneRegistry.AlvaLorScene);
	}

	#endregion

	#region modals
	/// <summary>
	/// Serializable, so its references can be set together in the Inspector.
	/// </summary>
	[System.Serializable]
	public struct Modals {
		public SlidingModalsManager modalsManager;
		public AnimatedSlideWithOffset legalModal;
		public AnimatedSlideWithOffset loadUploadGameModal;
	}
	#endregion
}
