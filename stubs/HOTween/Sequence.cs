// Stand-in for HOTween's Holoville.HOTween.Sequence (HOTween tweening library): tweens played one after another on one clock.
// A new sequence is paused until Play (or is advanced by hand with Update).
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		readonly List<KeyValuePair<float, ABSTweenComponent>> items = new List<KeyValuePair<float, ABSTweenComponent>>();

		public Sequence()
		{
			isPaused = true;
			HOTween.Register( this );
		}

		/// <summary>
		/// Adds the tween at the sequence's end; from now on the sequence drives it. Returns the sequence's new length.
		/// </summary>
		public float Append( ABSTweenComponent p_twMember )
		{
			HOTween.Unregister( p_twMember );
			p_twMember.inSequence = true;
			items.Add( new KeyValuePair<float, ABSTweenComponent>( duration, p_twMember ) );
			duration += p_twMember.totalDuration;
			return duration;
		}

		public override bool isEmpty
		{
			get { return destroyed || items.Count == 0; }
		}

		internal override float totalDuration
		{
			get { return duration; }
		}

		internal override void GoTo( float time )
		{
			if( destroyed )
				return;
			position = time < 0f ? 0f : time > duration ? duration : time;
			elapsed = position;
			foreach( KeyValuePair<float, ABSTweenComponent> item in items )
			{
				if( position >= item.Key )
					item.Value.GoTo( position - item.Key );
			}
			if( position >= duration && !isComplete && !destroyed )
			{
				isComplete = true;
				AfterComplete();
			}
		}

		/// <summary>
		/// Rewinds the members last to first, so the first one's start values are those left.
		/// </summary>
		internal override void Rewind()
		{
			for( int i = items.Count - 1; i >= 0; i-- )
				items[i].Value.Rewind();
			position = elapsed = 0f;
			isComplete = false;
		}

		public override void Kill()
		{
			base.Kill();
			foreach( KeyValuePair<float, ABSTweenComponent> item in items )
				item.Value.Kill();
		}

		internal IEnumerable<ABSTweenComponent> members
		{
			get
			{
				foreach( KeyValuePair<float, ABSTweenComponent> item in items )
					yield return item.Value;
			}
		}
	}
}
