// Part of the HOTween stand-in (HOTween tweening library): the easing equations, as fractions of the way from start (0) to end (1).
using System;

namespace Holoville.HOTween.Core
{
	internal static class EaseCurve
	{
		const float HalfPi = (float)( Math.PI / 2 );
		/// <summary>
		/// This stub fixes Back's overshoot at this value and Elastic's amplitude at 1 and period
		/// at 0.3, whereas HOTween's TweenParms.Ease has an overload that sets the overshoot or the
		/// amplitude and period.
		/// </summary>
		const float Back = 1.70158f;

		/// <summary>
		/// The eased fraction at time fraction t (0..1); Back and Elastic curves go past 0 and 1.
		/// </summary>
		internal static float Evaluate( EaseType ease, float t )
		{
			if( t <= 0f )
				return 0f;
			if( t >= 1f )
				return 1f;
			switch( ease )
			{
			case EaseType.Linear: return t;
			case EaseType.EaseInSine: return 1f - (float)Math.Cos( t * HalfPi );
			case EaseType.EaseOutSine: return (float)Math.Sin( t * HalfPi );
			case EaseType.EaseInOutSine: return -0.5f * ( (float)Math.Cos( Math.PI * t ) - 1f );
			case EaseType.EaseInQuad: return t * t;
			case EaseType.EaseOutQuad: return -t * ( t - 2f );
			case EaseType.EaseInOutQuad: return InOut( EaseType.EaseInQuad, t );
			case EaseType.EaseInCubic: return t * t * t;
			case EaseType.EaseOutCubic: return Out( EaseType.EaseInCubic, t );
			case EaseType.EaseInOutCubic: return InOut( EaseType.EaseInCubic, t );
			case EaseType.EaseInQuart: return t * t * t * t;
			case EaseType.EaseOutQuart: return Out( EaseType.EaseInQuart, t );
			case EaseType.EaseInOutQuart: return InOut( EaseType.EaseInQuart, t );
			case EaseType.EaseInQuint: return t * t * t * t * t;
			case EaseType.EaseOutQuint: return Out( EaseType.EaseInQuint, t );
			case EaseType.EaseInOutQuint: return InOut( EaseType.EaseInQuint, t );
			case EaseType.EaseInExpo: return (float)Math.Pow( 2, 10 * ( t - 1f ) );
			case EaseType.EaseOutExpo: return 1f - (float)Math.Pow( 2, -10 * t );
			case EaseType.EaseInOutExpo: return InOut( EaseType.EaseInExpo, t );
			case EaseType.EaseInCirc: return 1f - (float)Math.Sqrt( 1f - t * t );
			case EaseType.EaseOutCirc: return Out( EaseType.EaseInCirc, t );
			case EaseType.EaseInOutCirc: return InOut( EaseType.EaseInCirc, t );
			case EaseType.EaseInElastic: return -(float)( Math.Pow( 2, 10 * ( t - 1f ) ) * Math.Sin( ( t - 1.075f ) * ( 2 * Math.PI ) / 0.3f ) );
			case EaseType.EaseOutElastic: return Out( EaseType.EaseInElastic, t );
			case EaseType.EaseInOutElastic: return InOut( EaseType.EaseInElastic, t );
			case EaseType.EaseInBack: return t * t * ( ( Back + 1f ) * t - Back );
			case EaseType.EaseOutBack: return Out( EaseType.EaseInBack, t );
			case EaseType.EaseInOutBack: return InOut( EaseType.EaseInBack, t );
			case EaseType.EaseInBounce: return 1f - BounceOut( 1f - t );
			case EaseType.EaseOutBounce: return BounceOut( t );
			case EaseType.EaseInOutBounce: return t < 0.5f ? ( 1f - BounceOut( 1f - 2f * t ) ) * 0.5f : BounceOut( 2f * t - 1f ) * 0.5f + 0.5f;
			default: throw new ArgumentOutOfRangeException( "ease", ease, "unknown ease type" );
			}
		}

		/// <summary>
		/// The "out" curve is the "in" curve played backwards and upside down.
		/// </summary>
		static float Out( EaseType easeIn, float t )
		{
			return 1f - Evaluate( easeIn, 1f - t );
		}

		/// <summary>
		/// The "in" curve over the first half and the "out" curve over the second.
		/// </summary>
		static float InOut( EaseType easeIn, float t )
		{
			return t < 0.5f ? Evaluate( easeIn, 2f * t ) * 0.5f : 1f - Evaluate( easeIn, 2f - 2f * t ) * 0.5f;
		}

		static float BounceOut( float t )
		{
			if( t < 1f / 2.75f )
				return 7.5625f * t * t;
			if( t < 2f / 2.75f )
			{
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if( t < 2.5f / 2.75f )
			{
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
