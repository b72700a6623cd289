// Stand-in for HOTween's Holoville.HOTween.TweenParms (HOTween tweening library): the chained settings of a tween, the
// properties it moves and their end values, ease, delay, loops, clock and callbacks.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType easeType = HOTween.defEaseType;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Holoville.HOTween.UpdateType updateType = Holoville.HOTween.UpdateType.Update;
		internal bool paused;

		internal TweenDelegate.TweenCallback onUpdate, onStepComplete, onComplete;
		internal TweenDelegate.TweenCallbackWParms onUpdateWParms;

		/// <summary>
		/// A field or property of the target to tween, by name, and its end value: a plain value of the property's type, or
		/// a plugin (PlugVector3Path, PlugVector3X...).
		/// </summary>
		public TweenParms Prop( string p_propName, object p_endValOrPlugin )
		{
			props.Add( new KeyValuePair<string, object>( p_propName, p_endValOrPlugin ) );
			return this;
		}

		public TweenParms Ease( EaseType p_easeType )
		{
			easeType = p_easeType;
			return this;
		}

		/// <summary>
		/// Seconds to wait before the tween starts (start values are taken then).
		/// </summary>
		public TweenParms Delay( float p_delay )
		{
			delay = p_delay;
			return this;
		}

		/// <summary>
		/// How many times the tween plays (-1: forever) and how each loop starts.
		/// </summary>
		public TweenParms Loops( int p_loops, LoopType p_loopType )
		{
			loops = p_loops;
			loopType = p_loopType;
			return this;
		}

		public TweenParms UpdateType( UpdateType p_updateType )
		{
			updateType = p_updateType;
			return this;
		}

		/// <summary>
		/// The tween is created paused: it waits for Play, or is advanced by hand with Update.
		/// </summary>
		public TweenParms Pause()
		{
			paused = true;
			return this;
		}

		/// <summary>
		/// Called each time the tween moves.
		/// </summary>
		public TweenParms OnUpdate( TweenDelegate.TweenCallback p_function )
		{
			onUpdate = p_function;
			return this;
		}

		/// <summary>
		/// The parameters are not handed on: nothing reads them from the TweenEvent.
		/// </summary>
		public TweenParms OnUpdate( TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms )
		{
			onUpdateWParms = p_function;
			return this;
		}

		/// <summary>
		/// Called at the end of each loop.
		/// </summary>
		public TweenParms OnStepComplete( TweenDelegate.TweenCallback p_function )
		{
			onStepComplete = p_function;
			return this;
		}

		/// <summary>
		/// Called once, when the last loop ends.
		/// </summary>
		public TweenParms OnComplete( TweenDelegate.TweenCallback p_function )
		{
			onComplete = p_function;
			return this;
		}
	}
}
