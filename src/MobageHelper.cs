/*
 * Lazily created singleton that wraps the Mobage SDK. Start initializes the SDK from AppConfig
 * values and then registers the notification listeners. Login requests go to
 * SocialService.executeLoginWithParams with a single LOGIN_TYPE parameter, and GenericCallback
 * turns the result into the caller's status while updating the loggedIn flag. An SDK logout
 * notification cancels the pending work queues, shows a popup, deletes the app's stored files and
 * quits.
 */
using System;
using System.Collections.Generic;

using Mobage;

/**
	Helper class for interaction with Mobage APIs.
	The Instance object is a singleton that is created when first accessed.
	A "using Mobage" declaration is needed where the API is used.
*/

public class MobageHelper
{
    public enum LoginType
    {
        facebook,
        guest,
        mobage,
        establish_session
    }

	private static MobageHelper _instance;
	
	private bool loggedIn;
	private User currentUser;
	/// <summary>
	/// Holds the id of the loading popup shown while the SDK UI is visible, so the hide
	/// notification can clear it.
	/// </summary>
	private int loadingPopUpId;

	private MobageHelper()
	{
		loggedIn = false;		
	}
	
	/** 
		Perform the standard initialization, based on SceneConfig values
		followed by setting up listener for error events
	*/
	public void Start()
	{
        InitializeMobage();        
		InitializeNotificationListeners();
	}
	
	/**
		Singleton accessor
	*/	
	public static MobageHelper Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MobageHelper();
			}
			
			return _instance;
		}
	}

    public void ExecuteLogin(LoginType loginType, System.Action<CancelableAPIStatus> callback)
    {
        // The mobage and guest types send their enum name, such as "guest", as LOGIN_TYPE.
        // Facebook goes through its own method, and establish_session is handled by
        // ReestablishSession; passing it here does nothing and never calls the callback.
        if (loginType == LoginType.mobage || loginType == LoginType.guest)
        {
            this.ExecuteMobageLogin(loginType.ToString(), GenericCallback(callback, loginType));
        }
        else if (loginType == LoginType.facebook)
        {
            this.LogIntoMobageWithFacebook(callback);
        }
    }

    private void LogIntoMobageWithFacebook(System.Action<CancelableAPIStatus> callback)
	{ 		
		List<string> keysList = new List<string>();
		List<string> valuesList = new List<string>();
		
		keysList.Add("LOGIN_TYPE");
		valuesList.Add("facebook");
	
		Log.Info ("MobageHelper.LogIntoMobageWithFacebook");
		
		//execute the mobage login
		SocialService.executeLoginWithParams(keysList, valuesList, GenericCallback(callback, LoginType.facebook));
	}

    private void ExecuteMobageLogin(string loginType, SocialService.executeLoginWithParams_onCompleteCallback callback)
    {
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();

        keysList.Add("LOGIN_TYPE");
        valuesList.Add(loginType);

        SocialService.executeLoginWithParams(keysList, valuesList, callback);
    }

    private SocialService.executeLoginWithParams_onCompleteCallback GenericCallback(System.Action<CancelableAPIStatus> callback, LoginType type)
    {
        // An error reports to the caller without touching loggedIn, a cancel clears it, and a
        // success sets it. Any other status is not forwarded.
        return ((status, error) =>
        {
            switch (status)
            {
                case CancelableAPIStatus.CancelableAPIStatusError:
                    Log.Info("MobageHelper.GenericCallback. Type {0}  Error: {1}, {2}", type.ToString(), error.code, error.localizedDescription);
                    callback.Invoke(CancelableAPIStatus.CancelableAPIStatusError);
                    break;
                case CancelableAPIStatus.CancelableAPIStatusCancel:
                    Log.Info("MobageHelper.GenericCallback. Type {0} .. Cancel", type.ToString());
                    loggedIn = false;
                    callback.Invoke(CancelableAPIStatus.CancelableAPIStatusCancel);
                    break;
                case CancelableAPIStatus.CancelableAPIStatusSuccess:
                    Log.Info("MobageHelper.GenericCallback. Type {0} .. Success .. trying to collect user info", type.ToString());
                    loggedIn = true;
                    callback.Invoke(CancelableAPIStatus.CancelableAPIStatusSuccess);
                    break;

            }

        });

    }

    public void ReestablishSession(System.Action<CancelableAPIStatus> callback)
    {
        // Sends "establish_session" as the login type, so a session is restored through the same
        // login call and callback path.
        this.ExecuteMobageLogin(LoginType.establish_session.ToString(), GenericCallback(callback, LoginType.establish_session));
    }

	private void CollectUserInfo(System.Action<Mobage.Error> callback)
	{
		// The returned user is stored whatever the status, and the SDK error object is passed to
		// the callback unchanged.
		People.getCurrentUser((status, error, cUser) => {
			string errorString = error == null ? "null" : "code :" + error.code + ", description: " + error.localizedDescription;
			Log.Info("MobageHelper.CollectUserInfo.getCurrentUser callback status: {0}, error: {1}", status.ToString(), errorString);
            currentUser = cUser;
			callback(error);
		});
	}

    public User CurrentUser
    {
        get { return currentUser; }
    }

	private void InitializeMobage ()
	{
		Mobage.Mobage.initializeMobageWithStandardParameters (
			AppConfig.mobageServerEnvironment,
			AppConfig.appId,
			AppConfig.clientVersion,
			AppConfig.oauthKey,
			AppConfig.oauthKeySecret);
    }
	
	private void InitializeNotificationListeners()
	{
        // Login notifications are only logged; login state is tracked through GenericCallback
        // instead.
        Auth.UserLogin += notification =>
		{
			Log.Info("UserLogin notification delegate called");
		};
		
		Auth.UserLogout += MobageLogoutNotification;
        
        Mobage.Mobage.MobageUIVisible += notification =>
        {
            // A small loading popup is shown while SDK UI is visible only if a faded loading popup
            // is already playing. Any other notification, including the hide, clears the stored
            // popup id.
            if (notification.visible && LoadingPopupManager.playingLoadingPopUpWithFade)
            {
                loadingPopUpId = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);
            }
            else
            {
                LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);
            }
            
        };
	}

	/**
		Mobage SDK user logout notification delegate
	*/
	private void MobageLogoutNotification(Auth.UserLogoutNotification notification)
	{
		Log.Info("MobageHelper.UserLogout notification delegate called");
        Reporting.Logout();

        //Discard any async request that was made
        WorkQueue.Do(() => {
            return null;
        },(response) => {
            Singleton<WorkQueue>.instance.CancelAll();
            Singleton<NetworkQueue>.instance.CancelAll();
            Singleton<AssetBundleQueue>.instance.CancelAll();

            string title = Singleton<AppLocalization>.instance.Get("Logout_Title");
            string message = Singleton<AppLocalization>.instance.Get("Logout_Msg");


            PopupManager.ShowPopup(PopupDataModel.Ok(title, message, () =>
            {
                // On OK, every top-level file in persistentDataPath is deleted, with each failure
                // ignored, and then the app quits; subdirectories are left untouched.
                string[] files = System.IO.Directory.GetFiles(UnityEngine.Application.persistentDataPath);
                foreach (string file in files)
                {
                    try { System.IO.File.Delete(file); }
                    catch { }
                }
                QuitUtility.Quit();
            }, SceneRegistry.PopUpScene));
        });
    }
	
	/**
		Flag indicating current logged in state
	*/
	public bool LoggedIn
	{
		get 
		{
			return loggedIn;
		}
	}
}
