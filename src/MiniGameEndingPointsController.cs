/*
 * Shows the end-of-mission points breakdown: Begin fills the labels and starts an animator, whose
 * animation event pauses it while the total counts up from zero with a looping sound. Once the
 * animator reaches its idle state, a difficulty-unlocked popup may be shown and awaited before
 * Finish runs. Finish runs at most once, whether reached naturally or called early, and jumps
 * straight to the final total. It then fades the panel out before handing over to the base Finish.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

[RequireComponent(typeof(UIPanel))]
public class MiniGameEndingPointsController : MiniGameEndingAnimationController
{
	public Animator pointsAnimator;
	public string pointsIdleState;
	public MiniGameEndingAnimationEvent pointsAnimEvent;
	public GameObject pointsParticles;
	public AudioClip pointsSfx;
	public UILabel[] pointsMultLabels;
	public UILabel[] pointsLabels;
	public UILabel[] difficultyLabels;
	
	public GameObject rankUpContainer;
	public UILabel oldRankLabel;
	public UILabel newRankLabel;
	
	public UILabel totalPointsLabel;
		
	// The amount of time that it takes to count points up
	public float pointsCountingTime = 0.5f;
	
	private UIPanel panel;
	private MiniGameEndingPopUpController.Model model;
	private bool skipped;
	
	private AudioManager.RepeatingSfx currentSfx;
	private PopupDataModel difficultyPopup;
	
	private void Awake ()
	{		
		panel = GetComponent<UIPanel>();
		// The animator's event pauses the animation and starts the total counting up; see
		// UpdateCurrentPoints.
		pointsAnimEvent.cb = UpdateCurrentPoints;
		// Need this so animator doesn't trigger and change the color
		pointsAnimator.gameObject.SetActive(false);
		
		skipped = false;
	}
	
	public override void Begin (MiniGameEndingPopUpController.Model m)
	{
		model = m;
		
		foreach(UILabel label in difficultyLabels)
		{
			label.text = MissionUtils.LocalizeDifficulty(model.difficulty);
		}
		
		totalPointsLabel.SetLocalizationParameters(0);
		pointsLabels[0].SetLocalizationParameters(model.heroPoints);
		pointsLabels[1].SetLocalizationParameters(model.towerPoints);
		pointsMultLabels[0].SetLocalizationParameters(model.heroMult);
		pointsMultLabels[1].SetLocalizationParameters(model.towerMult);
		
		oldRankLabel.text = model.oldLeaderboardRank.ToString();
		newRankLabel.text = model.newLeaderboardRank.ToString();
		
		// Rank-up is shown only when both ranks are known (positive) and the new number is
		// smaller. For example, old 12 and new 5 shows it, while old 0 hides it.
		rankUpContainer.SetActive(model.oldLeaderboardRank > 0 && model.newLeaderboardRank > 0 && model.newLeaderboardRank < model.oldLeaderboardRank);
		
		panel.alpha = 1;
		
		StartCoroutine(AnimationCoroutine());
	}
	
	private IEnumerator AnimationCoroutine()
	{
		pointsAnimator.gameObject.SetActive(true);
		// Waits one frame so the freshly activated animator has a state to report before the idle
		// check.
		yield return null;
		
		while (!pointsAnimator.GetCurrentAnimatorStateInfo(0).IsName(pointsIdleState))
			yield return null;
		
		if (UserProfileManager.instance.GetUnlockedNextDifficulty())
		{
			difficultyPopup = PopupDataModel.DifficultyUnlockedModel(model.difficulty+1, SceneRegistry.MiniGameDifficultyUnlockedPopUpScene);
			PopupManager.ShowPopup(difficultyPopup);
			
			// Wait for popup to _destroy
			while (!difficultyPopup._destroy)
				yield return null;
			
			difficultyPopup = null;
		}
		
		Finish();
	}
	
	public override void Finish ()
	{	
		// skipped makes Finish idempotent, so a natural end and an early call from the popup
		// cannot both fade the panel.
		if (skipped)
			return;
		else
			skipped = true;
		
		// Stops the counting coroutine too. Because of that, its callback never restores the
		// animator speed; Play below sets the final state instead.
		StopAllCoroutines();
		// Called directly to stop the looping sound and close any open difficulty popup.
		OnDisable();
		
		// Make sure animator is inited
		pointsAnimator.gameObject.SetActive(true);
		
		pointsAnimator.Play(pointsIdleState);
		
		int goal = model.heroPoints + model.towerPoints;
		// Same rounding as the counting coroutine, so the skipped and counted totals match. For
		// example, 120 + 81 = 201, then 201 × 1.5 = 301.5 rounds up to 302, then 302 × 1.25 =
		// 377.5 rounds up to 378.
		goal = Mathf.CeilToInt(goal * model.extraMult1);
		goal = Mathf.CeilToInt(goal * model.extraMult2);
		totalPointsLabel.SetLocalizationParameters(goal);
		
		StartCoroutine(FinishCoroutine());
	}
	
	private IEnumerator FinishCoroutine()
	{
		yield return new WaitForSeconds(1.0f);
		
		// Fades panel alpha from its current value to 0 over one second.
		Holoville.HOTween.Tweener tween = Holoville.HOTween.HOTween.To(panel, 1.0f, "alpha", 0);
		
		while (!tween.isComplete)
			yield return null;
		
		base.Finish();
	}
	
	private void UpdateCurrentPoints(Animator anim)
	{
		// Pause the animation until the points are done
		float origSpeed = anim.speed;
		// Sets speed to 0 to freeze the animator. The closure below keeps the old speed so it can
		// be restored once the count ends.
		anim.speed = 0;
		
		StartCoroutine(UpdateCurrentPoints(() => {anim.speed = origSpeed;}));
	}
	
	/// <summary>
	/// Overload of the event handler, selected by its Action parameter. It animates the total label
	/// from 0 to the final value over pointsCountingTime seconds, then calls cb.
	/// </summary>
	private IEnumerator UpdateCurrentPoints (System.Action cb)
	{
		int goal = model.heroPoints + model.towerPoints;
		
		goal = Mathf.CeilToInt(goal * model.extraMult1);
		goal = Mathf.CeilToInt(goal * model.extraMult2);
		currentSfx = AudioManager.instance.PlayRepeatingSfx(pointsSfx);
		var label = UIAnimationsService.instance.AnimateLabelFromToInt (totalPointsLabel, 0, goal, pointsCountingTime, null);
		while (!label.isDone)
		{
			if (skipped)
			{
				label.Cancel();
			}
			yield return null;
		}
		// Runs only when the label animation completes or is cancelled. A stop from Finish skips
		// it, and OnDisable stops the sound instead.
		currentSfx.Stop();
		
		cb();
	}
	
	/// <summary>
	/// Unity calls this on disable, and Finish also calls it directly. Both checks let it run
	/// safely when nothing is playing or open.
	/// </summary>
	private void OnDisable()
	{
		if (currentSfx != null && currentSfx.isPlaying)
			currentSfx.Stop();
		
		if (difficultyPopup != null && !difficultyPopup._destroy)
			PopupManager.DestroyPopup(difficultyPopup);
	}
}
