// Stand-in for UnityEngine.HideInInspector (Unity engine API).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property )]
	public sealed class HideInInspector : Attribute
	{
	}
}
