// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TSet): a set header, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// The header of a set: the type of its elements and how many follow.
	/// </summary>
	public struct TSet
	{
		public TSet(TType elementType, int count)
		{
			ElementType = elementType;
			Count = count;
		}

		public TType ElementType { get; set; }

		public int Count { get; set; }
	}
}
