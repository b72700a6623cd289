/*
 * Drives the end-of-mission popup. Once online, it decides from the result, mission type and
 * tutorial step which sub-animations to run, then queues them. The stars animation always runs
 * first; when it finishes and the mission-end request completes, the queue runs one controller at
 * a time. Each controller's finishCb calls back into ShowNextAnimation. When the queue empties, or
 * the player skips, OnLeftButton fast-forwards whatever remains. After a loss it also shows the
 * you-lose panel, and the buttons then switch to closing or retrying.
 */
using System.Collections.Generic;
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class MiniGameEndingPopUpController : PopupController
{
	public enum MissionType
	{
		NORMAL,
		CHALLENGE,
		ARENA,
	}

	/// <summary>
	/// Data handed to every sub-animation controller through Begin. The constructor makes the back
	/// button act like the right button and targets this popup's scene.
	/// </summary>
	public class Model : PopupDataModel
	{
		public MissionResult missionResult;
		public int stars;
		public MiniGameEndingPopUpController.MissionType missionType;
		public int difficulty;
		public int oldRank;
		public int oldRankXp;
		public int heroPoints;
		public int heroMult;
		public int towerPoints;
		public int towerMult;
		public float extraMult1;
		public float extraMult2;
		public int oldLeaderboardRank;
		public int newLeaderboardRank;
		public List<ChampionInstance> oldHeroes;
		public float firstWinMultiplier;
		public ForceSide forceSide;

		public string rewardSetId;
		public string firstClearRewardSetId;
		public RewardItem[] rouletteRewards;

		public int energyCost;

		public System.Action relicAction;

		public MissionDM lastMission;

		public Model()
		{
			backButtonTriggersRightAction = true;
			scene = SceneRegistry.MiniGameEndingPopUpScene;
		}
	}

	public MiniGameEndingAnimationController stars;
	public MiniGameEndingAnimationController points;
	public MiniGameEndingAnimationController extraPopups;
	public MiniGameEndingAnimationController experience;
	public MiniGameEndingAnimationController rewards;
	
	public YouLoseController youLoseController;
	public AnimatedSlideWithOffset leftButtonSlider;
	public AnimatedSlideWithOffset rightButtonSlider;
	public GameObject retryButton;
	public UILabel retryEnergyLabel;
	
	
	private Model popupModel;
	
	private Queue<MiniGameEndingAnimationController> animQueue;
	private MiniGameEndingAnimationController currentAnimation;
	
	/// <summary>
	/// Set on the first OnLeftButton call. It switches both buttons from skip/continue to
	/// close/retry behaviour.
	/// </summary>
	private bool finished;
	
	protected override void Start ()
	{
		base.Start();
		
		// Initializes when online manager is ready
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
		
        // In the editor, with no model supplied, boot is pushed to go online so that Initialize
        // still runs when the scene is opened on its own.
        if (model == null && Application.isEditor) 
		{
            InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }		
	}
	
	private void Initialize()
	{
		finished = false;
		
		// Clears mainPopUpSlider, which is presumably used by the base class for a show
		// transition.
		mainPopUpSlider = null;
		
		leftButton.SetActive(true);
		rightButton.SetActive(true);
		retryButton.SetActive(false);
		
		points.gameObject.SetActive(false);
		extraPopups.gameObject.SetActive(false);
		experience.gameObject.SetActive(false);
		rewards.gameObject.SetActive(false);

		leftLabel.text = AppLocalization.instance.Get("MinigameEnding_Skip");
		rightLabel.text = AppLocalization.instance.Get("UI_Continue");
		
		popupModel = model as Model;
		
		// Editor-only placeholder model, a two-star win, so the scene can be previewed without a
		// real mission.
		if (popupModel == null && Application.isEditor)
		{
			popupModel = new Model();
			popupModel.missionResult = MissionResult.WIN;
			popupModel.stars = 2;
			popupModel.difficulty = 3;
			popupModel.oldRank = 1;
			popupModel.oldHeroes = new List<ChampionInstance>();
			popupModel.firstWinMultiplier = 1f;
			popupModel.forceSide = ForceSide.LIGHT_SIDE;
		}
		
		retryEnergyLabel.text = popupModel.energyCost.ToString();

		// Determine which animations will run
		animQueue = new Queue<MiniGameEndingAnimationController>();
		
		if (TutorialState.IsDone)
		{
			// After the tutorial, points play only for a won normal mission and extra popups
			// always play. For example, a won challenge with a reward set queues extraPopups then
			// rewards, with no points or experience.
			if (popupModel.missionResult == MissionResult.WIN && popupModel.missionType == MissionType.NORMAL)
				animQueue.Enqueue(points);
			
			animQueue.Enqueue(extraPopups);
			
			if (popupModel.missionType == MissionType.NORMAL || (popupModel.missionType == MissionType.ARENA && ClientDataModel.current.IsFeatureEnabled(FeatureType.ARENA_EVENT_XP)))
				animQueue.Enqueue(experience);
			
			if (!string.IsNullOrEmpty(popupModel.rewardSetId) || !string.IsNullOrEmpty(popupModel.firstClearRewardSetId) || (popupModel.rouletteRewards != null && popupModel.rouletteRewards.Length > 0))
				animQueue.Enqueue(rewards);
		}
		else
		{
			// During the tutorial at most one step is queued. At any other tutorial step the queue
			// stays empty and the popup goes straight to the finished state.
			if (TutorialState.currentStep == TutorialState.Step.MissionA_TransitionOut)
				animQueue.Enqueue(rewards);
			else if (TutorialState.currentStep == TutorialState.Step.MissionB_End)
				animQueue.Enqueue(extraPopups);
		}
		
		// Set everyone's force side
		gameObject.SetForceSide(popupModel.forceSide);
	
		// Set up and start stars animation
		stars.finishCb = () => {StartCoroutine(WaitForMissionEndRequest());};
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady,
			() => {stars.Begin(popupModel);}
		);
		
	}
	
	private IEnumerator WaitForMissionEndRequest()
	{
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.WaitForMissionEndRequest +");
		
		// Polls until the mission-end request is done. If the manager no longer exists, it stops
		// waiting.
		while(MiniGameManager.instance != null && !MiniGameManager.instance.isMissionEndRequestCompleted)
		{
			yield return null;
		}

		// The skip/continue buttons slide in only outside the tutorial.
		if(TutorialState.IsDone)
		{		
			leftButtonSlider.StartShowTransition();
			rightButtonSlider.StartShowTransition();
		}

		ShowNextAnimation();
		
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.WaitForMissionEndRequest -");
	}
	
	private void ShowNextAnimation()
	{
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.ShowNextAnimation + " + animQueue.Count);
		// An empty queue means every animation ran. OnLeftButton is then called as an automatic
		// finish, so the loss panel and button changes appear without a tap.
		if (animQueue.Count == 0)
		{
			if (!TutorialState.IsDone)
			{
				// In the tutorial the buttons never slid in earlier, so the right button is
				// brought in here if it is still at its start position.
				if (rightButtonSlider.currentState == AnimatedSlideWithOffset.CurrentState.Start)
				{
					rightButtonSlider.StartShowTransition();
				}
			}
			currentAnimation = null;
			OnLeftButton();
		}
		else
		{
			currentAnimation = animQueue.Dequeue();
			// Chains the queue: each controller's finish runs ShowNextAnimation again.
			currentAnimation.finishCb = ShowNextAnimation;
			currentAnimation.gameObject.SetActive(true);
			currentAnimation.Begin(popupModel);
		}
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.ShowNextAnimation -");
	}
	
	/// <summary>
	/// The first call skips or finishes everything and sets finished. Later calls only close the
	/// popup after a loss or time's up, once the you-lose panel is up.
	/// </summary>
	public override void OnLeftButton()
	{
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.OnLeftButton + " + finished);
		if (finished)
		{
			// Dismissing the youlose
			if (popupModel.missionResult != MissionResult.WIN)
			{
				base.OnLeftButton();
			}
		}
		else
		{
			finished = true;
			
			Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.OnLeftButton part2");
			// Kill current anim and finish
			if (currentAnimation != null)
			{
				currentAnimation.StopAllCoroutines();
				// The callback is detached first, so finishing here can no longer lead back into
				// ShowNextAnimation while the queue is being drained below.
				currentAnimation.finishCb = null;
				if (currentAnimation.stayActiveAfterFinish)
					currentAnimation.Finish();
				else
					currentAnimation.gameObject.SetActive(false);
			}
			
			Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.OnLeftButton part3");
			// Force the rest of the animations to fast forward
			while (animQueue.Count > 0)
			{
				// Controllers that do not stay active are dropped without running at all.
				currentAnimation = animQueue.Dequeue();
				// Only force the ones that stay active, because others could leave stuff behind
				if (currentAnimation.stayActiveAfterFinish)
				{
					currentAnimation.gameObject.SetActive(true);
					currentAnimation.Begin(popupModel);
					currentAnimation.Finish();
				}
			}
			currentAnimation = null;
			
			// Finish up other things as well
			AchievementUtils.instance.PopAchievements();
			LevelUpUtils.instance.Reset();
			
			// Launch "Youlose" if needed
			Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.OnLeftButton part4");
			if (popupModel.missionResult == MissionResult.WIN)
			{
				// The skip button is hidden only if it actually slid in. Right becomes "Next" and
				// closes on the next tap.
				if(leftButtonSlider.currentState == AnimatedSlideWithOffset.CurrentState.End)
				{	
					leftButtonSlider.StartHideTransition();
				}
				rightLabel.text = AppLocalization.instance.Get("MinigameEnding_Next");
			}
			else
			{
				// On a loss, left now closes the popup via the finished branch above, and retry
				// takes the place of the right button.
				leftLabel.text = AppLocalization.instance.Get("MinigameEnding_Next");
	
				rightButton.SetActive(false);
				retryButton.SetActive(true);
	
				youLoseController.Configure(this, popupModel.lastMission.worldDM);
				youLoseController.modal.StartShowTransition();
			}
		}
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.OnLeftButton - " + finished);
	}
	
	public override void OnRightButton()
	{
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.OnRightButton +  | currentAnimation: " + currentAnimation + ", finished: " + finished);
		// While an animation is running, right acts as "continue" and finishes only that one. Its
		// finishCb then advances the queue.
		if (currentAnimation != null)
		{
			currentAnimation.Finish();
		}
		else if (finished)
		{
			// Victory => close hud
			if (popupModel.missionResult == MissionResult.WIN)
			{
				base.OnRightButton();
			}
			// Lose => check for Retry
			else
			{
				// Passes two callbacks: the base right-button action, and one that dismisses this
				// popup and runs relicAction if one was set.
				MissionUtils.CheckStartMission(popupModel.energyCost, base.OnRightButton, () => {
					OnDismissButton();
					if (popupModel.relicAction != null)
						popupModel.relicAction();
				});
			}
		}
		Log.Info ("[SWTD-6365] MiniGameEndingPopUpController.OnRightButton -");
	}
}
