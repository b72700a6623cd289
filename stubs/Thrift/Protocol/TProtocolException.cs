// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TProtocolException): the protocols' error, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// Thrown by the protocols when the bytes do not make a valid value (bad type id, negative size, too deep nesting).
	/// </summary>
	public class TProtocolException : TException
	{
		public const int UNKNOWN = 0;
		public const int INVALID_DATA = 1;
		public const int NEGATIVE_SIZE = 2;
		public const int SIZE_LIMIT = 3;
		public const int NOT_IMPLEMENTED = 5;
		public const int DEPTH_LIMIT = 6;

		/// <summary>
		/// type is one of the constants above; nothing reads it back.
		/// </summary>
		public TProtocolException(int type, string message)
			: base(message)
		{
		}
	}
}
