// Stand-in for HOTween's Holoville.HOTween.Tweener (HOTween tweening library): one tween, moving properties of one target
// from their values when it starts to the end values, with ease, delay, loops and callbacks.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween
{
	/// <summary>
	/// Binds one plugin per property of the parameters to the target (swapped for a From tween).
	/// GoTo clamps the position, waits out the delay, begins the plugins once, splits the time into
	/// a loop and an eased fraction (reversed on odd Yoyo loops), then raises update, a step for
	/// every newly finished loop, and completion once.
	/// </summary>
	public class Tweener : ABSTweenComponent
	{
		readonly TweenParms parms;
		readonly List<ABSTweenPlugin> plugins = new List<ABSTweenPlugin>();
		readonly float delay;
		readonly int loops;
		bool started;
		int completedLoops;

		/// <summary>
		/// The object whose fields or properties the tween moves.
		/// </summary>
		public object target { get; private set; }

		internal Tweener( object target, float duration, TweenParms parms, bool isFrom )
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			delay = parms.delay;
			loops = parms.loops == 0 ? 1 : parms.loops;
			updateType = parms.updateType;
			isPaused = parms.paused;
			foreach( KeyValuePair<string, object> prop in parms.props )
			{
				ABSTweenPlugin plugin = prop.Value as ABSTweenPlugin ?? new PlugValue( prop.Value, false );
				plugin.Bind( target, prop.Key );
				if( isFrom )
					plugin.SwapForFrom();
				plugins.Add( plugin );
			}
		}

		public override bool isEmpty
		{
			get { return destroyed || plugins.Count == 0; }
		}

		internal override float totalDuration
		{
			get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
		}

		internal override void GoTo( float time )
		{
			if( destroyed )
				return;
			position = time < 0f ? 0f : time > totalDuration ? totalDuration : time;
			if( position < delay )
				return;
			if( !started )
			{
				started = true;
				foreach( ABSTweenPlugin plugin in plugins )
					plugin.Begin();
			}

			float t = position - delay;
			bool done;
			int loop;
			float inLoop;
			if( duration <= 0f )
			{
				done = true;
				loop = ( loops < 0 ? 1 : loops ) - 1;
				inLoop = 0f;
			}
			else if( loops >= 0 && t >= duration * loops )
			{
				done = true;
				loop = loops - 1;
				inLoop = duration;
			}
			else
			{
				done = false;
				loop = (int)( t / duration );
				inLoop = t - loop * duration;
			}
			elapsed = inLoop;
			Render( loop, duration <= 0f ? 1f : inLoop / duration );

			if( parms.onUpdate != null )
				parms.onUpdate();
			if( parms.onUpdateWParms != null )
				parms.onUpdateWParms( new TweenEvent( this ) );
			int finished = done ? loop + 1 : loop;
			while( completedLoops < finished && !destroyed )
			{
				completedLoops++;
				if( parms.onStepComplete != null )
					parms.onStepComplete();
			}
			if( done && !isComplete && !destroyed )
			{
				isComplete = true;
				if( parms.onComplete != null )
					parms.onComplete();
				AfterComplete();
			}
		}

		internal override void Rewind()
		{
			position = 0f;
			elapsed = 0f;
			completedLoops = 0;
			isComplete = false;
			if( started )
				Render( 0, 0f );
		}

		/// <summary>
		/// Puts every property at that fraction of the loop; a Yoyo tween plays every other loop backwards.
		/// </summary>
		void Render( int loop, float fraction )
		{
			if( parms.loopType == LoopType.Yoyo && loop % 2 == 1 )
				fraction = 1f - fraction;
			foreach( ABSTweenPlugin plugin in plugins )
				plugin.Apply( EaseCurve.Evaluate( plugin.easeType ?? parms.easeType, fraction ) );
		}
	}
}
