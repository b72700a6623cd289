/*
 * Controller for a Facebook login prompt popup. On start it reads a view counter from ANALYTICS
 * storage, increments it and saves it, and every button action is reported along with that count.
 * Login waits for Facebook initialization, syncs the social account and confirms the parent popup
 * on success, while closing reports a "play" action and takes the parent's left-button path.
 */
using System.Collections;
using UnityEngine;
using I2.Loc;
public class SecondLoginPopUpController : MonoBehaviour
{
    private const string FB_SCREEN_TIMES_SEEN = "FB_TIMES_SEEN";
    /// <summary>
    /// Guards against starting a second login coroutine from repeated clicks.
    /// </summary>
    bool loginLock = false;
    PopupController parentPopUpController;
    int timesSeen;

    private void Start()
    {
        parentPopUpController = gameObject.GetComponentInParent<PopupController>();
        KeyValueStorage storage = KeyValueStorage.Instance(KeyValueStorage.Storage.ANALYTICS);
        timesSeen = storage.GetValue<int>(FB_SCREEN_TIMES_SEEN, 0);
        // Pre-increment: a stored 2 becomes 3, and 3 is both saved and reported for this showing.
        storage.SetValueAsync(FB_SCREEN_TIMES_SEEN, ++timesSeen);
    }

    public void LoginWithFB()
    {
        Log.Debug("LoginPopUpController.LoginWithFB .. loginLock {0}", loginLock);
        if (loginLock)
        {
            return;
        }
        Reporting.FBLoginScreen(Reporting.FBLoginAction.FBLOGIN, timesSeen);
        StartCoroutine(LoginWithFBCoroutine());
    }
    public void ClosePopUpButton()
    {
        Reporting.FBLoginScreen(Reporting.FBLoginAction.PLAY, timesSeen);
        parentPopUpController.OnLeftButton();
    }

    private void RecallLoginPopUpScene()
    {
        LoadingPopupManager.CloseLoadingPopupWithFadeIn();
        PopupManager.ShowPopup(PopupDataModel.EmptyModel(SceneRegistry.LoginPopUpScene));
    }

    IEnumerator LoginWithFBCoroutine()
    {
        loginLock = true;
        // Polls once per frame until Facebook initialization has finished.
        while (!Singleton<InitializationManager>.instance.fbInitialized)
        {
            yield return null;
        }

        // The callback's argument is a bool error flag; only a successful sync confirms the parent
        // popup.
        Singleton<FacebookManager>.instance.SyncSocialAccount(false, error =>
        {
            if (!error)
            {
                parentPopUpController.OnRightButton();                
            }
        });
        loginLock = false;
    }

    public void ShowFacebookConnectMoreInfoPopUp()
    {
        Reporting.FBLoginScreen(Reporting.FBLoginAction.INFO, timesSeen);
        Singleton<FacebookManager>.instance.SyncSocialAccount(true, error =>
        {
            if (!error)
            {
                parentPopUpController.OnRightButton();
            }
        });
    }

    public void OnTermsOfUseButton()
    {
        // Both buttons open Mobage customer relation pages, selected by a string key.
        Mobage.SocialService.openCustomerRelationPage("TERMS_AND_USE");
    }

    public void OnPrivacyPolicyButton()
    {
        Mobage.SocialService.openCustomerRelationPage("PRIVACY_POLICY");
    }

    private void PersistMobageLogin()
    {
        KeyValueStorage storage = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES);
        storage.SetValueAsync(SplashSceneController.LOGGED_WITH_MOBAGE, true);
    }
}
