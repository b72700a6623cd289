// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TCompactProtocol): the compact protocol, which only helpers nothing calls reach; it reads and writes nothing.
using Thrift.Transport;

namespace Thrift.Protocol
{
	public class TCompactProtocol : TProtocol
	{
		public TCompactProtocol(TTransport trans)
			: base(trans)
		{
		}
	}
}
