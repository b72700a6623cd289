/*
 * Connects the game to the LCD SDK's session lifecycle. On Awake, the singleton registers itself
 * as the SDK's event handler and then follows session state through SDK callbacks. OnSessionUpdate
 * marks the token valid and the controller initialized, which turns on pause/resume forwarding.
 * OnSessionError resumes the SDK for up to three consecutive errors before offering a
 * quit-or-retry popup. WaitForValidToken checks the token's expiry locally and waits for a fresh
 * session update, while account link, load, delink and undelink calls go to the SDK's current
 * user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using LCD;
using LCD.User;
using UnityEngine;

public class LCDController : Singleton<LCDController>, LCDSDK.EventHandler
{
    /// <summary>
    /// Consecutive session errors answered by a silent resume; reset to 0 by a session update or
    /// the popup's Retry button.
    /// </summary>
    private int retries;
    /// <summary>
    /// Set only by OnSessionUpdate, so pause/resume events before the first session are not passed
    /// to the SDK.
    /// </summary>
    private bool initialized;
    private int loadingPopupId;
    /// <summary>
    /// Session errors raised while one of these scenes is current are ignored, with no retry and no
    /// popup.
    /// </summary>
    private readonly List<SceneRegistry> dontShowErrorScenes = new List<SceneRegistry>() { SceneRegistry.WebViewScene };
    /// <summary>
    /// Cleared by WaitForValidToken when a refresh is needed and set again by OnSessionUpdate,
    /// which ends that coroutine's wait.
    /// </summary>
    public bool lcdTokenValid;
    
    #region properties

    public string AccessToken
    {
        get { return LCDSDK.GetAccessToken(); }
    }

    #endregion

    #region MonoBehaviour

    void Awake()
    {
        Log.Info("LCDController.Awake");
        LCDSDK.Init(this);
    }
    
    void Start()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!initialized) return;
        
        if (pauseStatus)
        {
            LCDSDK.Pause();
        }
        else
        {
            LCDSDK.Resume();
        }
    }

    #endregion

    #region LCDSDK.EventHandler

    public void OnRemoteMessage(string message, string extra)
    {
        Log.Info("LCDController.OnRemoteMessage message : " + message + " | extra " + extra);
    }

    public void OnSDKWebViewProcess(LCDSDK.SDKWebViewProcess process)
    {
        Log.Info("LCDController.OnSDKWebViewProcess: process {0}", process);
        // Without an access token, web view progress does not show or hide the loading popup.
        if (AccessToken == null) return;
        
        if (process == LCDSDK.SDKWebViewProcess.START)
        {
            ShowLoading();
        }
        else if (process == LCDSDK.SDKWebViewProcess.RENEW)
        {
            HideLoading();
        }
    }

    public void OnSessionError(LCDError error)
    {
        Log.Warning("LCDController.OnSessionError : Message: {0}, Code: {1}, Type {2}", error.errorMessage, error.errorCode, error.errorType);
        
        //Do not show this popup if the current scene is one of the list
        if (SceneTransitionManager.CurrentSceneDM != null && dontShowErrorScenes.Contains( SceneTransitionManager.CurrentSceneDM._scene))
        {
            return;
        }
        
        // Example: the first three consecutive errors raise retries to 1, 2 and 3, and each
        // resumes the SDK. The fourth finds retries at 3 and shows the popup, as does any later
        // error until retries is reset.
        if (retries == 3)
        {
            var errorHeader = "NETWORK ERROR";
            var errorMessage = "Cannot connect, please check your connection or try again later.";

            Log.Error("LCDController + LCD OnSessionError : Message: {0}, Code: {1}, Type {2}", error.errorMessage, error.errorCode, error.errorType);
            PopupManager.ShowPopup(
                PopupDataModel.Full(
                    errorHeader,
                    errorMessage,
                    "Quit",
                    () => { QuitUtility.Quit(); },
                    "Retry",
                    () =>
                    {
                        retries = 0;
                        LCDSDK.Resume();
                    }, false, true, SceneRegistry.GenericPopUpScene, false)
            );
        }
        else
        {
            retries++;
            LCDSDK.Resume();
        }
    }

    public void OnSessionUpdate(string accessToken, LCD.User.User user)
    {
        Log.Info("LCDController.OnSessionUpdate. User: " + user.userId);
        lcdTokenValid = true;
        initialized = true;
        retries = 0;
    }

    #endregion

    #region loading

    private void ShowLoading()
    {
        Log.Info("LCDController.Showloading");
        // The id is kept so HideLoading clears this popup; a second START before RENEW replaces
        // the stored id.
        loadingPopupId = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);
    }
    
    private void HideLoading()
    {
        Log.Info("LCDController.HideLoading");
        LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
    }

    #endregion

    public void LinkAccount(Action<AsyncResult<string>> cb)
    {
        AsyncResult<string> asyncResult = new AsyncResult<string>();

        LCDSDK.GetCurrentUser()
                .LinkAccount(result =>
                {
                    if (result != null && result.errorType == LCDError.ErrorType.CANCEL)
                        Log.Warning("link account canceled by user request");

                    // Any non-null result counts as an error, including a user cancel; on success
                    // value stays null.
                    asyncResult.error = result != null;
                    if (asyncResult.error)
                    {
                        asyncResult.value = result.errorMessage;
                    }

                    if (cb != null)
                    {
                        cb.Invoke(asyncResult);
                    }
                });
    }

    public void LoadExistingGameData(Action<AsyncResult<string>> cb)
    {
        AsyncResult<string> toReturn = new AsyncResult<string>();
        
        LCDSDK.GetCurrentUser()
                .LoadAccount((newUserId, oldUserId, error) =>
                {
                    // The error value combines type and message as "type-message".
                    if (error != null)
                    {
                        toReturn.error = true;
                        toReturn.value = string.Format("{0}-{1}", error.errorType, error.errorMessage);
                    }
                    else
                    {
                        // Matching ids mean the user stayed on the current account, which is
                        // reported to the caller as an error.
                        if (newUserId.Equals(oldUserId))
                        {
                            toReturn.error = true;
                            toReturn.value = string.Format("user rejected to load an existing account. UserId: {0}", oldUserId);
                        }
                        else
                        {
                            Log.Debug("New account Loaded. newId: {0}, oldId: {1}", newUserId, oldUserId);
                            toReturn.value = newUserId.ToString();
                            // The flag is set before the splash scene is pushed, so the restarted
                            // flow can see that a linked account was just loaded.
                            UserProfileManager.instance.userJustLoadedLinkedAccount = true;
                            SceneTransitionManager.PushToScene(SceneRegistry.SplashScene);
                        }
                    }
                    // cb is invoked without a null check, so callers must pass one.
                    cb.Invoke(toReturn);
                });
    }

    private bool IsLCDTokenExpired()
    {
        if (string.IsNullOrEmpty(AccessToken)) return true;
        // A token with fewer than three dot-separated parts is treated as expired; the second part
        // is the base64url payload.
        var tokenSplit = AccessToken.Split('.');
        if (tokenSplit == null || tokenSplit.Length < 3)
        {
            Log.Warning("LCDController.Token Expired, token is not valid");
            return true;
        }
        
        var jsonPayload = HashUtility.Base64UrlDecode(tokenSplit[1]);
        if (string.IsNullOrEmpty(jsonPayload))
        {
            Log.Warning("LCDController. Could not decode token");
            return true;
        }
        
        var jsonData = LitJson.JsonMapper.ToObject(jsonPayload);
        var tokenExpiresAt = (int)jsonData["exp"];
        // exp is in seconds and ServerTs in milliseconds, and the token counts as expired 10
        // seconds early. Example: exp 1000 and ServerTs 990500 give 990 <= 990, so it is expired.
        var isExpired = tokenExpiresAt - 10 <= TimeUtility.ServerTs / 1000;
        if (isExpired)
        {
            Log.Warning("LCDController, token expired, currentTs: {0}, expTs: {1}", TimeUtility.ServerTs, tokenExpiresAt);
        }
        return isExpired ;
    }

    public IEnumerator WaitForValidToken()
    {
        // Resuming the SDK prompts a session refresh. The loop then yields one frame at a time,
        // with no timeout, until OnSessionUpdate sets lcdTokenValid.
        if (IsLCDTokenExpired() || !lcdTokenValid)
        {
            lcdTokenValid = false;
            LCDSDK.Resume();
        }
        while (!lcdTokenValid)
        {
            yield return null;
        }
    }

    public void DelinkAccount(LCD.User.User.DelinkAccountCallback cb)
    {
        // The callback is passed straight to the SDK's current user; UnDelinkAccount below works
        // the same way.
        LCDSDK.GetCurrentUser().DelinkAccount(cb);
    }

    public void UnDelinkAccount(LCD.User.User.DelinkAccountCallback cb)
    {
        LCDSDK.GetCurrentUser().UnDelinkAccount(cb);
    }
}
