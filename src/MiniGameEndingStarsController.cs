/*
 * Plays the star-rating animation chosen by star count, waits for it to leave idle and play its
 * clip, then finishes. Star counts without a matching trigger log an error and play the zero-star
 * trigger.
 */
using System.Collections;
using UnityEngine;

public class MiniGameEndingStarsController : MiniGameEndingAnimationController
{
	public GameObject challengeContainer;
	
	public Animator animator;
	public string animatorIdleState;
	public string[] animatorTriggers;
	
	public override void Begin (MiniGameEndingPopUpController.Model model)
	{
		if (model.missionType == MiniGameEndingPopUpController.MissionType.CHALLENGE)
			challengeContainer.SetActive(true);
		else
			challengeContainer.SetActive(false);
		
		int stars = model.stars;
		// Example: with three triggers, a count of 3 has no entry, so trigger 0 plays.
		if (stars >= animatorTriggers.Length)
		{
			Log.Error("Animation not found for {0} stars", stars);
			stars = 0;
		}
		
		animator.SetTrigger(animatorTriggers[stars]);
		StartCoroutine(AnimationCoroutine());
	}
	
	private IEnumerator AnimationCoroutine()
	{
		// First waits for the trigger to move the animator off idle, then waits for the length of
		// the state it entered.
		while (animator.GetCurrentAnimatorStateInfo(0).IsName(animatorIdleState))
			yield return null;
		yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
		
		Finish();
	}
}
