/*
 * Base for one step of the mini-game ending sequence: a subclass starts its work in Begin, and
 * Finish hides the object unless told to stay, then fires finishCb.
 */
using System;
using UnityEngine;

public abstract class MiniGameEndingAnimationController : MonoBehaviour {
	protected const float exitDelay = 1.0f;
	public bool stayActiveAfterFinish = false;

	public Action finishCb;

	public abstract void Begin(MiniGameEndingPopUpController.Model model);
	virtual public void Finish() {
		if(!stayActiveAfterFinish) {
			gameObject.SetActive(false);
		}

		if(finishCb != null) {
			finishCb();
		}
	}

}
