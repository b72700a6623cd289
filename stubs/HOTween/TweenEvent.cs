// Stand-in for HOTween's Holoville.HOTween.TweenEvent (HOTween tweening library): what a callback with parameters receives.
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenEvent
	{
		/// <summary>The tween or sequence that raised the callback.</summary>
		public ABSTweenComponent tween { get; private set; }

		/// <summary>The extra parameters given when the callback was set.</summary>
		public object[] parms { get; private set; }

		internal TweenEvent( ABSTweenComponent tween, object[] parms )
		{
			this.tween = tween;
			this.parms = parms;
		}
	}
}
