// Stand-in for UnityEngine.SerializeField (Unity engine API): a private field that is serialized.
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute
	{
	}
}
