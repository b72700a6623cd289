// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TMap): a map header, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// The header of a map: the key and value types and how many pairs follow.
	/// </summary>
	public struct TMap
	{
		public TMap(TType keyType, TType valueType, int count)
		{
			KeyType = keyType;
			ValueType = valueType;
			Count = count;
		}

		public TType KeyType { get; set; }

		public TType ValueType { get; set; }

		public int Count { get; set; }
	}
}
