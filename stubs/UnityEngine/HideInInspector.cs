// Stand-in for UnityEngine.HideInInspector (Unity engine API).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class HideInInspector : Attribute
	{
	}
}
