// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TStruct): a struct header, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// The header of a struct. The binary and compact protocols carry no name, so a read one has an empty name.
	/// </summary>
	public struct TStruct
	{
		public TStruct(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}
}
