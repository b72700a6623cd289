/*
 * Lets a skill be aimed by tapping. OnStart subscribes handlers to the InputManager singleton's
 * start, stay and end tap events. Start and stay taps show and refresh the skill's scope when it
 * is a VisualScopeComponent, and an end tap calls Finish. Finish and CancelSkill both go through
 * CancelInputMethod, which removes those same handlers, clears isFiringSkill and hides the scope;
 * they then raise OnEnd or OnCancel respectively.
 */
using UnityEngine;

public class ApplyMethodComponent : SkillComponent {

	public delegate void OnEndHandler();
	public event OnEndHandler OnEnd;
    public event OnEndHandler OnCancel;

	public virtual void OnStart() {

		// These handlers stay attached until CancelInputMethod removes them, so every way out of
		// aiming must pass through Finish or CancelSkill.
		DisposableSingleton<InputManager>.instance.onStartTap += HandleonStartTap;
		DisposableSingleton<InputManager>.instance.onStayTap += HandleonStayTap;
		DisposableSingleton<InputManager>.instance.onEndTap += HandleonEndTap;

        if (skill.scope is VisualScopeComponent) {
			VisualScopeComponent visualScopeComponent = skill.scope as VisualScopeComponent;
			visualScopeComponent.ShowDistanceLimit ();
            DisposableSingleton<InputManager>.instance.UntapSelectedSpot();
		}
	}
	
	protected virtual void HandleonStartTap() {
		if (skill.scope is VisualScopeComponent) {
			VisualScopeComponent visualScopeComponent = skill.scope as VisualScopeComponent;
			visualScopeComponent.ShowScope ();
		}
	}

	protected virtual void HandleonStayTap(){
		if (skill.scope is VisualScopeComponent) {
			VisualScopeComponent visualScopeComponent = skill.scope as VisualScopeComponent;
			visualScopeComponent.UpdateScope ();
		}
	}

	protected virtual void HandleonEndTap() {
		Finish ();
	}

	public void Finish() {
		// Input is detached before OnEnd fires, so OnEnd listeners get no further tap callbacks
		// from this component.
		CancelInputMethod ();
		FireOnEnd ();
	}

	protected void CancelInputMethod() {
		DisposableSingleton<InputManager>.instance.onStartTap -= HandleonStartTap;
		DisposableSingleton<InputManager>.instance.onStayTap -= HandleonStayTap;
		DisposableSingleton<InputManager>.instance.onEndTap -= HandleonEndTap;
		DisposableSingleton<InputManager>.instance.isFiringSkill = false;
		if (skill.scope is VisualScopeComponent) {
			VisualScopeComponent visualScopeComponent = skill.scope as VisualScopeComponent;
			visualScopeComponent.HideScope ();
		}
	}

    public void CancelSkill() {
        CancelInputMethod();
        if(OnCancel != null) {
            OnCancel();
        }
        // OnCancel listeners run before the Skill component is destroyed.
        Destroy(skill);
    }
	
	public void FireOnEnd() {
		if(OnEnd != null) {
			OnEnd();
		}
	}
}
