using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

/// <summary>
/// Countdown ring that empties over timeOut game seconds and then destroys itself.
/// </summary>
public class RetreatTimerController : CharacterDisplayItem {

	float timeOut;
	float startTime;

	public UISprite counterSprite;

	#region Propiedades

	public float runningTime {

		get {

			return Singleton<MiniGameRealTime>.instance.time - startTime;
		}
	}
	#endregion;

	public void Configure( float timeOut = 0 ) {

		// Sólo configuramos para tiempos mayores a cero
		if ( timeOut <= 0 ) {

			return;
		}

		this.timeOut = timeOut;

		// Verificamos si el counterSprite esta asignado, caso contrario no se puede visualizar el timer por lo que se debe cancelar el proceso y destruir la instancia
		if ( counterSprite == null ) {

			Log.Warning( this, "Counter sprite not set... destroying this instance ..." );
			Destroy( gameObject );
			return;
		}

		// Configuramos el tiempo de inicio para el conteo
		startTime = Singleton<MiniGameRealTime>.instance.time;

		// Mostramos el counter Sprite en su fillAmount máximo
		counterSprite.fillAmount = 1;

		// Se inicia la actualización del timer
		StartCoroutine( UpdateTimer() );
	}

	IEnumerator UpdateTimer() {

		while ( runningTime < timeOut ) {

			// Calculamos el porcentaje del progreso
			var percent = ( runningTime ) / (float) timeOut;
			if ( percent >= 1 ) {

				break;
			}

			// The fill goes from 1 down to 0. For example, 3s into a 4s timeout leaves 0.25.
			counterSprite.fillAmount = 1 - percent;
			yield return null;
		}

		Log.Debug( "SkillEffectTimer finished... Time: {0}", Singleton<MiniGameRealTime>.instance.time );
		// The object is destroyed once the timeout is reached.
		Destroy( gameObject );
	}
}
