// Stand-in for UnityEngine.TooltipAttribute (Unity engine API).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class TooltipAttribute : Attribute
	{
		public readonly string tooltip;

		public TooltipAttribute( string tooltip )
		{
			this.tooltip = tooltip;
		}
	}
}
