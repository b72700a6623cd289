// Stand-in for HOTween's Holoville.HOTween.Core.TweenDelegate (HOTween tweening library): the callback signatures.
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();

		public delegate void TweenCallbackWParms( TweenEvent p_callbackData );
	}
}
