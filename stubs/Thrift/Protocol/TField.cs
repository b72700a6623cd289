// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TField): a field header, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// The header of one field: its name (not sent by the binary protocol), wire type and id.
	/// </summary>
	public struct TField
	{
		public TField(string name, TType type, short id)
		{
			Name = name;
			Type = type;
			ID = id;
		}

		public string Name { get; set; }

		public TType Type { get; set; }

		public short ID { get; set; }
	}
}
