// Stand-in for UnityEngine.RangeAttribute (Unity engine API).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute( float min, float max )
		{
		}
	}
}
