/*
 * Shows a hero's upgrade tier icons, using the basic or premium set according to the hero quality
 * in client data. Configure starts a coroutine, and isAnimating acts as a lock, so a new call
 * waits for a running tier animation to end. Each call first clears every icon in the chosen set,
 * then sets the first upgradeLevel icons to Activated, up to the number of icons. With animate,
 * the last of those icons plays a trigger after the delay instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GachaHeroSkillTiers : MonoBehaviour {
	
	private enum AnimatorStates {
		RecentlyActivated,
		Activated
	}
	
	public GameObject premiumContainer;
	public GameObject basicContainer;
	public List<Animator> basicIcons;
	public List<Animator> premiumIcons;

	/// <summary>
	/// True while ConfigureCoroutine is setting icons or an AnimCoroutine is still running; later
	/// calls spin on it each frame.
	/// </summary>
	private bool isAnimating;
	
	public void Configure(HeroInstance heroInstance, bool animate = false, float delay = 0) {
		// A null hero returns without changing the icons, so the previous hero's tiers stay
		// visible.
		if(heroInstance == null) return;
		StartCoroutine(ConfigureCoroutine(heroInstance, animate, delay));
	}

	private IEnumerator ConfigureCoroutine(HeroInstance heroInstance, bool animate = false, float delay = 0) {
		while(isAnimating) {
			yield return null;
		}
		isAnimating = true;

		Quality heroQuality = ClientDataModel.current.heroesLevelCapDM[heroInstance.heroDM.id].quality;
		premiumContainer.SetActive(heroQuality == Quality.Premium);
		basicContainer.SetActive(heroQuality == Quality.Basic);
		//Reseteo.
		if(heroQuality == Quality.Basic) {
			for (int i = 0, max = basicIcons.Count; i < max; i++) {
				basicIcons[i].SetBool(AnimatorStates.Activated.ToString(), false);
			}
		}
		
		if(heroQuality == Quality.Premium)	{
			for (int i = 0, max = premiumIcons.Count; i < max; i++) {
				premiumIcons[i].SetBool(AnimatorStates.Activated.ToString(), false);
			}
		}

		List<Animator> iconsToUse = heroQuality == Quality.Basic ? basicIcons : premiumIcons;
		
		// For example, 5 icons and upgradeLevel 3 with animate gives indices 0 and 1 set at once
		// and index 2 animated. Without animate, all three are set at once.
		int minIndex = Mathf.Min(iconsToUse.Count, heroInstance.upgradeLevel);
		// With no icons to activate, the lock is released here, since the loop below does not run.
		if(minIndex <= 0) isAnimating = false;
		for(int i = 0; i < minIndex; i++) {
			if(i < minIndex - 1 || animate == false) {
				iconsToUse[i].SetBool(AnimatorStates.Activated.ToString(), true);
				isAnimating = false;
			} else {
				StartCoroutine(AnimCoroutine(iconsToUse[i], delay));
			}
		}
	}
	
	private IEnumerator AnimCoroutine(Animator anim, float delay) {
		// The lock is released only about 0.1 seconds after the trigger, so a queued Configure
		// runs after the icon has started its animation.
		yield return new WaitForSeconds(delay);
		anim.SetTrigger(AnimatorStates.RecentlyActivated.ToString());
		anim.SetBool(AnimatorStates.Activated.ToString(), true);
		yield return new WaitForSeconds(0.1f);


		isAnimating = false;
	}
}
