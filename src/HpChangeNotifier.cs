/*
 * Floating number showing a health change over a character. Configure formats the amount, colours
 * it by change type and critical flag, computes start and end points above the target, and starts
 * Show. Show moves and fades the label over timeToSelfDestruct seconds, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class HpChangeNotifier : MonoBehaviour {

	public enum HpChangeType {

		Damage,
		Heal
	}

	public enum NotifierPosition {

		Ground,
		Center,
		Head
	}

	public UILabel damageText;

	public NotifierPosition initialPositionType;

	[Range( 0, 2 )]
	public float initialPositionFactor = 1;

	[Range( 0, 2 )]
	public float finalPositionFactor = 1;

	public float timeToSelfDestruct = 2f;

	[Tooltip( "Valid Format for use with String.Format method, applied to hpChange text" )]
	public string hpChangeFormat = "N1";

	Vector3 initialPosition;

	Vector3 finalPosition;

	public void Configure( CharacterEntity target, float rawChange, HpChangeType changeType, bool isCritic = false ) {

		// With the default "N1" format, 12.345 becomes "12.3", with group separators for larger
		// values.
		damageText.text = rawChange.ToString( hpChangeFormat );
		switch ( changeType ) {

			case HpChangeType.Damage: // Si el evento es de daño
				if ( isCritic )	{

					// Red marks critical damage and white ordinary damage; heals are green
					// whatever isCritic says.
					damageText.color = Color.red;
				} else {

					damageText.color = Color.white;
				}
				break;

			case HpChangeType.Heal: // Si el evento es de curación
				damageText.color = Color.green;
				break;

			default:
				break;
		}

		// Obtenemos la posición inicial
		var position = target.transform.position;
		initialPosition = position;
		if ( initialPositionType == NotifierPosition.Head ) {

			initialPosition.y += target.entityRadius * 2f * initialPositionFactor + target.distanceFromGround;
		}
		initialPosition = VectorUtils.GetEntityPosition3D( initialPosition );

		// Obtenemos la posición ˚final
		finalPosition = target.transform.position;
		// The end point always rises, whatever initialPositionType is, e.g. radius 0.5, factor 1,
		// ground 0 adds 1.
		finalPosition.y +=  target.entityRadius * 2f * finalPositionFactor + target.distanceFromGround;
		finalPosition = VectorUtils.GetEntityPosition3D( finalPosition );

		// Iniciamos
		StartCoroutine( Show() );
	}

	public IEnumerator Show() {

		transform.position = initialPosition;

		// Movemos el label y le ponemos alpha a cero
		var positionTweener = Holoville.HOTween.HOTween.To( transform, timeToSelfDestruct, "position", finalPosition );
		var alphaTweener = Holoville.HOTween.HOTween.To( damageText, timeToSelfDestruct, "alpha", 0 );

		while ( !positionTweener.isComplete || !alphaTweener.isComplete ) {

			yield return null;
		}

		Destroy( gameObject );
	}

}
