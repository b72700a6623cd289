/*
 * Runs the first tutorial mission. Start waits until initialization reports online, then destroys
 * this object if the tutorial is already done. Otherwise, step handlers move the camera, show
 * arrows, spawn waves, pause or resume MiniGameRealTime, and show dialogs whose continue button
 * calls TutorialState.Advance. The handlers share that pause flag: one step pauses and a later
 * step resumes. The skip button pauses the game behind a two-button popup, which either restores
 * play or resets the tutorial to name creation and reloads the tutorial begin scene.
 */
using UnityEngine;
using System;
using System.Collections;
using BridaFen.Common.Singleton;

public class TutorialMissionAController : MonoBehaviour 
{
	IEnumerator Start()
	{
		// TutorialState is read only after this wait, so IsDone reflects the state after
		// initialization; the check runs once, at start.
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		if (TutorialState.IsDone)
		{
			Destroy(this.gameObject);
			yield break;
		}
	}
	
	public void OnSkipTutorialButton()
	{
		const string title = "Tutorial_SkipTutorialTitle";
		const string message = "Tutorial_SkipTutorialMessage";
		
		string _title = AppLocalization.instance.Get(title);
		string _message = AppLocalization.instance.Get(message);
		
		// Records whether a pause was already active, for example one set by OnUseSupportCard, so
		// that neither popup button resumes time that this method did not pause.
		bool alreadyInPause = false;
		if (!MiniGameRealTime.instance.isInPause)
		{
			MiniGameRealTime.instance.PauseTime();
		}
		else
		{
			alreadyInPause = true;
		}
		
		// Block touch input.
		InputManager.instance.shouldBlockTouchInput = true;
		
		// The first button resumes the game and the second skips the tutorial; the trailing flags
		// are passed through to PopupDataModel.Full unchanged.
		PopupDataModel data = PopupDataModel.Full(
			_title,
			_message,
			AppLocalization.instance.Get("SkipTutorial_Resume"),
			delegate()
			{
				InputManager.instance.shouldBlockTouchInput = false;
				
				if (!alreadyInPause)
				{
					MiniGameRealTime.instance.ResumeTime();
				}
			},
			AppLocalization.instance.Get("SkipTutorial_Skip"),
			delegate()
			{
				UserProfileManager.instance.userProfile.enableStatsCache = true;
				AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
				// Reports the step being skipped before the next line overwrites it; swapping the
				// two lines would always report NameCreation.
				Reporting.TutorialSkip(
					TutorialState.currentStep.ToString (), 
					false);
				// The state is set before the scene push and popup clearing, so the tutorial begin
				// scene opens at name creation.
				TutorialState.SetTutorialState(TutorialState.Step.NameCreation);
				SceneTransitionManager.PushToScene(SceneRegistry.TutorialBeginScene);
				PopupManager.ClearAllPopUps();
				AudioManager.instance.PlayMusic(null);
				
				if (!alreadyInPause)
				{
					MiniGameRealTime.instance.ResumeTime();
				}
			},
			false,
			false,
			SceneRegistry.GenericPopUpScene,
			false
		);
		
		PopupManager.ShowPopup(data);
	}
	
	public static ChampionInstance GetTutorialChampionInstance ()
	{
		// Builds a champion from the catalog entry with this fixed key, giving it fixed stats (300
		// hp, 30 attack, 10 xp) and the champion's starting rarity rather than any player data.
		ChampionDM championDM = ClientDataModel.current.championsDM ["HL0001"];
		ChampionInstance championInstance = new ChampionInstance () {
			id = "fake_0",
			championId = championDM.id,
			championDM = championDM,
			hp = 300,
			attack = 30,
			xp = 10,
			rarityId = championDM.starting_championRarityId
		};
		// These two calls run after all the fields above are assigned.
		championInstance.PostProcess ();
		championInstance.SetBaseVars ();

		return championInstance;
	}

	private void OnWelcomeDialog ()
	{
		Action continueTutorialCb = delegate ()
		{
			TutorialState.Advance ();
		};

		Director.instance.LookAtPosition (new Vector2 (0f, 1000f));

		PopupManager.ShowPopup (
			PopupDataModel.One (
				AppLocalization.instance.Get ("UI_TutorialBegin_Welcome_Message_Title"),
				AppLocalization.instance.Get ("UI_TutorialBegin_Welcome_Message"),
				AppLocalization.instance.Get ("UI_TutorialBegin_Welcome_ContinueButton"),
				continueTutorialCb,
				SceneRegistry.TutorialDialogPopUpScene
			)
		);
		
		// Reports this dialog to analytics as step 2 of the tutorial.
		Reporting.TutorialStep (
			"Mission1_WelcomeDialog", 
			2, 
			false, 
			string.Empty
		);
	}

	private void OnTapTowerSlot1()
	{
		// The camera is recentred only when zoomed in past 1; at zoom 1 or less it stays where it
		// is.
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(MissionController.instance.map.GetBuildableSpot("towerPoint1").transform.position);
		}
		
		UIManager.instance.CreateTutorialArrowDisplay (MissionController.instance.map.GetBuildableSpot ("towerPoint1").transform, TutorialState.Step.MissionA_TapTowerSlot1, Vector3.zero);
	}

	private void OnTapTowerSlot2()
	{
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(MissionController.instance.map.GetBuildableSpot("towerPoint2").transform.position);
		}
	}

	private void OnSelectRangeTower1()
	{
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(MissionController.instance.map.GetBuildableSpot("towerPoint1").transform.position);
		}
	}

	private void OnTapTowerSlot3()
	{
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(MissionController.instance.map.GetBuildableSpot("towerPoint1").transform.position);
		}
	}

	private void OnStartSecondWave ()
	{
		SpawnNextWave ();
	}
	
	private void SpawnNextWave ()
	{
		// Scans the waves in list order and spawns only the first one not yet spawned. For
		// example, with waves [spawned, spawned, unspawned], index 2 spawns. If every wave has
		// spawned, nothing happens.
		for (int i = 0; i < MissionController.instance.waves.Count; i++)
		{
			Wave wave = MissionController.instance.waves [i];
			if (!wave.hasSpawned)
			{
				wave.Spawn ();
				break;
			}
		}
	}

	private void OnSecondWaveFinishedSpawning()
	{	
		Action continueTutorialCb = delegate ()
		{
			// Continuing advances the step and starts the next unspawned wave in the same
			// callback, so the player faces that wave as soon as the dialog closes.
			TutorialState.Advance ();
			SpawnNextWave ();
			
			if(Director.instance.currentZoom>1)
			{
				Director.instance.ZoomOut(true);
			}
		};
		
		PopupManager.ShowPopup (
			PopupDataModel.One (
				AppLocalization.instance.Get ("UI_TutorialBegin_Welcome_Message_Title"),
				AppLocalization.instance.Get ("UI_MissionA_SecondWaveFinishedSpawning_Message"),
				AppLocalization.instance.Get ("UI_MissionA_SecondWaveFinishedSpawning_ContinueButton"),
				continueTutorialCb,
				SceneRegistry.TutorialDialogPopUpScene
			)
		);
	}
	
	private void OnUseSupportCard()
	{
		// This pause is released by OnWaitForEnemiesToDie, a later step.
		MiniGameRealTime.instance.PauseTime();
	}
	
	private void OnWaitForEnemiesToDie()
	{
		MiniGameRealTime.instance.ResumeTime();
	}
	
	private void OnMissionComplete()
	{
		PopupManager.ShowPopup (
			PopupDataModel.One (
				AppLocalization.instance.Get ("UI_TutorialBegin_Welcome_Message_Title"),
				AppLocalization.instance.Get ("UI_MissionA_MissionComplete_Message"),
				AppLocalization.instance.Get ("UI_MissionA_MissionComplete_ContinueButton"),
				TutorialState.Advance,
				SceneRegistry.TutorialDialogPopUpScene
			)
		);
	}
}
