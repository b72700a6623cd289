// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TJSONProtocol): the JSON protocol, which only helpers nothing calls reach; it reads and writes nothing.
using Thrift.Transport;

namespace Thrift.Protocol
{
	public class TJSONProtocol : TProtocol
	{
		public TJSONProtocol(TTransport trans)
			: base(trans)
		{
		}
	}
}
