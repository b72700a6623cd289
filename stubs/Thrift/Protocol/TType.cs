// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TType): the wire type ids, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// The type ids of the binary protocol; the values are the bytes that go on the wire.
	/// </summary>
	public enum TType : byte
	{
		Stop = 0,
		Bool = 2,
		Byte = 3,
		Double = 4,
		I16 = 6,
		I32 = 8,
		I64 = 10,
		String = 11,
		Struct = 12,
		Map = 13,
		Set = 14,
		List = 15
	}
}
