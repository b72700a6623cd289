// Stand-in for HOTween's Holoville.HOTween.LoopType (HOTween tweening library): how a looping tween starts each new loop.
namespace Holoville.HOTween
{
	public enum LoopType
	{
		/// <summary>Each loop starts again from the start values.</summary>
		Restart,
		/// <summary>Every other loop plays backwards, from the end values to the start values.</summary>
		Yoyo
	}
}
