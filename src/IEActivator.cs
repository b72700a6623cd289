using System;
using System.Collections;
using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// Map element driven by data, moving through Idle, WarmingUp, Active and CoolDown (or
/// FinalCoolDown) and firing a skill when it activates.
/// </summary>
public class IEActivator : Entity {

	#region State Enum

	public enum InteractiveElementState {

		Idle,
		WarmingUp,
		Active,
		CoolDown,
		FinalCoolDown
	}
	#endregion

	public Animator[] animators;

	public InteractiveElementDM interactiveElementData;
	public InteractiveElementState state = InteractiveElementState.Idle;

	protected override string assetName { get { return interactiveElementData.assetName; } }
	protected override int bundleId { get { return interactiveElementData.bundleId; } }


	short tapAmount;
	int times;
	Skill skill;

	short activationPercent;
	public UILabel percentLabel;

	public string OnTapTrigger = "OnTap";

	#region Entity implementations

	protected override IEnumerator InitCoroutine() {

		yield break;
	}
	#endregion

	public override Collider tapCollider {

		get {

			return collider;
		}
	}

	public short ActivationPercent {

		get {

			return activationPercent;
		}
	}

	public void StartAndInit( InteractiveElementDM data ) {

		interactiveElementData = data;

		// Without animators the element never positions or initialises itself.
		if ( animators == null || animators.Length == 0 ) {

			Log.Warning( "Unable to initialize InteractiveElement {0}. needed animators are not set",
						data != null ? data.id : "unknown" );
			return;
		}

		// The skill is attached only when the id is non-blank and exists in skillsDM; otherwise
		// activation just changes state.
		if ( !string.IsNullOrEmpty( interactiveElementData.skillId ) &&
			 !string.IsNullOrEmpty( interactiveElementData.skillId.Trim() ) &&
			 ClientDataModel.current.skillsDM.ContainsKey( interactiveElementData.skillId ) ) {

			// Agregamos el skill para responder en los eventos de tap
			var skillDM = ClientDataModel.current.skillsDM[ interactiveElementData.skillId ];
			skill = DisposableSingleton<SkillFactory>.instance.AttachSkill( gameObject, skillDM );
		}

		StartCoroutine( SetPositionWhenMapLoaded() );
	}

	IEnumerator SetPositionWhenMapLoaded() {

		// Esperamos a que el mapa de la misión esté cargado
		while ( DisposableSingleton<MissionController>.instance.map == null ) {

			yield return null;
		}

		// Asignamos nuestra posición
		transform.position = VectorUtils.GetEntityPosition3D( position2D );

		Initialize();
	}

	void Initialize() {

		// Inicializamos el estado
		SetCurrentState( InteractiveElementState.Idle );

		switch ( interactiveElementData.interactiveElementTrigger ) {

			// For TIME elements, loopTimes is a limit on how many activations happen; when it is 0 or
			// less they loop forever. Other triggers wait for a tap.
			case InteractiveElementTrigger.TIME:

				// if times param has a value != 0, then check to finish it
				if ( interactiveElementData.loopTimes > 0 && times >= interactiveElementData.loopTimes ) {

					return;
				}

				StartCoroutine( StartTimedWarmingUp() );
				break;
		}
	}

	#region  Tap implementation

	public override void OnTap() {

		// Nos aseguramos de responder por cuantas veces el usuario quiere que responda antes de no responder más
		if ( interactiveElementData.loopTimes > 0 && times >= interactiveElementData.loopTimes ) {

			Log.Debug( "Tap Disabled, use times completed" );
			return;
		}

		switch ( interactiveElementData.interactiveElementTrigger ) {

			case InteractiveElementTrigger.ONDEMAND:
				// Comenzamos el warming up sólo si el estado es idle
				if ( state == InteractiveElementState.Idle ) {

					StartCoroutine ( StartTimedWarmingUp() );
				}
				break;

			case InteractiveElementTrigger.TAP:

				// Si ya va por arriba de las cantidades a recibir entonces no hace nada
				if ( tapAmount >= interactiveElementData.amount ) {

					break;
				}

				if ( tapAmount == 0 ) {

					SetCurrentState( InteractiveElementState.WarmingUp );
				}

				tapAmount++;
				// For example, 2 taps of 3 gives round(66.67) = 67. Only the last tap reaches
				// exactly 100.
				SetActivationPercent( (short) System.Math.Round( ( ( tapAmount * 100f ) / interactiveElementData.amount ) ) );
				if ( activationPercent == 100 ) {

					tapAmount = 0;
					StartActivation();
				} else {


					SetTriggerOnAllAnimators( OnTapTrigger );
				}
				break;
		}
	}
	#endregion

	#region Trigger activations

	IEnumerator StartTimedWarmingUp() {

		SetCurrentState ( InteractiveElementState.WarmingUp );

		Log.Debug ( "Starting TimedWarmingUp For: {0}", gameObject.name );

		// Esperamos los N segundos en progreso pudiendo mostrar la información del warmup
		yield return StartCoroutine ( WaitWithUpdate ( interactiveElementData.amount ) );

		StartActivation ( );
	}

	IEnumerator StartTimedCoolDown() {

		// Once the use limit is reached the element stays in FinalCoolDown for good.
		if ( interactiveElementData.loopTimes > 0 && times >= interactiveElementData.loopTimes ) {

			Log.Debug( "No more waiting ... use times completed: {0}", times );

			SetCurrentState ( InteractiveElementState.FinalCoolDown );
			yield break;
		}

		SetCurrentState ( InteractiveElementState.CoolDown );
		yield return StartCoroutine ( WaitWithUpdate ( interactiveElementData.timeToReload ) );

		Initialize();
	}

	IEnumerator WaitWithUpdate( float waitTime ) {

		activationPercent = 0;

		var initialTime = Singleton<MiniGameRealTime>.instance.time;
		var finalTime = initialTime + waitTime;
		var elapsedTime = 0f;
		while ( Singleton<MiniGameRealTime>.instance.time < finalTime ) {

			yield return null;

			elapsedTime = finalTime - Singleton<MiniGameRealTime>.instance.time;

			// elapsedTime holds the time remaining. For example, 2.5s left of 10 gives 100 - 25 =
			// 75.
			var currentPercent = (short)(100 - Math.Floor((elapsedTime * 100f) / waitTime));
			if ( currentPercent != activationPercent ) {

				SetActivationPercent( currentPercent );
			}
		}
	}
	#endregion

	#region Visible Utilities

	void SetActivationPercent( short percent ) {

		activationPercent = percent;
		if ( percentLabel != null ) {

			percentLabel.text = percent.ToString( "N0" );
		}
	}

	void SetCurrentState( InteractiveElementState state ) {

		this.state = state;

		// The state name is used as the animator trigger name, so the animators need triggers
		// matching each enum value.
		SetTriggerOnAllAnimators( state.ToString() );

		Log.Debug ( "GoName: {0}, current state: {1}", gameObject.name, this.state.ToString () );
	}

	void SetTriggerOnAllAnimators( string stateName ) {

		// Seteamos en el animator el estado correspondiente para el trigger
		for ( var i = 0; i < animators.Length; i++ ) {

			animators [ i ].SetTrigger ( stateName );

			Log.Debug( "Set trigger to animator: {0}, {1}",
					animators[ i ].gameObject.PathName(), stateName );
		}
	}

	void StartActivation() {

		times++;
		SetCurrentState ( InteractiveElementState.Active );

		// Si existe un skill se ejecuta el comportamiento del mismo
		if ( skill != null ) {

			skill.Execute();
		}
	}

	/// <summary>
	/// Llamado por el objeto de activación, se encarga de tomar en cuenta el tiempo de recarga
	/// para volver a método initial, estado idle, pero sólo cuando esio se necesita.
	/// </summary>
	public void FinishActivation() {

		StartCoroutine( StartTimedCoolDown() );
	}
	#endregion
}
