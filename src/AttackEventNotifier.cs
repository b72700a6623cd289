/*
 * Floating text over a character for an attack event. Configure takes the text and colour from the
 * service config matching the event type, localizes the text, and derives start and end points
 * from the target's position, radius and height above ground. Show then moves and fades the label
 * together and destroys the object once both tweens finish.
 */
using UnityEngine;
using System.Collections;

public class AttackEventNotifier : MonoBehaviour {

	public enum NotifierPosition {

		Ground,
		Center,
		Head
	}

	public UILabel label;

	public NotifierPosition initialPositionType;

	[Range( 0, 2 )]
	public float initialPositionFactor = 1;

	[Range( 0, 2 )]
	public float finalPositionFactor = 1;

	public float timeToSelfDestruct = 2f;

	Vector3 initialPosition;

	Vector3 finalPosition;

	public void Configure( CharacterEntity target, AttackEventNotifierService.EventType eventType ) {

		// Obtenemos el config correspondiente desde el service
		var configs = DisposableSingleton<AttackEventNotifierService>.instance.configs;
		if ( configs == null || configs.Length == 0 ) {

			// With no configs, localization and position setup are skipped, so Show starts from
			// the default zero positions.
			StartCoroutine( Show() );
			return;
		}

		for ( var i = 0; i < configs.Length; i++ ) {

			// The first matching config wins; if none matches, the existing label text is still
			// localized below.
			if ( configs[ i ].eventType == eventType ) {

				label.text = configs[ i ].text;
				label.color = configs[ i ].textColor;
				break;
			}
		}

		// actualizamos con las localizaciones
		label.text = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get( label.text );

		// Obtenemos la posición inicial
		var position = Vector3.zero;
		var positionY = 0f;
		var radio = 0f;

		position = target.transform.position;
		radio = target.entityRadius;
		positionY = target.distanceFromGround;

		initialPosition = position;
		if ( initialPositionType == NotifierPosition.Head ) {

			// Only Head raises the start point, e.g. radius 0.5, factor 1, height 0.2 adds 1.2;
			// Ground and Center start at the target.
			initialPosition.y += radio * 2f * initialPositionFactor + positionY;
		}

		initialPosition = VectorUtils.GetEntityPosition3D( initialPosition );

		// Obtenemos la posición ˚final
		finalPosition = position;
		finalPosition.y += radio * 2f * finalPositionFactor + positionY;

		finalPosition = VectorUtils.GetEntityPosition3D( finalPosition );

		// Iniciamos
		StartCoroutine( Show() );
	}

	public IEnumerator Show() {

		transform.position = initialPosition;

		// Movemos el label y le ponemos alpha a cero
		var positionTweener = Holoville.HOTween.HOTween.To( transform, timeToSelfDestruct, "position", finalPosition );
		var alphaTweener = Holoville.HOTween.HOTween.To( label, timeToSelfDestruct, "alpha", 0 );

		// Both tweens are checked, so the object lives until the slower one ends.
		while ( !positionTweener.isComplete || !alphaTweener.isComplete ) {

			yield return null;
		}

		Destroy( gameObject );
	}

}
