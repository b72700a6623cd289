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
		public const int BAD_VERSION = 4;
		public const int NOT_IMPLEMENTED = 5;
		public const int DEPTH_LIMIT = 6;

		protected int type = UNKNOWN;

		public TProtocolException()
			: base()
		{
		}

		public TProtocolException(int type)
			: base()
		{
			this.type = type;
		}

		public TProtocolException(int type, string message)
			: base(message)
		{
			this.type = type;
		}

		public TProtocolException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// One of the constants above.
		/// </summary>
		public int Type
		{
			get { return type; }
		}
	}
}
