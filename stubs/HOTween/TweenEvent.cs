// Stand-in for HOTween's Holoville.HOTween.TweenEvent (HOTween tweening library): what a callback with parameters receives.
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenEvent
	{
		/// <summary>The tween or sequence that raised the callback.</summary>
		public ABSTweenComponent tween { get; private set; }

		internal TweenEvent( ABSTweenComponent tween )
		{
			this.tween = tween;
		}
	}
}
