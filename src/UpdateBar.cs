/*
 * Animates a fill-bar sprite from one fraction to another with HOTween, and optionally moves a
 * particle system along the bar to follow the fill edge. currentPosition holds the target of the
 * last animation, so the short MoveTo overloads carry on from where the previous one will end.
 * Depending on forceStop, a new animation either interrupts a running one and restarts from the
 * bar's actual fill, or is ignored.
 */
using UnityEngine;
using Holoville.HOTween;

public class UpdateBar : MonoBehaviour {


	public UISprite barSprite; //the bar sprite
	public ParticleSystem particles; //the particle system
	/// <summary>
	/// Fraction from 0 to 1. It is set to the end value as soon as a tween starts, not when the
	/// tween finishes.
	/// </summary>
	protected float currentPosition; //current position in float percent units 
	protected Tweener animationBarTween;
	protected Tweener animationParticlesTween;
	public float motionTime = 2f;
	/// <summary>
	/// Captured in Start as the particle position for fill 0.
	/// </summary>
	protected Vector3 particleInitialPosition;
	public float barWidth = 300f;
	
	// Use this for initialization
	void Start () {
		
		if (particles != null) {
			particleInitialPosition = particles.transform.localPosition;	
		}
			
	}
	
	
	/// <summary>
	/// True when either tween is missing or all started tweens have finished. Without particles,
	/// only the bar tween counts.
	/// </summary>
	public bool IsComplete {
		get {
			if (particles == null) {
				return animationBarTween == null || animationBarTween.isComplete;
			}
			return animationBarTween == null || animationParticlesTween == null || animationBarTween.isComplete && animationParticlesTween.isComplete;
		}
	}
	
	public void MoveTo (float endPosition) {
		MoveTo (currentPosition, endPosition, motionTime, true);
	}
	
	/// <summary>
	/// The long duration is converted to float seconds by the call below.
	/// </summary>
	public void MoveTo (float endPosition, long time) {
		MoveTo (currentPosition, endPosition, time, true);
	}
	
	public void MoveTo (float endPosition, long time, bool forceStop) {
		MoveTo (currentPosition, endPosition, time, forceStop);
	}
	
	/// <summary>
	/// Start or end positions outside 0 to 1 are silently ignored. With forceStop, a running tween
	/// is stopped and the new animation starts from the bar's current fill instead of the given
	/// start.
	/// </summary>
	public void MoveTo (float startPosition, float endPosition, float time,bool forceStop=true) {
		
		if(startPosition >1 || startPosition < 0 || endPosition >1 || endPosition <0)
			return;
		
		if (!IsComplete) {
			
			if (forceStop) { 
				StopAnimation();			
				startPosition = currentPosition;
			} else {
				return;
			}
			
		}
		// Negative durations are clamped to 0.
		time = time < 0 ? 0 : time;
		barSprite.fillAmount = startPosition;
		animationBarTween = HOTween.To(barSprite, time, new TweenParms ().Prop ("fillAmount", endPosition));
		currentPosition = endPosition;		
		
		if (particles != null) {
			particles.transform.localPosition  = FillAmoutToPosition(startPosition);
			animationParticlesTween = HOTween.To(particles.transform, time, new TweenParms().Prop("localPosition", FillAmoutToPosition(endPosition) ));
		}
		 
	}
	
	
	/// <summary>
	/// Maps a fill fraction to a particle position; for example, barWidth 300 and 0.5 give the
	/// initial position plus 150 on x.
	/// </summary>
	protected Vector3 FillAmoutToPosition(float percent) {
		return this.particleInitialPosition + new Vector3 (this.barWidth * percent, 0, 0);
	}
	
	/// <summary>
	/// Kills both tweens and snaps currentPosition and the particles to the fill reached so far.
	/// Expects a bar tween to exist, which holds when MoveTo calls it because IsComplete was false.
	/// </summary>
	protected virtual void StopAnimation() {		
		animationBarTween.Pause ();
		animationBarTween.Kill ();
		if (animationParticlesTween != null) {
			animationParticlesTween.Pause ();
			animationParticlesTween.Kill ();
		}
		currentPosition = barSprite.fillAmount;
		if (particles != null) {
			particles.transform.localPosition  = FillAmoutToPosition(currentPosition);
		}
	}
}
