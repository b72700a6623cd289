// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute (Unity engine API).
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage( AttributeTargets.Field, AllowMultiple = true )]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		/// <summary>
		/// oldName is dropped here, while Unity keeps it in the attribute's oldName property.
		/// </summary>
		public FormerlySerializedAsAttribute( string oldName )
		{
		}
	}
}
