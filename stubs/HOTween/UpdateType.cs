// Stand-in for HOTween's Holoville.HOTween.UpdateType (HOTween tweening library): which clock and frame step advance a tween.
namespace Holoville.HOTween
{
	public enum UpdateType
	{
		/// <summary>Advanced in Update by Time.deltaTime.</summary>
		Update,
		/// <summary>Advanced in LateUpdate by Time.deltaTime.</summary>
		LateUpdate,
		/// <summary>Advanced by Time.deltaTime (the stand-in engine has no separate fixed step).</summary>
		FixedUpdate,
		/// <summary>Advanced in Update by Time.unscaledDeltaTime, so pauses and fast-forward don't change it.</summary>
		TimeScaleIndependentUpdate
	}
}
