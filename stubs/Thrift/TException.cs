// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.TException): the base of Thrift's exceptions, written for this project.
using System;

namespace Thrift
{
	/// <summary>
	/// The base of every exception the Thrift runtime throws. The game's own TTransportException derives from it.
	/// </summary>
	public class TException : Exception
	{
		public TException()
			: base()
		{
		}

		public TException(string message)
			: base(message)
		{
		}
	}
}
