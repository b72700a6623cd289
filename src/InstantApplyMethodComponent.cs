/*
 * Skips aiming: OnStart executes the skill at once, clears isFiringSkill and raises OnEnd without
 * subscribing to any tap events.
 */
using UnityEngine;

public class InstantApplyMethodComponent : ApplyMethodComponent {

	public override void OnStart ()
	{
		skill.Execute ();
		if (DisposableSingleton<InputManager>.instance != null) {
			DisposableSingleton<InputManager>.instance.isFiringSkill = false;
		}
        FireOnEnd();
	}

}
