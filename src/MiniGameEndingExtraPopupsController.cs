/*
 * Shows queued achievement popups, waits until none is showing, then finishes. Finish runs only
 * once and also serves as the skip path: it stops the popup and pops the achievements.
 */
using System.Collections;

using UnityEngine;

public class MiniGameEndingExtraPopupsController : MiniGameEndingAnimationController {
	bool skipped;
	
	void Awake() {
		skipped = false;
	}

	override public void Begin(MiniGameEndingPopUpController.Model m) {
		StartCoroutine(AnimationCoroutine());
	}
	
	IEnumerator AnimationCoroutine() {
		AchievementUtils.instance.ShowPopUp();
		
		while(AchievementUtils.instance.IsShowingPopup) {
			yield return null;
		}
		
		Finish();
	}

	override public void Finish() {
		if(skipped) {
			return;
		}


		skipped = true;

		StopAllCoroutines();
		AchievementUtils.instance.StopPopUp();
		AchievementUtils.instance.PopAchievements();

		base.Finish();
	}
}
