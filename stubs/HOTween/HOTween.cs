// Stand-in for HOTween's Holoville.HOTween.HOTween (HOTween tweening library): makes and kills tweens, and, as a hidden
// script on a GameObject kept across scenes (made with the first tween), advances every playing tween each frame.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween : MonoBehaviour
	{
		/// <summary>
		/// The ease of a tween whose TweenParms doesn't set one.
		/// </summary>
		internal const EaseType defEaseType = EaseType.EaseOutQuad;

		static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
		static HOTween driver;

		/// <summary>
		/// Tweens the target's fields or properties named in the parms to their end values over duration seconds.
		/// </summary>
		public static Tweener To( object p_target, float p_duration, TweenParms p_parms )
		{
			return Make( p_target, p_duration, p_parms, false );
		}

		/// <summary>
		/// Tweens one field or property of the target to the end value.
		/// </summary>
		public static Tweener To( object p_target, float p_duration, string p_propName, object p_endVal )
		{
			return Make( p_target, p_duration, new TweenParms().Prop( p_propName, p_endVal ), false );
		}

		/// <summary>
		/// Puts the target's properties at the given values at once and tweens them back to their current values.
		/// </summary>
		public static Tweener From( object p_target, float p_duration, TweenParms p_parms )
		{
			return Make( p_target, p_duration, p_parms, true );
		}

		/// <summary>
		/// Kills the tween; returns how many were killed.
		/// </summary>
		public static int Kill( Tweener p_tweener )
		{
			if( p_tweener == null || p_tweener.destroyed )
				return 0;
			p_tweener.Kill();
			return 1;
		}

		/// <summary>
		/// The live tweens of that target, with those inside sequences if asked.
		/// </summary>
		public static List<Tweener> GetTweenersByTarget( object p_target, bool p_includeNestedTweens )
		{
			List<Tweener> found = new List<Tweener>();
			foreach( ABSTweenComponent tween in tweens )
				Collect( tween, p_target, p_includeNestedTweens, found );
			return found;
		}

		static void Collect( ABSTweenComponent tween, object target, bool nested, List<Tweener> found )
		{
			Tweener tweener = tween as Tweener;
			if( tweener != null && !tweener.destroyed && ReferenceEquals( tweener.target, target ) )
				found.Add( tweener );
			Sequence sequence = tween as Sequence;
			if( sequence != null && nested )
			{
				foreach( ABSTweenComponent member in sequence.members )
					Collect( member, target, nested, found );
			}
		}

		static Tweener Make( object target, float duration, TweenParms parms, bool isFrom )
		{
			if( target == null )
				throw new ArgumentNullException( "p_target", "HOTween: the target of a tween is null" );
			Tweener tweener = new Tweener( target, duration, parms, isFrom );
			Register( tweener );
			return tweener;
		}

		internal static void Register( ABSTweenComponent tween )
		{
			if( driver == null )
			{
				GameObject go = new GameObject( "HOTween" );
				DontDestroyOnLoad( go );
				driver = go.AddComponent<HOTween>();
			}
			if( !tweens.Contains( tween ) )
				tweens.Add( tween );
		}

		internal static void Unregister( ABSTweenComponent tween )
		{
			tweens.Remove( tween );
		}

		void Update()
		{
			Advance( UpdateType.Update, Time.deltaTime );
			Advance( UpdateType.FixedUpdate, Time.deltaTime );
			Advance( UpdateType.TimeScaleIndependentUpdate, Time.unscaledDeltaTime );
		}

		void LateUpdate()
		{
			Advance( UpdateType.LateUpdate, Time.deltaTime );
		}

		/// <summary>
		/// The engine stopped (between tests): every tween goes with the driver.
		/// </summary>
		void OnDestroy()
		{
			if( driver != this )
				return;
			foreach( ABSTweenComponent tween in tweens )
				tween.destroyed = true;
			tweens.Clear();
			driver = null;
		}

		static void Advance( UpdateType updateType, float deltaTime )
		{
			foreach( ABSTweenComponent tween in tweens.ToArray() )
			{
				Tweener tweener = tween as Tweener;
				UnityEngine.Object targetObject = tweener == null ? null : tweener.target as UnityEngine.Object;
				if( !ReferenceEquals( targetObject, null ) && targetObject == null )
				{
					// Its target was destroyed.
					tween.Kill();
					continue;
				}
				if( tween.destroyed || tween.isPaused || tween.isComplete || tween.updateType != updateType )
					continue;
				try
				{
					tween.Update( deltaTime );
				}
				catch( Exception e )
				{
					Engine.Report( e );
				}
			}
		}
	}
}
