/*
 * Runs a name-choice popup. Start defers setup until the session is online and prefills the label
 * from the profile or with a localized placeholder. Confirming disables the OK button and input,
 * validates the trimmed label text locally, then sends the name through SessionManager. Any local
 * or server error shows an error popup whose OK re-enables the controls. Success shows a welcome
 * popup whose OK ends the tutorial, destroys this popup and marks the tutorial done.
 */
using BridaFen.Common.Singleton;
using System;
using UnityEngine;

public class ChangeNamePopUpController : PopupController
{
	public UILabel nameLabel;
	public UIInput textInput;
    public GameObject okButton;

    /// <summary>
    /// Initialize reads the user profile, so it waits for OnlineReady. In the editor with no popup
    /// model, it also calls GoOnline once boot is ready so that OnlineReady can be reached.
    /// </summary>
    protected override void Start()
    {
        InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

        if (model == null && Application.isEditor)
        {
            InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }
    }

    private void Initialize()
    {
        var userProfile = UserProfileManager.instance.userProfile;

        if (userProfile.IsLoggedWithFacebook == true)
        {
            // Facebook users get the first word of their account name. Others see the localized
            // placeholder, which CheckName rejects.
            this.nameLabel.text = TrimmedName(userProfile.basicUserData.name);
        }
        else
        {
            this.nameLabel.text = AppLocalization.instance.Get("ChangeName_ChooseName");
        }
    }

    /// <summary>
    /// Splitting on spaces keeps the first word, so "Ann Lee" becomes "Ann".
    /// </summary>
    private string TrimmedName(string originName)
    {
        var words = originName.Split(' ');
        return words.Length > 0 ? words[0] : originName;
    }
	
	/// <summary>
	/// Entry point for the UI, equivalent to pressing the right button.
	/// </summary>
	public void OnChangeName()
	{
		OnRightButton();		
	}



    public override void OnLeftButton()
    {
    }

    public override void OnRightButton()
    {
        // The controls stay disabled through the validation and server round trip. Only the error
        // popup re-enables them.
        this.okButton.SetActive(value: false);
        this.textInput.enabled = false;
        this.CheckName(delegate(ErrorCode errorCode)
        {
            if (errorCode != ErrorCode.None)
            {
                this.ShowErrorPop(errorCode);
            }
            else
            {
                // Server-side failures, such as a profanity code, go to the same error popup as
                // the local checks.
                SessionManager.instance.ChangeName(this.nameLabel.text, delegate(Error error, DefaultResponse response)
                {
                    if (error != null)
                    {
                        this.ShowErrorPop(error.code);
                    }
                    else
                    {
                        this.ShowWelcomePopUp();
                    }
                });
            }
        });
    }

    private void CheckName(Action<ErrorCode> cb)
    {
        // Validation runs on trimmed text, so input of only spaces becomes empty and fails the
        // length check.
        string text = (this.nameLabel.text == null) ? string.Empty : this.nameLabel.text.Trim();
        if (string.IsNullOrEmpty(text))
        {
            cb(ErrorCode.IncorrectNameLength);
        }
        else if (string.Compare(text, AppLocalization.instance.Get("ChangeName_ChooseName")) == 0)
        {
            cb(ErrorCode.IncorrectName);
        }
        else if (text.Length < ClientDataModel.current.generalConfigDM.minNameLength)
        {
            cb(ErrorCode.IncorrectNameLength);
        }
        else if (ClientDataModel.current.generalConfigDM.maxNameLength < text.Length)
        {
            cb(ErrorCode.IncorrectNameLength);
        }
        else
        {
            cb(ErrorCode.None);
        }
    }

    private void ShowWelcomePopUp()
    {
        UserProfile userProfile = UserProfileManager.instance.userProfile;
        string title = AppLocalization.instance.Get("ChangeNameWelcome_Title");
        string msg = string.Format(AppLocalization.instance.Get("ChangeNameWelcome_Msg"), userProfile.basicUserData.name);
        // The OK callback shows the OK button while EndTutorial runs. Its response then hides the
        // button, destroys this popup and sets the tutorial step to done.
        PopupManager.ShowPopup(PopupDataModel.Ok(title, msg, delegate
        {
            this.okButton.SetActive(true);
            SessionManager.instance.EndTutorial(delegate(DefaultResponse resp)
            {
                this.okButton.SetActive(false);
                PopupManager.DestroyPopup(this.model);
                TutorialState.SetTutorialState(TutorialState.Step.TutorialDone);
            });
        }, SceneRegistry.GenericPopUpScene));
    }

    private void ShowErrorPop(ErrorCode errCode)
    {
        string title = AppLocalization.instance.Get("ChangeNameInvalid_Title");
        string msg = string.Empty;
        // Any code not listed falls back to the generic error message.
        switch (errCode)
        {
        case ErrorCode.IncorrectNameLength:
            msg = AppLocalization.instance.Get("ChangeNameInvalidLength_Msg");
            break;
        case ErrorCode.IncorrectName:
            msg = AppLocalization.instance.Get("ChangeNameInvalidCharacters_Msg");
            break;
        case ErrorCode.Profanity:
            msg = AppLocalization.instance.Get("ChangeNameProfanity_Msg");
            break;
        default:
            msg = AppLocalization.instance.Get("ChangeNameError_Msg");
            break;
        }
        // Re-enabling the OK button and input lets the player correct the name and try again.
        PopupManager.ShowPopup(PopupDataModel.Ok(title, msg, delegate
        {
            this.okButton.SetActive(true);
            this.textInput.enabled = true;
        }, SceneRegistry.GenericPopUpScene));
    }
}
