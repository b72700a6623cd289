using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using BridaFen.ABM;


/// <summary>
/// This Manager is used to initialize all the managers which manages the data & the game.
/// All the managers are singletons and available anywhere in game but not at scene start, Awake().
/// </summary>
public class InitializationManager : Singleton<InitializationManager>
{
	/// <summary>
	/// The potential values of the CurrentStartupStep
	/// </summary>
	public enum StartupStep
	{
		/// <summary>
		/// Only UnbundleDataModel is given a value; the rest count up from 0 in the order written,
		/// so reordering members changes their numbers.
		/// </summary>
		UnbundleDataModel = 0,
		ConnectDataModel,
		UncacheUserProfile,
		RequestToken,
		UpdateDataModel,
		AuthorizeToken,
		Login,
		OfflineTutorial,
		Done
	}
	
	
	/// <summary>
	/// Applied once in Awake through Application.targetFrameRate.
	/// </summary>
	private const int TARGET_FRAME_RATE = 60;


	private Dictionary<SceneTransition.TransitionType, SceneTransition.Transition> transitions = new Dictionary<SceneTransition.TransitionType, SceneTransition.Transition>();
	
	/// <summary>
	/// Called every time the state is changed.
	/// </summary>
	public delegate void StateChangedHandler (State currentState);
	/// <summary>
	/// Backing delegate for StateChanged; OnStateChanged invokes it after currentState has been
	/// updated.
	/// </summary>
	private event StateChangedHandler stateChanged;
	public event StateChangedHandler StateChanged
	{
		add
		{
			stateChanged += value;
			// A new subscriber is called at once with the current state, so it never misses a
			// state that has already been reached. The handler runs inside the add accessor,
			// before += returns.
			value (currentState);
		}
		remove
		{
			stateChanged -= value;
		}
	}

	/// <summary>
	/// All the potential values of the state of applicatin.
	/// </summary>
	public enum State
	{
		/// <summary>
		//Nothing has been initialized right now.
		/// </summary>
		Booting,
        /// <summary>
        /// Offline systems are up.
        /// </summary> 	
		BootReady,
        /// <summary>
        /// Server data is available.
        /// </summary>  	
		OnlineReady
	}

	
	/// <summary>
	/// The State members compare by declaration order, Booting &lt; BootReady &lt; OnlineReady, and
	/// ExecuteOnState relies on that order.
	/// </summary>
	private State currentState = State.Booting;


	/// <summary>
	/// Kept in a static field so the same delegate instance stays referenced after it is attached
	/// to the AppDomain.
	/// </summary>
	private static UnhandledExceptionEventHandler UnhandledExceptionCB;


    /// <summary>
    /// This can be used to find out the current state of the game after the initialization
    /// </summary>
    public State CurrentState
    {
        get { return currentState; }
    }


	public static string persistentDataPath;
	public static string streamingAssetsPath;

	public int dataModelVersion = 0;
	public string dataModelHash;
	public string dataModelAssetUrl;

	/// <summary>
	/// Invoked when `DataModel` updated and needs to be unbundled
	/// </summary>
	public delegate void DataModelUpdatedHandler();

	/// <summary>
	/// Updated occurs when `DataModel` updated and needs to be unbundled
	/// </summary>
	public event DataModelUpdatedHandler DataModelUpdated;


	/// <summary>
	/// Other managers read the paths and config set here, so this must run before their own
	/// start-up. Awake also starts the boot coroutine, so boot begins with this object.
	/// </summary>
	private void Awake()
	{
		//Any configurations that may be read and used in other managers must be called in "Awake".
		Log.InfoProd("SWTD startup. Enjoy your stay!");
		Log.InfoProd("Version: {0} Date: {1} Hash: {2} Spec: {3}", AppConfig.clientVersion, AppConfig.buildDate, AppConfig.buildHash, AppConfig.specName);
		
		Application.targetFrameRate = TARGET_FRAME_RATE;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Reports with critical:false. The callback calls sender.GetType(), so a null sender would
		// throw inside the handler.
		UnhandledExceptionCB = delegate(System.Object sender, UnhandledExceptionEventArgs e)
		{
			Reporting.Error(String.Format("Unhandled exception thrown from: {0}, Error: {1}", sender.GetType().Name, e.ExceptionObject.ToString()));
		};
		AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionCB;
		
		// Cached in statics so the paths are available from code that cannot call the Unity API.
		persistentDataPath = Application.persistentDataPath;
		streamingAssetsPath = Application.streamingAssetsPath;
		
		StartCoroutine(Orchestrator());
	}

	private void OnStateChanged(State newState)
	{
		Log.Info("InitializationManager: State changed to: {0}", newState.ToString());
		// SessionManager.instance is read even during boot, so it must already exist when the
		// first state change fires.
		Log.Info("SessionManager: State : {0}", SessionManager.instance.connectedState.ToString());
		currentState = newState;
		if (stateChanged != null)
		{
			System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();
			Log.Info("InitializationManager.OnStateChanged: Calling {0} callbacks", newState.ToString());
			// Subscribers always receive the state after currentState has been set, so a callback
			// that reads CurrentState sees the new value.
			stateChanged(currentState);
			Log.Info("InitializationManager.OnStateChanged: {0} callbacks done, took: {1}", newState.ToString(), timer.ElapsedMilliseconds);
		}
	}
	
	IEnumerator Orchestrator()
	{
		Log.Info("InitializationManager.Orchestrator: Starting BootSequence");
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		yield return StartCoroutine(BootSequence());
		Log.Info("InitializationManager.Orchestrator: BootSequence took: " + stopwatch.ElapsedMilliseconds);
	}

	private bool goingOnline;
	public void GoOnline()
	{
		StartCoroutine(GoOnlineCoroutine());
	}
	public void DisableGoingOnline()
	{
		goingOnline = false;
	}

	/// <summary>
	/// goingOnline makes a second GoOnline call a no-op until the first one finishes.
	/// DisableGoingOnline clears it early, which lets another run start while the first is still
	/// going.
	/// </summary>
	IEnumerator GoOnlineCoroutine()
	{
		if (goingOnline)
		{
			yield break;
		}
		
		Log.Info("InitializationManager.Orchestrator: Starting OnlineSequence");
		goingOnline = true;
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		yield return StartCoroutine(OnlineSequence());
		Log.Info("InitializationManager.Orchestrator: OnlineSequence took: " + stopwatch.ElapsedMilliseconds);
		
		// The tutorial managers start only after the session is connected and the online data is
		// filled. OnlineReady is raised after them, so its listeners see them initialised.
		TutorialState.Init();
        TutorialHardcodeManager.Init();
        MigrationTutorialHardcodeManager.Init();

        currentState = State.OnlineReady;
        OnStateChanged(State.OnlineReady);
        
		goingOnline = false;
	}
	
	/// <summary>
	/// Waits on a callback-driven unbundle by polling a flag once per frame. A failure is only
	/// logged, and the caller still goes on.
	/// </summary>
	IEnumerator UnbundleDataModelFile()
	{
		string error = null;
		if (DataModelFile.instance.UnbundleNeeded())
		{
			bool done = false;
			DataModelFile.instance.UnbundleDynamic(delegate(string outError) {
				done = true;
				error = outError;
			});
			while(!done)
			{
				yield return null;
			}
			if (!string.IsNullOrEmpty(error))
			{
				Log.Error("Error unbundling dataModel file: " + error);
			}
		}
	}

	public bool fbInitialized = false;
	/// <summary>
	/// Order matters here. The key value store comes first because later steps read from it, and
	/// the queues are created before DataModelConnect, which posts its work on WorkQueue.
	/// </summary>
	IEnumerator BootSequence()
    {
		// Initialize key value store.
		// This needs to be done before accessing any key value store values.
		KeyValueStorage.Init();

		yield return StartCoroutine(CrittercismInit.Init());
		// FB.Init does not block; fbInitialized turns true later, from the callback.
		FB.Init(delegate
		{
			Log.Debug("Facebook Initialization Complete !!!");
			fbInitialized = true;
		});

		// Critical init tasks
		Singleton<MemoryUtilityManager>.Instantiate();
		Singleton<WorkQueue>.Instantiate();
		Singleton<NetworkQueue>.Instantiate();
		Singleton<LowPriorityQueue>.Instantiate();
		Singleton<AchievementUtils>.Instantiate();
        Singleton<LevelUpUtils>.Instantiate();

		// The local data model and localisation are created only after the data model config has
		// been read successfully.
		yield return StartCoroutine (DataModelConnect());

		Singleton<LocalDataModel.LocalDataModelManager>.Instantiate();
		yield return StartCoroutine(LocalDataModel.LocalDataModelManager.instance.LoadLocalData());
		
		//Localization Init
		Singleton<AppLocalization>.Instantiate();

		// Basic init tasks
		Singleton<VibrationManager>.Instantiate();
		Singleton<VfxManager>.Instantiate();
		Singleton<AudioFactory>.Instantiate();
		AssetBundleManager.instance.Init(new SWABConfigurer());
		Singleton<SWTDEventManager>.Instantiate();
		Singleton<LCDController>.Instantiate();
		Singleton<UserProfileUtils>.Instantiate();
		Singleton<ItemLocationManager>.Instantiate();
		
		// Wait until the LCDController has retrieved an access token.
		while(String.IsNullOrEmpty(LCDController.instance.AccessToken))
		{
			yield return null;
		}
		
		currentState = State.BootReady;
		OnStateChanged(State.BootReady);
	}

	/// <summary>
	/// The same coroutine is started again on every successful GoOnline. It first waits, with no
	/// timeout, for the session to be Connected.
	/// </summary>
	IEnumerator OnlineSequence()
	{
		Singleton<UserProfileManager>.instance.Init();
		SessionManager.instance.Connect();

		// Wait until session is connected to open.
		while (SessionManager.instance.connectedState != SessionManager.ConnectedState.Connected)
		{
			yield return null;
		}

        PostTutorialState.Init();

        //Init the task tutorial flow
        TaskTutorialHardcodeManager.Init();

        //Reinistatiating the achievement utils to refresh the achievments as now it is online
        Singleton<AchievementUtils>.Instantiate();
        HardcodedData.fillDataModel();
		Singleton<AssetBundleManager>.instance.StartDownloads();

	    bool isGenuine = true;
        if (Application.genuineCheckAvailable && !Application.genuine)
        {
	        isGenuine = false;
        }        
		
		Log.Info("InitializationManager.OnlineSequence... Application isGenuine: " + isGenuine);

	}

	/// <summary>
	/// Executes a callback immediately if the InitializationManager is in the specified state, otherwise it waits for that state
	/// </summary>
	public void ExecuteOnState(InitializationManager.State state, System.Action cb)
	{
		// Relies on the enum order. Asking for BootReady when the state is OnlineReady runs the
		// callback at once.
		if (state <= currentState)
		{
			cb();
		}
		else
		{
			InitializationManager.StateChangedHandler handler = null;
			// The handler removes itself the first time its state is reached, so cb runs once.
			// Subscribing calls the handler right away, but that call cannot match, because this
			// branch is taken only when state is greater than currentState.
			handler = delegate(InitializationManager.State newState) {
				if (state <= newState)
				{
					StateChanged -= handler;
					cb();
				}
			};
			StateChanged += handler;
		}
	}
	
	/// <summary>
	/// The config is read on WorkQueue, and the coroutine polls the done flag. A flag set on
	/// another thread is read here with no lock.
	/// </summary>
	public IEnumerator DataModelConnect()
	{
		bool done = false;
		bool unbundleRequired = false;
		AccessBase.Error error = null;
		DataModelFile dataModelFile = DataModelFile.instance;
		WorkQueue.Do(delegate {
			ConnectDataModel configThrift;
			error = dataModelFile.ReadThriftDMConfig(out configThrift);
			if (error != null)
			{
				dataModelFile.DiscardDynamic();
				if (error.code == AccessBase.Error.Code.OldVersion)
				{
					// Only OldVersion triggers an unbundle and a recursive retry. If the unbundle
					// fails and OldVersion comes back, it recurses again with no limit.
					unbundleRequired = true;
				}
			}
			else
			{
				dataModelVersion = configThrift.version;
				dataModelHash = configThrift.hash;
				dataModelAssetUrl = configThrift.assetUrl;
			}
			done = true;
		});
		while (!done)
		{
			yield return null;
		}
		
		if (unbundleRequired)
		{
			Log.Warning("DataModel too old, going to unbundle and try again.");
			yield return StartCoroutine(UnbundleDataModelFile());
			
			// Retry, now that we have unbundled.
			yield return StartCoroutine(DataModelConnect());
		}
		else
		{
			if (error != null)
			{
				Log.Error("Error connecting to DataModel. Error: " + error.description);
				Log.Warning("Blocking the main thread forever because of the previous error!");
				// Any other error leaves boot stuck here for good. The coroutine yields every
				// frame, so the frame loop keeps running but boot never reaches BootReady.
				while (true)
				{
					yield return null;
				}
			}
		}
	}
	
	public IEnumerator WaitForOnline()
	{
		while (currentState != State.OnlineReady)
		{
			yield return null;
		}
	}

	/// <summary>
	/// If deserialising fails, done is never set. The coroutine then waits forever, and
	/// DataModelUpdated is not raised.
	/// </summary>
	public IEnumerator DataModelCacheData()
	{
		bool done = false;

		DataModelFile dataModelFile = DataModelFile.instance;
		AccessBase.Error error = null;
		WorkQueue.Do(delegate
		{
			error = dataModelFile.SetLastReadThriftDM();
			if (error != null)
			{
				dataModelFile.DiscardDynamic();
				Log.Error("Error deserializing Thrift data model file. Blocking main thread forever. Error: " + error.description);
			}
			else
			{
				done = true;
			}
		});
		
		while(!done)
		{
			yield return null;
		}

		if(DataModelUpdated != null)
		{
			DataModelUpdated();
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// On pause, caches are released and pending notifications are pushed. On resume, the
			// notifications are cleared.
			MemoryUtility.ReleaseMemoryCache();
			NotificationManager.PushRemainingNotifications();

			if (DisposableSingleton<UIManager>.instance != null)
			{
				DisposableSingleton<UIManager>.instance.OnPauseButton ();
			}
		}
		else
		{
			NotificationManager.ClearAllNotifications();
			if (FB.IsInitialized)
			{
				FB.AppEvents.LogEvent(Facebook.AppEventName.ActivatedApp);
			}
		}
	}

	/// <summary>
	/// Transition state
	/// </summary>

    public void DisableAllTransitions(SceneTransition.TransitionType exceptThisOne = SceneTransition.TransitionType.NULL)
    {
        foreach(KeyValuePair<SceneTransition.TransitionType, SceneTransition.Transition> transition in transitions)
        {
			if (!transition.Key.Equals (exceptThisOne))
			{
				(transition.Value as SceneTransition.ColorTransition).InitFadeOut ();
				Log.Debug("Disabled transition type: {0}", transition.Key.ToString());
			}
		}
	}

	/// <summary>
	/// Transitions are created lazily and cached per type. Any type other than ColorFade or
	/// ScreenShot returns null and is not cached.
	/// </summary>
	public SceneTransition.Transition GetTransition(SceneTransition.TransitionType type)
	{
        if(transitions.ContainsKey(type))
		{
			return transitions[type];
		}

		SceneTransition.Transition transition = null;
		switch (type)
		{
            case SceneTransition.TransitionType.ColorFade:
			{
				transition = Singleton<SceneTransition.TransitionFactory>.instance.CreateColorTransition();
				transitions.Add (type, transition);
				break;
			}

            case SceneTransition.TransitionType.ScreenShot:
			{
				transition = Singleton<SceneTransition.TransitionFactory>.instance.CreateScreenShotTransition();
				transitions.Add (type, transition);
				break;
			}
		}
		return transition;
	}

	public IEnumerator TakeScreenShot(bool initFadeIn = false)
	{
		SceneTransition.ScreenShotTransition transition = GetTransition(SceneTransition.TransitionType.ScreenShot) as SceneTransition.ScreenShotTransition;
		yield return StartCoroutine(transition.TakeScreenShot());
		
		if(initFadeIn)
		{
			transition.InitFadeIn();
			yield return null;
		}
	}


    //Transition In Methods for all transition types
    //@Param: takeScreenshot field in to take screenshot before playing transition
    //@Param: waitForCompletition field to know if its needed to wait for the transition to finish
    public IEnumerator PlayTransitionInOfGivenType(SceneTransition.TransitionType transitionType, bool takeScreenShot = false, Texture2D gradientImage = null, bool waitForCompletition = false)
    {
        SceneTransition.Transition transition = GetTransition(transitionType);

        // Should take a screenshot before playing the fade?
        if(takeScreenShot && transitionType == SceneTransition.TransitionType.ScreenShot)
        {
            SceneTransition.ScreenShotTransition screenShotTransition = transition as SceneTransition.ScreenShotTransition;
            yield return StartCoroutine(screenShotTransition.TakeScreenShot());
            screenShotTransition.InitFadeIn();
            yield return null;
        }
        transition.PlayFadeIn(gradientImage);
        // One frame is always yielded before the completion wait. With waitForCompletition false,
        // the method returns after that single frame.
        yield return null;
		
		while (waitForCompletition && !transition.IsTransitionInComplete)
		{
			yield return null;
		}
	}	
}
