// Part of the HOTween stand-in (HOTween tweening library): the common part of PlugVector3X/Y/Z, which move one axis of a
// Vector3 property and leave the other two as they are, so tweens on different axes of one property run side by side.
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class PlugVector3Axis : ABSTweenPlugin
	{
		readonly int axis;
		float endValue;
		float startValue;

		internal PlugVector3Axis( int axis, float endValue )
		{
			this.axis = axis;
			this.endValue = endValue;
		}

		internal override void Begin()
		{
			startValue = ( (Vector3)accessor.Get() )[axis];
		}

		internal override void SwapForFrom()
		{
			Vector3 v = (Vector3)accessor.Get();
			float from = endValue;
			endValue = v[axis];
			v[axis] = from;
			accessor.Set( v );
		}

		internal override void Apply( float eased )
		{
			Vector3 v = (Vector3)accessor.Get();
			v[axis] = Mathf.LerpUnclamped( startValue, endValue, eased );
			accessor.Set( v );
		}
	}
}
