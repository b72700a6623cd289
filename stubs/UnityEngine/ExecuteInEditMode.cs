// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine API).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Class )]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
