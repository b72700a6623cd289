using UnityEngine;
using System.Collections;
using System;
using BridaFen.ABM;
using BridaFen.Common.Singleton;

public class SplashSceneController : SceneController {

	private const string USERID_HASH_SUFIX = "sw";

	public PlayVideo videoToPlay;
	public GameObject meldaraSplashContainer;
	public PrefabProxy prefabProxy;
	public LoadingBarController loadingBar;

	private struct InitialSessionData {
		public bool cyteraMeldaraLogoReady;
		public bool mustSeeCrawlText;
	}

	private InitialSessionData sessionData;

	public override void Awake() {
		// Instantiate the initialization singleton early,
		// it can be critical for some of them who needs to subscribe
		// to others events during awake time.
		Singleton<InitializationManager>.Instantiate();

		SceneTransitionManager.RegisterSceneRoot(this);

		this.sceneModel = SceneTransitionManager.CurrentSceneDM;
		this.animFadeInOut = this.GetComponent<Animator>();
	}

	/// <summary>
	/// The bar has two steps: boot ready and online ready. The first scene is chosen only after the
	/// video, going online, the asset preload and any link-rewards pop-up have all finished.
	/// </summary>
	IEnumerator Start() {
		StartCoroutine(ShowCyteraMeldaraSplash());
		StartCoroutine(WaitAndShowSplashImage());

		// Asset bundle loading bar.
		AssetBundleManager.instance.loadingBar = loadingBar;
		loadingBar.InitializeCounter();
		loadingBar.title = "Connecting to server";
		// This must match the two AddToCount calls below, so the bar ends at 100%.
		loadingBar.fullCount = 2;

		// Wait for responses.
		if(InitializationManager.instance.CurrentState < InitializationManager.State.BootReady) {
			while(InitializationManager.instance.CurrentState != InitializationManager.State.BootReady) {
				yield return null;
			}
		}

		// Update loading progress bar
		loadingBar.AddToCount();

		if(this.videoToPlay != null) {
			videoToPlay.Play(true);
			while(!videoToPlay.isMovieFinished) {
				yield return null;
			}
			// GoOnline is called only after the video ends, or right away when there is no video.
			GameObject.Destroy(this.videoToPlay.gameObject);
		}

		// Once the video finished go online.
		InitializationManager.instance.GoOnline();

		// Wait until done.
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		// Update loading progress bar
		loadingBar.AddToCount();

		// Track UserID
		string userId = UserProfileManager.instance.userProfile.basicUserData._id.ToString();
		// The crash reporter gets only a salted MD5 of the user id, never the raw id.
		string hashedUserId = HashUtility.CalculateMD5HashFromString(userId + USERID_HASH_SUFIX);
		Crittercism.SetUsername(hashedUserId);

		// Start Adjust.
		com.adjust.sdk.AdjustEnvironment adjustEnv = AppConfig.LCDSandbox ? com.adjust.sdk.AdjustEnvironment.Sandbox : com.adjust.sdk.AdjustEnvironment.Production;
		com.adjust.sdk.AdjustConfig config = new com.adjust.sdk.AdjustConfig(AppConfig.adjustAppToken, adjustEnv);
		config.setEventBufferingEnabled(true);
    	com.adjust.sdk.Adjust.start(config);

		// Wait for the last loading bar fill.
		yield return new WaitForEndOfFrame();
		// Gives the bar's last fill animation time to play before the scene changes.
		yield return new WaitForSeconds(0.6f); // Just for the loading bar anim time.

		// Check if some rewards should be shown
		// on account linked by social id.
		bool showLinkRewardsReady = true;
		if(FacebookLCDController.instance.showLinkRewards != null) {
			showLinkRewardsReady = false;

			// Clearing rewardItems and setting the flag lets the wait loop below move on once the
			// player confirms.
			Action onOkCb = () => {
				FacebookLCDController.instance.showLinkRewards.rewardItems = null;
				showLinkRewardsReady = true;
			};

			PopupManager.ShowPopup(
				PopupDataModel.GachaResultsPopup(FacebookLCDController.instance.showLinkRewards.rewardItems, null, true, false, onOkCb, null));
		}

		// Wait for preloading assets.
		yield return StartCoroutine(AssetBundleManager.instance.InitialPreload());

		while(!showLinkRewardsReady) {
			yield return null;
		}

		GoToInitialScene();
	}

	IEnumerator WaitAndShowSplashImage() {
		while(!this.sessionData.cyteraMeldaraLogoReady) {
			yield return null;
		}
		this.meldaraSplashContainer.SetActive(false);
	}

	IEnumerator ShowCyteraMeldaraSplash() {
		// Artificially wait for some seconds.
		yield return new WaitForSeconds(2.0f);
		this.sessionData.cyteraMeldaraLogoReady = true;
	}

	void GoToInitialScene() {
		// Update important things once server connection is available.
		// Initialize authentication checking. It's re usable. It's safe.
		GameCenterController.instance.AuthenticateFirstTime();

		// Go for the default scene
		TutorialState.CheckForTutorialDone();
		if(!TutorialState.IsDone) {
			// Migrated users who have not finished the tutorial get the migration tutorial instead
			// of the first mission.
			if(UserProfileManager.instance.userProfile.basicUserData.migrated) {
				SceneTransitionManager.PushToScene(SceneRegistry.MigrationTutorialScene, null, false);
			} else {
				OnFirstMissionStart();
			}

        } else {
            var scenes = new System.Collections.Generic.List<SceneTransitionManager.Command>();
            if (CrawlIntroSceneController.MustSeeCrawlIntro()) {
                scenes.Add(new SceneTransitionManager.Command(){ scene = SceneRegistry.CrawlIntroScene });
            } else {
                scenes.Add(new SceneTransitionManager.Command(){ scene = SceneRegistry.PlanetSelectionScene });
            }
            SceneTransitionManager.PushWithPromotions(scenes);
        }
	}

	void OnFirstMissionStart() {
		string missionId = TutorialHardcodeManager.firstTutorialMissionId;
		// The random value makes each first-mission uid different, even for the same user and
		// mission.
		string missionUid = UserProfileManager.instance.userProfile.basicUserData._id + missionId + UnityEngine.Random.value;
		// The tutorial state is advanced before the mission scene is pushed.
		TutorialState.Advance();
		SceneTransitionManager.PushToScene(SceneRegistry.MiniGameScene, new MiniGameSceneController.Model {
			missionId = missionId,
			difficulty = 1,
			towerLevel = 1,
			missionUid = missionUid
		});
	}
	
}
