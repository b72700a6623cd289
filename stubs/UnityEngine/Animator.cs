// Stand-in for UnityEngine.Animator (Unity engine API): keeps its float parameters and the state it was told to play, which
// plays for one second of game time; with no controller there is no state machine, so triggers and bools change nothing,
// and with one, a bool set true plays its state, after which the controller's default state plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		int stateHash;
		string stateName;
		float stateStart;

		public const float StateLength = 1f;

		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		/// <summary>
		/// A stable hash of a name (FNV-1a), standing in for the engine's own.
		/// </summary>
		public static int StringToHash( string name )
		{
			unchecked
			{
				uint hash = 2166136261;
				foreach( char c in name ?? "" )
					hash = ( hash ^ c ) * 16777619;
				return (int)hash;
			}
		}

		public void Play( string stateName, int layer = -1, float normalizedTime = 0f )
		{
			Play( StringToHash( stateName ), layer, normalizedTime );
			this.stateName = stateName;
		}

		public void Play( int stateNameHash, int layer = -1, float normalizedTime = 0f )
		{
			stateHash = stateNameHash;
			stateName = null;
			stateStart = Time.time - normalizedTime * StateLength / Mathf.Max( speed, 0.0001f );
		}

		public void CrossFade( string stateName, float transitionDuration, int layer = -1 )
		{
			Play( stateName, layer );
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo( int layerIndex )
		{
			if( runtimeAnimatorController != null && stateHash != runtimeAnimatorController.defaultState && ( Time.time - stateStart ) * speed >= StateLength )
				Play( runtimeAnimatorController.defaultState );
			return new AnimatorStateInfo { hash = stateHash, name = stateName, length = StateLength, normalizedTime = ( Time.time - stateStart ) * speed / StateLength };
		}

		public bool IsInTransition( int layerIndex )
		{
			return false;
		}

		public void SetTrigger( string name )
		{
		}

		public void SetBool( string name, bool value )
		{
			SetBool( StringToHash( name ), value );
		}

		public void SetBool( int id, bool value )
		{
			int state;
			if( value && runtimeAnimatorController != null && runtimeAnimatorController.boolStates.TryGetValue( id, out state ) && state != stateHash )
				Play( state );
		}

		public void SetFloat( int id, float value )
		{
			floats[id] = value;
		}

		public float GetFloat( int id )
		{
			float value;
			return floats.TryGetValue( id, out value ) ? value : 0f;
		}

		/// <summary>
		/// The clip the state plays on the layer: one blank clip of the state's length.
		/// </summary>
		public AnimationInfo[] GetCurrentAnimationClipState( int layerIndex )
		{
			return new[] { new AnimationInfo { clip = new AnimationClip { length = StateLength } } };
		}
	}
}
