using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using BridaFen.Common.Singleton;

/// <summary>
/// Frenzy meter. Enemy kills fill it, and once full a tap starts frenzy mode, which drains the bar
/// over frenzyDuration seconds.
/// </summary>
public class FrenzyBarController : MonoBehaviour {

	public delegate void onActivateHandler( bool active );

	public event onActivateHandler onActivate;

	public UILabel frenzyLabel; // El texto sobre la barra

	public UISprite frenzyBarNormal; // El color normal de la barra de frenezí
	public UISprite frenzyBarIncreased; // El color más fuerte de frenezí, rellena difereciadamente

	public GameObject frenzyBarContainer; // El GameObject que contiene ambas barras de frenzy

	public UIButton frenzyButton; // EL botó visual, sobre el cual se hará el "tap"
	public GameObject frenzyButtonActiveMode;

	public float frenzyFullXPosition;

	public Color normalFrenzyBarColor;
	public Color highlightedFrenzyBarColor;

	public GameObject effectsContainer;

	public GameObject electricBar;
	public GameObject gradientBar;

	/// <summary>
	/// A value of 0 or less disables the call-attention pulse.
	/// </summary>
	public float callAttentionEvery; // Indica cada cuanto va llamar la atención a la barra cuando ya está llena
	public float callAttentionDuration; // Indica la duración de la animación de llamada de atención

	public bool debugActivateFrenzyMode;

	#region "Privates & Internals"

	int frenzyPointsToActivate;
	float frenzyDuration;
	Tweener currentFillAnimation;
	Tweener currentHighlightFillAnimation;
	float accumulatedTimeForCallToAtention;
	float depletionDeltaTime;

	Vector3 frenzyButtonLocalScale;

	bool dynamicTutorialChecked;
	#endregion

	#region "Properties"

	private float _fillAmount;
	public float fillAmount {

		get {

			return _fillAmount;
		}

		// Every write clamps the value to 0..1, restarts the fill animation and sets whether the
		// button is enabled.
		set {

			// Clampamos el valor entre 0 y 1
			_fillAmount = Mathf.Clamp01( value );

			// Animamos el cambio
			AnimateFrenzyBarFill( _fillAmount );

			// Si se llenó la barra habilitamos el control del botón
			frenzyButton.enabled = isFrenzyAvailable;

			if ( isFrenzyAvailable ) {

				HighlightFrenzyBar();
				// The dynamic tutorial step is checked once per Configure, on the first time the
				// bar is full.
				if ( !dynamicTutorialChecked ) {

					// Ejecutamos el tutorial Dinámico hasta aquí
					Singleton<DynamicTutorialsState>.instance.CheckStepById(	ClientDataModel.current.arenaControlVarsDM.dynamicTutorialFrenzy );
					dynamicTutorialChecked = true;
				}
			} // Caso contrario se une la barra sola y está deshabilitado el control
		}
	}
	public bool isFrenzyAvailable {

		get {

			return fillAmount >= 1;
		}
	}

	bool isAbleToCallForAtention {

		get {

			// The attention pulse only runs while the game has started, frenzy is off and the bar
			// is not yet full.
			return DisposableSingleton<MiniGameManager>.instance.hasStarted &&
				!DisposableSingleton<MiniGameManager>.instance.isFrenzyModeActive &&
				!isFrenzyAvailable && callAttentionEvery > 0;
		}
	}
	#endregion

	/// <summary>
	/// Must run before kills arrive, because it sets frenzyPointsToActivate, which is the divisor
	/// in EnemyDeathHandler.
	/// </summary>
	public void Configure() {

		// Obtenemos los datos del DM
		frenzyPointsToActivate = ClientDataModel.current.arenaControlVarsDM.frenzyPointsToActivate;
		frenzyDuration = ClientDataModel.current.arenaControlVarsDM.frenzyDuration;

		// Iniciamos la barra vacía
		fillAmount = 0;

		// Mostramos el mensaje de entrada
		frenzyLabel.text = Singleton<AppLocalization>.instance.Get( "Frenzy_Mode_Normal_Text" );

		dynamicTutorialChecked = false;
		frenzyButtonLocalScale = frenzyButton.transform.localScale;
	}

	#region "Events Handlers"

	/// <summary>
	/// Each kill adds frenzyPoints / frenzyPointsToActivate. For example, 25 points out of 100 adds
	/// 0.25, and the total clamps at 1.
	/// </summary>
	public void EnemyDeathHandler( InteracterEntity interacter ) {

		// Mientras dure el modo frenzy la barra no se puede rellenar
		if ( DisposableSingleton<MiniGameManager>.instance.isFrenzyModeActive ) {

			return;
		}

		// Obtenemos los puntos que da el enemigo
		var enemy = interacter as EnemyEntity;
		if ( enemy == null ) {

			Log.Warning( "EnemyDeathHandler: interacter {0} is not an EnemyEntity. Impossible to calculate frenzy points.", interacter.name );
			return;
		}

		var frenzyPoints = enemy.frenzyPoints;

		// Calculamos el porcentaje que aportan esos puntos, respecto del total
		var percent = frenzyPoints / (float)frenzyPointsToActivate;

		// Sumamos la parte proporcional a nuestro fillAmount
		fillAmount += percent;
	}
	#endregion

	#region "Visible Methods"

	public void HighlightFrenzyBar( bool shouldHighlight = true ) {

		frenzyBarNormal.gameObject.SetActive( !shouldHighlight );
		frenzyBarIncreased.gameObject.SetActive(  shouldHighlight );

		effectsContainer.SetActive( shouldHighlight );

		if ( shouldHighlight ) {

			// Stopped by name because the coroutine was started by string, so a running pulse ends
			// when the bar becomes ready.
			StopCoroutine( "CallForAtention" );
			accumulatedTimeForCallToAtention = 0;
			frenzyLabel.text = Singleton<AppLocalization>.instance.Get( "Frenzy_Mode_Ready" );
		} else {

			frenzyLabel.text = Singleton<AppLocalization>.instance.Get( "Frenzy_Mode_Normal_Text" );
		}

	}

	/// <summary>
	/// Any running fill tweens are killed first, so rapid changes do not fight. The bright bar
	/// moves first, then the normal bar follows it over 0.2s.
	/// </summary>
	public void AnimateFrenzyBarFill( float filling ) {

		if ( currentFillAnimation != null ) {

			currentFillAnimation.Kill();
			currentFillAnimation = null;
		}
		if ( currentHighlightFillAnimation != null ) {

			currentHighlightFillAnimation.Kill();
			currentHighlightFillAnimation = null;
		}

		// Calculamos la posición real de la barra en animación
		var xPosition = filling * frenzyFullXPosition;

		currentHighlightFillAnimation = HOTween.To( frenzyBarIncreased.transform, 0.15f, new TweenParms().Prop( "localPosition", new Vector3( xPosition, 0 ) )
									.Ease( EaseType.EaseInOutExpo )
									.OnComplete( delegate() {

											// Animamos primero la barra con más intesidad, y cuando termina animamos las barra normal a la misma posición
											currentFillAnimation = HOTween.To( frenzyBarNormal.transform, 0.2f, new TweenParms().Prop( "localPosition", frenzyBarIncreased.transform.localPosition )
												.Ease( EaseType.EaseInExpo ) );
										}
		));

	}

	public void ActivateFrenzyMode() {

		// The flag is set before onActivate fires, so listeners already see frenzy as active.
		DisposableSingleton<MiniGameManager>.instance.isFrenzyModeActive = true;

		// Notificamos del evento
		if ( onActivate != null ) {

			onActivate( true );
		}

		// Deshabilitamos el botón
		frenzyButton.enabled = false;

		// Mostramos la desactivada visualmente el botón y actualizamos el mensaje en la barra
		frenzyLabel.text = Singleton<AppLocalization>.instance.Get( "Frenzy_Mode_Activated" );
		frenzyButtonActiveMode.SetActive( true );

		// Eliminamos cualquier animación
		if ( currentFillAnimation != null ) {

			currentFillAnimation.Kill();
			currentFillAnimation = null;
		}
		if ( currentHighlightFillAnimation != null ) {

			currentHighlightFillAnimation.Kill();
			currentHighlightFillAnimation = null;
		}

		// Actualizamos la barra para comenzar
		frenzyBarIncreased.gameObject.SetActive( true ); // Show
		// The normal bar goes to zero while the bright bar stays full and drains in Update.
		frenzyBarNormal.transform.localPosition = Vector3.zero; // Reset position
	}

	public void DeactivateFrenzyMode() {

		// Notificamos del evento
		if ( onActivate != null ) {

			onActivate( false );
		}
		// Listeners get false while the flag is still true.
		DisposableSingleton<MiniGameManager>.instance.isFrenzyModeActive = false;

		HighlightFrenzyBar( false );

		// Mostramos la desactivada visualmente el botón y actualizamos el mensaje en la barra
		frenzyButtonActiveMode.SetActive( false );

		// Mostramos las barras de estado
		frenzyBarNormal.gameObject.SetActive( true );
		frenzyBarIncreased.gameObject.SetActive( true );

		accumulatedTimeForCallToAtention = 0;
		depletionDeltaTime = 0;

		// Reseteamos la barra a cero
		fillAmount = 0;
	}

	public void ShowEPRecievedAnim() {

		// Animamos
		frenzyButtonActiveMode.SetActive( true );
		HOTween.To( frenzyButton.transform, 0.1f, new TweenParms().Prop( "localScale", frenzyButtonLocalScale * 1.1f )
			.OnComplete( delegate() {

					HOTween.To( frenzyButton.transform, 0.15f, new TweenParms().Prop( "localScale", frenzyButtonLocalScale ) );
					frenzyButtonActiveMode.SetActive( false );
				}
		));
	}
	#endregion

	public void OnTap() {

		if ( isFrenzyAvailable ) {

			ActivateFrenzyMode();
		}
	}

	#region "Private and Internal methods"

	void PostCallForAtention() {

		electricBar.SetActive( true );
		gradientBar.SetActive( true );
		effectsContainer.SetActive( false );
	}

	IEnumerator CallForAtention() {

		effectsContainer.SetActive( true );
		gradientBar.SetActive( true );
		electricBar.SetActive( false );

		var timer = callAttentionDuration;
		while ( timer >= 0 ) {

			yield return 0;
			// Counts game time, so a paused game (delta 0) holds the pulse.
			timer -= Singleton<MiniGameRealTime>.instance.deltaTime;
		}

		PostCallForAtention();
		accumulatedTimeForCallToAtention = 0;
	}
	#endregion

	void Update() {

		// Sólo ejecutamos la llamada de atención si la barra de frenzy estáal mínimo
		if ( isAbleToCallForAtention ) {

			// Agregamos al contador de llamada de atención hasta llegar al máximo y ejecutarla
			accumulatedTimeForCallToAtention += Singleton<MiniGameRealTime>.instance.deltaTime;
			// The counter is reset only when the coroutine finishes. Until then this starts a new
			// pulse every frame.
			if ( accumulatedTimeForCallToAtention >= callAttentionEvery ) {

				StartCoroutine( "CallForAtention" );
			}
		}

		// Mientras el modo frenzy está activo se debe ir gastando la barra de frenzy hasta acabarse
		if ( DisposableSingleton<MiniGameManager>.instance.isFrenzyModeActive && Singleton<MiniGameRealTime>.instance.deltaTime > 0 ) {

			// Sumamos el delta time al total
			depletionDeltaTime += Singleton<MiniGameRealTime>.instance.deltaTime;

			if ( depletionDeltaTime >= frenzyDuration ) {

				// Reseteamos la barra externa
				frenzyBarIncreased.transform.localPosition = Vector3.zero;
				DeactivateFrenzyMode();
			} else {

				// Calculamos el nuevo porcentaje de la barra de frenzy
				var newPercent = 1 - ( depletionDeltaTime / frenzyDuration );

				// Cambiamos la posición de la barra
				var xPosition = frenzyBarIncreased.transform.localPosition;
				frenzyBarIncreased.transform.localPosition = new Vector3( frenzyFullXPosition * newPercent, xPosition.y );
			}
		}
	}
}
