/*
 * Plays the results screen after a battle: panels appear one after another, each waiting for its
 * animator to reach an idle state. Animation events on the panels call back to count soft
 * currency, points and event points up toward their totals. PostBattleResultsAnimationEvent pauses
 * its animator during each count and resumes it from the count's callback. A tap or back press
 * sets animationSkipped, which ends any running count, jumps every animator to idle and writes the
 * final values. The next button sends a changed rating with a callback that opens the next scene
 * chosen from the result; during the tutorial it advances the tutorial instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives animation events on a results panel and hands the counting to the controller.
/// </summary>
public class PostBattleResultsAnimationEvent : MonoBehaviour
{
	public PostBattleResultsController controller;

	private Animator animator;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	/// <summary>
	/// Freezes the animator at the event frame by setting speed to 0. The saved speed comes back
	/// only through the callback, which the counter calls when it finishes. The coroutine runs on
	/// this component, not on the controller.
	/// </summary>
	public void UpdateSoftCurrency(int index)
	{
		if (animator != null)
		{
			var origSpeed = animator.speed;
			animator.speed = 0f;
			StartCoroutine(
				controller.UpdateCurrentSoftCurrency(
					index,
					delegate
					{
						animator.speed = origSpeed;
					})
			);
		}
	}

	/// <summary>
	/// Same pause-and-resume as UpdateSoftCurrency, for the points counter.
	/// </summary>
	public void UpdatePoints(int index)
	{
		if (animator != null)
		{
			var origSpeed = animator.speed;
			animator.speed = 0f;
			StartCoroutine(
				controller.UpdateCurrentPoints(
					index,
					delegate
					{
						animator.speed = origSpeed;
					})
			);
		}
	}

	/// <summary>
	/// Same pause-and-resume, for the event points counter.
	/// </summary>
	public void UpdateEventPoints(int index)
	{
		if (animator != null)
		{
			var origSpeed = animator.speed;
			animator.speed = 0f;
			StartCoroutine(
				controller.UpdateCurrentEventPoints(
					index,
					delegate
					{
						animator.speed = origSpeed;
					})
			);
		}
	}
}

public class PostBattleResultsController : SceneController
{
	public Animator titleAnimator;
	public Animator eventTitleAnimator;
	public Animator softCurrencyAnimator;
	public Animator difficultyAnimator;
	public Animator pointsAnimator;
	public Animator eventPointsAnimator;
	public Animator ratingAnimator;
	public Animator nextButtonAnimator;
	public Animator eventNextButtonAnimator;

	/// <summary>
	/// State names that ShowAnimationCoroutine waits for and OnClick jumps to; they must match the
	/// animator's state names.
	/// </summary>
	public string titleIdleState;
	public string eventTitleIdleState;
	public string softCurrencyIdleState;
	public string difficultyIdleState;
	public string pointsIdleState;
	public string eventPointsIdleState;
	public string ratingIdleState;
	public string nextButtonIdleState;

	public string softCurrencyTrigger;
	public GameObject pointsParticles;
	public string pointsTrigger;
	public GameObject eventPointsParticles;
	public string eventPointsFrenzyTrigger;
	public string eventPointsSpecialWaveTrigger;

	public AudioClip softCurrencySfx;
	public AudioClip pointsSfx;
	public AudioClip eventPointsSfx;

	public UILabel titleLabel;
	public UILabel eventTitleLabel;
	public UILabel softCurrencyLabel;
	public UILabel softCurrencyBonusLabel;
	public PreBattleFirstStarsController starsController;
	public UILabel[] difficultyLabels;
	public UILabel eventPointsLabel;
	public UILabel totalPointsLabel;
	public UILabel[] pointsMultLabels;
	public UILabel[] pointsLabels;

	public UILabel[] duplicateDifficultyLabels;
	public PreBattleFirstStarsController duplicateStars;

	public UILabel rateLabel;
	public UISprite[] rateStars;
	public Color rateOn;
	public Color rateOff;

	/// <summary>
	/// Seconds each count-up takes, accumulated from Time.deltaTime.
	/// </summary>
	public float softCurrencyCountingTime = .5f;
	public float pointsCountingTime = .5f;
	public float eventPointsCountingTime = .5f;
	/// <summary>
	/// Fills the fallback model with sample event values when no scene model is given.
	/// </summary>
	public bool debugEventAnimation;

    public PrefabProxy firstWinProxy;
	/// <summary>
	/// General asset id looked up in LoadFirstWin.
	/// </summary>
	public static string FIRST_WIN_PREFAB = "FirstWinIcon";

	private PostBattleResultsController.Model model;

	private MissionRating missionRating;

	/// <summary>
	/// Running totals shown by the counters; each count starts from these and stores its goal here
	/// when it completes.
	/// </summary>
	private int currentSoftCurrency;
	private int currentPoints;
	private int currentEventPoints;
	private int rateValue;
	
	private int firstWinSoftCurrency;

	/// <summary>
	/// Set by OnClick; every counter checks it each frame and exits early, and later clicks are
	/// ignored.
	/// </summary>
	private bool animationSkipped;

	IEnumerator Start()
	{
		// Every panel starts hidden; ShowResultsCoroutine or OnClick reveals them.
		titleAnimator.gameObject.SetActive(false);
		eventTitleAnimator.gameObject.SetActive(false);
		softCurrencyAnimator.gameObject.SetActive(false);
		difficultyAnimator.gameObject.SetActive(false);
		pointsAnimator.gameObject.SetActive(false);
		eventPointsAnimator.gameObject.SetActive(false);
		ratingAnimator.gameObject.SetActive(false);
		nextButtonAnimator.gameObject.SetActive(false);
		eventNextButtonAnimator.gameObject.SetActive(false);

		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

        this.firstWinProxy.gameObject.SetActive(false);

		var profile = Singleton<UserProfileManager>.instance.userProfile;

		model = SceneTransitionManager.CurrentSceneDM as PostBattleResultsController.Model;
		// Fallback model for running the scene on its own: 2 stars, difficulty 1, 500 base and 2
		// passive currency, first-win multiplier 2.
		if (model == null)
		{
			model = new PostBattleResultsController.Model
			{
				stars = 2,
				difficulty = 1,
				worldToReturn = ClientDataModel.current.worldsDM["C01W01"],
				lastMission = ClientDataModel.current.missionsDM["C01W01M01"],
				oldHeroes = new List<HeroInstance>(profile.currentDeck.Values),
				oldTowers = profile.towers[profile.currentSide],
				baseSoftCurrencyEarned = 500,
				passiveSoftCurrencyEarned = 2,
				firstWinMultiplier = 2.0f,
			};

			if (debugEventAnimation)
			{
				model.isPlayingEvent = true;
				model.eventPoints = 100;
				model.frenzyMult = 2f;
				model.specialWavePoints = 50;
			}
		}


        // Runs alongside the results sequence and is not awaited.
        StartCoroutine(this.LoadFirstWin());

		var won = model.missionResult == MissionResult.WIN;
		titleLabel.text = Singleton<AppLocalization>.instance.Get(won ? "WinLose_Win" : "WinLose_Lose");
		eventTitleLabel.text = titleLabel.text;

		// Until the tutorial is done, the maximum star count is shown whatever the result.
		var stars = TutorialState.IsDone ? model.stars : ClientDataModel.maxStars;
		starsController.ShowStars(stars);
		duplicateStars.ShowStars(stars);

		currentSoftCurrency = 0;
		softCurrencyLabel.text = "0";
		
		// Extra currency from the first-win multiplier: with the fallback model, (500 + 2) * (2 -
		// 1) = 502; a multiplier of 1 gives 0.
		firstWinSoftCurrency = (int)((model.baseSoftCurrencyEarned + model.passiveSoftCurrencyEarned) * (model.firstWinMultiplier - 1));

		// Passive bonus as a rounded percentage of the base: 100 * 2 / 500 = 0.4, which rounds to
		// 0.
		softCurrencyBonusLabel.SetLocalizationParameters(new object[] { Mathf.RoundToInt(100 * model.passiveSoftCurrencyEarned / (float)model.baseSoftCurrencyEarned) });

		difficultyLabels[0].text = MissionUtils.LocalizeDifficulty(model.difficulty);
		difficultyLabels[1].text = model.difficulty.ToString();

		duplicateDifficultyLabels[0].text = difficultyLabels[0].text;
		duplicateDifficultyLabels[1].text = difficultyLabels[1].text;

		// Starting value for the points counter, before the count steps apply extraMult1 and
		// extraMult2.
		currentPoints = model.heroPoints + model.towerPoints + model.consumablePoints;
		totalPointsLabel.SetLocalizationParameters(new object[] { currentPoints });
		pointsLabels[0].SetLocalizationParameters(new object[] { model.heroPoints });
		pointsLabels[1].SetLocalizationParameters(new object[] { model.towerPoints });
		pointsLabels[2].SetLocalizationParameters(new object[] { model.consumablePoints });

		pointsMultLabels[0].SetLocalizationParameters(new object[] { model.heroMult });
		pointsMultLabels[1].SetLocalizationParameters(new object[] { model.towerMult });
		pointsMultLabels[2].SetLocalizationParameters(new object[] { model.consumableMult });

		currentEventPoints = model.eventPoints;
		eventPointsLabel.SetLocalizationParameters(new object[] { currentEventPoints });

		// An existing rating for this mission preselects the stars; otherwise missionRating stays
		// null, which OnNextButton treats as a first rating.
		if (profile.missionRatings != null && profile.missionRatings.TryGetValue(model.lastMission.id, out missionRating))
			ChangeRating(missionRating.rating);
		else
			ChangeRating(0);

		// Started by name so OnClick can stop it.
		StartCoroutine("ShowResultsCoroutine");
	}

	private IEnumerator ShowResultsCoroutine()
	{
		var won = model.missionResult == MissionResult.WIN;
		// Three sequences: event results, normal results, or only the title and next button during
		// the tutorial.
		if (TutorialState.IsDone)
		{
			if (model.isPlayingEvent)
			{
				yield return StartCoroutine(ShowAnimationCoroutine(eventTitleAnimator, eventTitleIdleState));
				// Each trigger is set only when its bonus applies; the wait that follows lasts
				// until the panel reaches its idle state, whichever branch played.
				if (model.frenzyMult > 1f)
				{
					eventPointsAnimator.gameObject.SetActive(true);
					eventPointsAnimator.SetTrigger(eventPointsFrenzyTrigger);
				}
				if (model.specialWavePoints > 0)
				{
					eventPointsAnimator.gameObject.SetActive(true);
					eventPointsAnimator.SetTrigger(eventPointsSpecialWaveTrigger);
				}
				yield return StartCoroutine(ShowAnimationCoroutine(eventPointsAnimator, eventPointsIdleState));
				yield return StartCoroutine(ShowAnimationCoroutine(eventNextButtonAnimator, nextButtonIdleState));
			}
			else
			{
				yield return StartCoroutine(ShowAnimationCoroutine(titleAnimator, titleIdleState));
				yield return StartCoroutine(ShowAnimationCoroutine(difficultyAnimator, difficultyIdleState));
				if (won)
				{
					pointsAnimator.gameObject.SetActive(true);
					pointsAnimator.SetTrigger(pointsTrigger);
				}
				yield return StartCoroutine(ShowAnimationCoroutine(pointsAnimator, pointsIdleState));

				if (model.passiveSoftCurrencyEarned > 0)
				{
					softCurrencyAnimator.gameObject.SetActive(true);
					softCurrencyAnimator.SetTrigger(softCurrencyTrigger);
				}

				yield return StartCoroutine(ShowAnimationCoroutine(softCurrencyAnimator, softCurrencyIdleState));
				
                // With a first-win multiplier, the icon appears and, half a second later, index 2
                // adds firstWinSoftCurrency to the counter.
                if (this.model.firstWinMultiplier != 1)
				{
                    this.firstWinProxy.gameObject.SetActive(true);
					yield return new WaitForSeconds(.5f);
					yield return StartCoroutine(UpdateCurrentSoftCurrency(2, null));
				}
				
				yield return StartCoroutine(ShowAnimationCoroutine(ratingAnimator, ratingIdleState));
				yield return StartCoroutine(ShowAnimationCoroutine(nextButtonAnimator, nextButtonIdleState));
			}
		}
		else
		{
			yield return StartCoroutine(ShowAnimationCoroutine(titleAnimator, titleIdleState));
			yield return StartCoroutine(ShowAnimationCoroutine(nextButtonAnimator, nextButtonIdleState));
		}
	}

	private IEnumerator ShowAnimationCoroutine(Animator anim, string idleState)
	{
		anim.gameObject.SetActive(true);

		// Waits one frame after activation before polling the layer-0 state. The loop runs until
		// the named state is current, so a name that never matches keeps the sequence waiting.
		yield return null;
		while (!anim.GetCurrentAnimatorStateInfo(0).IsName(idleState))
			yield return null;
	}

	public IEnumerator UpdateCurrentSoftCurrency(int index, System.Action cb)
	{
		var goal = currentSoftCurrency;
		// Index 0 adds base, 1 adds passive, 2 adds the first-win extra; any other index leaves
		// the goal at the current total.
		switch (index)
		{
			case 0:
				goal += model.baseSoftCurrencyEarned;
				break;
			case 1:
				goal += model.passiveSoftCurrencyEarned;
				break;
			case 2:
				goal += this.firstWinSoftCurrency;
				break;
		}
		// goal includes earlier steps, so the sound plays whenever the running total is positive.
		if (goal > 0)
			Singleton<AudioManager>.instance.PlaySfx(softCurrencySfx);

		var t = 0f;
		while (t < softCurrencyCountingTime)
		{
			// On skip the coroutine exits without storing the goal or calling cb; OnClick writes
			// the final label instead.
			if (animationSkipped)
				yield break;

			// Linear count from the stored total: counting from 0 to 500 over 0.5 s, a frame at t
			// = 0.2 shows 200. The int cast truncates.
			var value = (int)Mathf.Lerp(currentSoftCurrency, goal, t / softCurrencyCountingTime);
			softCurrencyLabel.text = value.ToString();
			yield return null;
			t += Time.deltaTime;
		}
		currentSoftCurrency = goal;
		softCurrencyLabel.text = currentSoftCurrency.ToString();
		if (cb != null)
			cb();
	}

	public IEnumerator UpdateCurrentPoints(int index, System.Action cb)
	{
		var goal = currentPoints;
		// Index 0 applies extraMult2 and index 1 extraMult1, each rounded up: 101 * 1.5 = 151.5
		// becomes 152.
		switch (index)
		{
			case 0:
				goal = Mathf.CeilToInt(goal * model.extraMult2);
				break;
			case 1:
				goal = Mathf.CeilToInt(goal * model.extraMult1);
				break;
		}

		// The particles are switched on here and nothing in these coroutines turns them off.
		pointsParticles.SetActive(true);
		var sfx = Singleton<AudioManager>.instance.PlayRepeatingSfx(pointsSfx);

		var t = 0f;
		while (t < pointsCountingTime)
		{
			if (animationSkipped)
			{
				// The repeating sound is stopped on both the skip exit and the normal exit.
				sfx.Stop();
				yield break;
			}

			var value = (int)Mathf.Lerp(currentPoints, goal, t / pointsCountingTime);
			totalPointsLabel.SetLocalizationParameters(new object[] { value });
			yield return null;
			t += Time.deltaTime;
		}
		sfx.Stop();
		
		currentPoints = goal;
		totalPointsLabel.SetLocalizationParameters(new object[] { currentPoints });
		if (cb != null)
			cb();
	}

	public IEnumerator UpdateCurrentEventPoints(int index, System.Action cb)
	{
		var goal = currentEventPoints;
		// Index 0 multiplies by frenzyMult and rounds up; index 1 adds specialWavePoints.
		switch (index)
		{
			case 0:
				goal = (goal * model.frenzyMult).CeilToInt();
				break;
			case 1:
				goal += model.specialWavePoints;
				break;
		}

		eventPointsParticles.SetActive(true);
		var sfx = Singleton<AudioManager>.instance.PlayRepeatingSfx(eventPointsSfx);

		var t = 0f;
		while (t < eventPointsCountingTime)
		{
			if (animationSkipped)
			{
				sfx.Stop();
				yield break;
			}

			var value = (int)Mathf.Lerp(currentEventPoints, goal, t / eventPointsCountingTime);
			eventPointsLabel.SetLocalizationParameters(new object[] { value });
			yield return null;
			t += Time.deltaTime;
		}
		sfx.Stop();

		currentEventPoints = goal;
		eventPointsLabel.SetLocalizationParameters(new object[] { currentEventPoints });
		if (cb != null)
			cb();
	}

	public void OnClick()
	{
		if (animationSkipped)
			return;

		// Halts the sequence before forcing every panel to its end state.
		StopCoroutine("ShowResultsCoroutine");

		if (TutorialState.IsDone)
		{
			if (model.isPlayingEvent)
			{
				eventTitleAnimator.gameObject.SetActive(true);
				eventPointsAnimator.gameObject.SetActive(true);
				eventNextButtonAnimator.gameObject.SetActive(true);
			}
			else
			{
				titleAnimator.gameObject.SetActive(true);
				softCurrencyAnimator.gameObject.SetActive(true);
				difficultyAnimator.gameObject.SetActive(true);
				pointsAnimator.gameObject.SetActive(true);
				ratingAnimator.gameObject.SetActive(true);
				nextButtonAnimator.gameObject.SetActive(true);
			}
		}
		else
		{
			titleAnimator.gameObject.SetActive(true);
			nextButtonAnimator.gameObject.SetActive(true);
		}
		
		// Every animator jumps to idle, including those of the branch that is not shown.
		titleAnimator.Play(titleIdleState);
		eventTitleAnimator.Play(eventTitleIdleState);
		softCurrencyAnimator.Play(softCurrencyIdleState);
		difficultyAnimator.Play(difficultyIdleState);
		pointsAnimator.Play(pointsIdleState);
		eventPointsAnimator.Play(eventPointsIdleState);
		ratingAnimator.Play(ratingIdleState);
		nextButtonAnimator.Play(nextButtonIdleState);
		eventNextButtonAnimator.Play(nextButtonIdleState);

		// Final currency is (base + passive) times the first-win multiplier, formatted from the
		// float product; 502 * 2 shows 1004.
		softCurrencyLabel.text = ((model.baseSoftCurrencyEarned + model.passiveSoftCurrencyEarned)
		                     * model.firstWinMultiplier).ToString();

		// Recomputes the points total with the same ceiling steps as the counters, extraMult1
		// first and then extraMult2.
		var points = model.heroPoints + model.towerPoints + model.consumablePoints;
		points = Mathf.CeilToInt(points * model.extraMult1);
		points = Mathf.CeilToInt(points * model.extraMult2);
		totalPointsLabel.SetLocalizationParameters(new object[] { points });

		// Event total adds special wave points first, then applies frenzy rounded up: (100 + 50) *
		// 2 = 300.
		points = model.eventPoints;
		if (model.specialWavePoints > 0)
			points += model.specialWavePoints;
		if (model.frenzyMult > 1f)
			points = (points * model.frenzyMult).CeilToInt();
		eventPointsLabel.SetLocalizationParameters(new object[] { points });

		// Set last; any running counter sees it on its next frame and stops.
		animationSkipped = true;
	}

	public void OnRatingButton()
	{
		// The star pressed is read from the RateStarIndex on the object that raised the event.
		var eTrigger = UIEventTrigger.current;
		var index = eTrigger.GetComponent<RateStarIndex>();
		ChangeRating(index.starIndex);
	}

	void ChangeRating(int rate)
	{
		// Ratings are ignored during the tutorial.
		if (!TutorialState.IsDone)
			return;

		rateValue = rate;
		foreach (var star in rateStars)
			star.color = rateOff;

		// 0 means no rating: all stars off and a prompt. Otherwise only star rate - 1 is lit, and
		// the text key is built from the number, e.g. WinLose_Rate3.
		if (rate == 0)
		{
			rateLabel.text = Singleton<AppLocalization>.instance.Get("PostBattle_Rate");
		}
		else
		{
			rateLabel.text = Singleton<AppLocalization>.instance.Get("WinLose_Rate" + rate);
			rateStars[rate - 1].color = rateOn;
		}
	}

	public override void OnBackButton()
	{
		// First press skips the animations; the next press continues.
		if (!animationSkipped)
			OnClick();
		else
			OnNextButton();
	}

	public void OnNextButton()
	{
		if (!TutorialState.IsDone)
		{
			StartCoroutine(OnTutorialContinueCoroutine());
		}
		else
		{
			System.Action<DefaultResponse> cb = resp =>
			{
				// Losses and event missions go to the rewards roulette; wins go to the experience
				// scene.
				if (model.missionResult == MissionResult.LOSE || model.isPlayingEvent)
					SceneTransitionManager.PushToScene(SceneRegistry.PostBattleRewardsRouletteScene, model);
				else
					SceneTransitionManager.PushToScene(SceneRegistry.PostBattleExperienceScene, model);
			};

			// Sends a rating only when one is chosen and it differs from the stored one; the
			// report marks a first rating when none was stored. Otherwise the scene changes at
			// once with a null response.
			if (rateValue != 0 && (missionRating == null || (missionRating != null && rateValue != missionRating.rating)))
			{
				Reporting.MissionRate(model.lastMission, model.missionUid, rateValue, missionRating == null);
				Singleton<SessionManager>.instance.RateMission(model.lastMission.id, rateValue, cb);
			}
			else
			{
				cb(null);
			}
		}
	}

	private IEnumerator OnTutorialContinueCoroutine()
	{
		// At the name-creation step the tutorial begin scene opens. At any other step a loading
		// popup fades in, the empty transition scene opens and the tutorial advances.
		if (TutorialState.currentStep == TutorialState.Step.NameCreation)
		{
			SceneTransitionManager.PushToScene(SceneRegistry.TutorialBeginScene);
			Reporting.TutorialStep("TutorialMission2CompleteClick", 45, string.Empty);
		}
		else
		{
			yield return StartCoroutine(LoadingPopupManager.ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType.ScreenShot, null, LoadingParams.Full));
			SceneTransitionManager.PushToScene(SceneRegistry.TutorialEmptyTransitionScene);
			TutorialState.Advance();
		}
	}
	
	private IEnumerator LoadFirstWin()
	{
		// Loads the icon only when a first-win multiplier applies; a missing asset definition logs
		// a warning and leaves the proxy as it is.
		if (this.firstWinProxy != null && this.model.firstWinMultiplier != 1)
		{
			var assetDef = ClientDataModel.current.generalAssetsDM.TryGetValue(FIRST_WIN_PREFAB);
			if (assetDef == null)
			{
				Log.Warning("Unable to load full bg: general asset id: {0}", FIRST_WIN_PREFAB);
				yield break;
			}
			if (!string.IsNullOrEmpty(assetDef.assetName))
			{
				yield return this.StartCoroutine(this.firstWinProxy.ChangeAssetCoroutine(
					assetDef.assetName, assetDef.bundleId, -1, true));
			}
            // Children are switched on after any load, so the icon shows once ShowResultsCoroutine
            // activates the proxy.
            for (int i = 0; i < this.firstWinProxy.transform.childCount; ++i)
			{
				GameObject child = this.firstWinProxy.transform.GetChild(i).gameObject;
				if (child != null)
				{
					child.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Results data passed in from the battle and on to the next scene; world, mission, first-win,
	/// deck and event flag fields come from the base model.
	/// </summary>
	public class Model : PostBattleController.Model
	{
		public MissionResult missionResult;
		public int score;
		public int stars;

		public int baseSoftCurrencyEarned;
		public int passiveSoftCurrencyEarned;

		public int difficulty;
		public int heroPoints;
		public int towerPoints;
		public int consumablePoints;
		public int heroMult;
		public int towerMult;
		public int consumableMult;
		public float extraMult1;
		public float extraMult2;

		public int eventPoints;
		public float frenzyMult;
		public int specialWavePoints;

		public string missionUid;
	}
}
