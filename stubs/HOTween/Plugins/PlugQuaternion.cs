// Stand-in for HOTween's Holoville.HOTween.Plugins.PlugQuaternion (HOTween tweening library): turns a Quaternion property
// toward an end rotation, with its own ease.
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugQuaternion : ABSTweenPlugin
	{
		Quaternion endValue;
		Quaternion startValue;

		public PlugQuaternion( Quaternion p_endVal, EaseType p_easeType, bool p_isRelative ) : base( p_easeType, p_isRelative )
		{
			endValue = p_endVal;
		}

		internal override void Begin()
		{
			startValue = (Quaternion)accessor.Get();
			if( isRelative )
			{
				endValue = startValue * endValue;
				isRelative = false;
			}
		}

		internal override void SwapForFrom()
		{
			Quaternion from = endValue;
			endValue = (Quaternion)accessor.Get();
			accessor.Set( from );
		}

		internal override void Apply( float eased )
		{
			accessor.Set( Quaternion.SlerpUnclamped( startValue, endValue, eased ) );
		}
	}
}
