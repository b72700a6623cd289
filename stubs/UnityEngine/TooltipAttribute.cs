// Stand-in for UnityEngine.TooltipAttribute (Unity engine API).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute( string tooltip )
		{
		}
	}
}
