// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TBase): a struct that can read and write itself, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// A Thrift struct that can read itself from a protocol as well as write itself (Write comes from TAbstractBase).
	/// </summary>
	public interface TBase : TAbstractBase
	{
		void Read(TProtocol iprot);
	}
}
