// Stand-in for UnityEngine.RequireComponent (Unity engine API).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;

		/// <summary>
		/// Unity's attribute also takes two or three types.
		/// </summary>
		public RequireComponent( Type requiredComponent )
		{
			m_Type0 = requiredComponent;
		}
	}
}
