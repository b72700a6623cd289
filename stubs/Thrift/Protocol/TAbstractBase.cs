// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TAbstractBase): a struct that can write itself, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// A Thrift struct that can write itself to a protocol.
	/// </summary>
	public interface TAbstractBase
	{
		void Write(TProtocol oprot);
	}
}
