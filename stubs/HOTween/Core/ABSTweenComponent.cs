// Stand-in for HOTween's Holoville.HOTween.Core.ABSTweenComponent (HOTween tweening library): what tweens and sequences share,
// their clock, play state and completion.
using System.Collections;

namespace Holoville.HOTween.Core
{
	public abstract class ABSTweenComponent
	{
		internal UpdateType updateType = UpdateType.Update;
		internal bool inSequence;

		/// <summary>
		/// Time from the start, delay included.
		/// </summary>
		internal float position;

		/// <summary>
		/// The length of one loop, in seconds.
		/// </summary>
		public float duration { get; protected set; }

		/// <summary>
		/// Time into the current loop.
		/// </summary>
		public float elapsed { get; protected set; }

		public bool isComplete { get; protected set; }

		public bool isPaused { get; internal set; }

		public bool destroyed { get; internal set; }

		/// <summary>
		/// When true (the default) the tween is killed once complete; a kept one can be restarted.
		/// </summary>
		public bool autoKillOnComplete { get; set; } = true;

		/// <summary>
		/// True when the tween moves nothing: it was killed (as a completed tween is, unless kept) or has no properties or members.
		/// </summary>
		public abstract bool isEmpty { get; }

		/// <summary>
		/// Delay plus every loop; infinite for endless loops.
		/// </summary>
		internal abstract float totalDuration { get; }

		/// <summary>
		/// Puts the tween at that time from its start, firing the callbacks passed on the way.
		/// </summary>
		internal abstract void GoTo( float time );

		/// <summary>
		/// Back to the start values, not complete.
		/// </summary>
		internal abstract void Rewind();

		public void Play()
		{
			isPaused = false;
		}

		public void Pause()
		{
			isPaused = true;
		}

		/// <summary>
		/// Plays again from the start; a killed tween stays dead.
		/// </summary>
		public void Restart()
		{
			if( destroyed )
				return;
			Rewind();
			isPaused = false;
		}

		/// <summary>
		/// Stops the tween where it is and removes it; it never completes.
		/// </summary>
		public virtual void Kill()
		{
			if( destroyed )
				return;
			destroyed = true;
			HOTween.Unregister( this );
		}

		/// <summary>
		/// Advances the tween by hand by that many seconds, even while it is paused (the engine's frames don't move a paused
		/// tween, so a paused one can follow another clock). True once it is complete.
		/// </summary>
		public bool Update( float p_shortElapsed, bool p_forceUpdate = false )
		{
			if( !destroyed && !isComplete )
				GoTo( position + p_shortElapsed );
			return isComplete;
		}

		/// <summary>
		/// For a coroutine to wait on: ends when the tween completes (a killed tween never does).
		/// </summary>
		public IEnumerator WaitForCompletion()
		{
			while( !isComplete )
				yield return null;
		}

		/// <summary>
		/// Called once complete: kills the tween unless it is kept or a sequence drives it.
		/// </summary>
		protected void AfterComplete()
		{
			if( autoKillOnComplete && !inSequence )
				Kill();
		}
	}
}
