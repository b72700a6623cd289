/*
 * Reacts to booster pickups reported by MiniGameManager by flashing a "time added" label and
 * pulsing the timer container. Start caches the label's local position and the container's scale,
 * then subscribes the handler. The handler drops events that are not positive arena-timer time
 * boosters, then runs HOTween animations that end by restoring both objects to the cached values.
 */
using UnityEngine;
using Holoville.HOTween;

public class ArenaTimerBehaviour : MonoBehaviour {

	public GameObject timeContainer;
	public UILabel timeAddedLabel;

	Vector3 timeAddedLabelLocalPosition;
	Vector3 containerLocalScale;

	// Use this for initialization
	void Start() {

		// Cached so the label can be snapped back after its tween moves it to the origin.
		timeAddedLabelLocalPosition = timeAddedLabel.transform.localPosition;
		containerLocalScale = timeContainer.transform.localScale;

		DisposableSingleton<MiniGameManager>.instance.onBoosterSpawnAcquired += HandleOnBoosterSpawnAcquired;
	}

	void AnimateTimeAddedLabelAlpha( float newAlpha, float duration ) {

		HOTween.To( timeAddedLabel, duration, new TweenParms().Prop( "alpha", newAlpha ) );
	}

	void HandleOnBoosterSpawnAcquired( BoosterSpawnPoint boosterSpawnPoint ) {

		if ( boosterSpawnPoint == null ) {

			return;
		}

		// Sólo nos interesa el comportamiento de cronómetro
		if ( boosterSpawnPoint.powerUpType != ArenaPowerUpType.TIME ) {

			return;
		}

		// Sólo añadimos flujos de tipo ARENA_TIMER
		if ( boosterSpawnPoint.skillInstance.datamodel.scope.skillScopeType != SkillScopeType.MINIGAME_VALUE_ARENA_TIMER ) {

			return;
		}

		// Si el flujo no tiene valores no tenemos nada que mostrar
		if ( boosterSpawnPoint.amountValueFromSkill <= 0 ) {

			return;
		}

		// Show added time...
		timeAddedLabel.SetLocalizationParameters( new object[] { boosterSpawnPoint.amountValueFromSkill } );
		// Fades in over 0.1 s; the move tween's completion hides the label again by setting alpha
		// to 0.
		AnimateTimeAddedLabelAlpha( 1, 0.1f);

		// Moves to the parent's origin over 0.35 s, then resets to the cached position so the next
		// pickup starts from the same place.
		HOTween.To( timeAddedLabel.transform, 0.35f, new TweenParms().Prop( "localPosition", Vector3.zero ).Ease( EaseType.EaseInExpo ).OnComplete( delegate() {

												timeAddedLabel.alpha = 0;
												timeAddedLabel.transform.localPosition = timeAddedLabelLocalPosition;
											} ) );

		// Animate increased time
		HOTween.To( timeContainer.transform, 0.1f, new TweenParms().Prop( "localScale", containerLocalScale * 1.1f )
												  .OnComplete( delegate() {

														// Second half of the pulse: after growing to 110% in
														// 0.1 s, the container shrinks back over 0.15 s,
														// e.g. scale 1 goes to 1.1 and returns to 1.
														HOTween.To( timeContainer.transform, 0.15f, new TweenParms().Prop( "localScale", containerLocalScale ) );
												} ) );
	}
}
