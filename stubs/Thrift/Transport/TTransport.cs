// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Transport.TTransport): the byte source and sink under a protocol, written for this project.
using System;

namespace Thrift.Transport
{
	/// <summary>
	/// Where a protocol reads its bytes from and writes them to.
	/// Running out of bytes raises the project's own TTransportException (EndOfFile), which is built here.
	/// </summary>
	public abstract class TTransport
	{
		/// <summary>
		/// Reads up to len bytes into buf at off and returns how many were read (0 at the end).
		/// </summary>
		public abstract int Read(byte[] buf, int off, int len);

		/// <summary>
		/// Reads exactly len bytes, or throws TTransportException (EndOfFile) when the bytes run out first.
		/// </summary>
		public int ReadAll(byte[] buf, int off, int len)
		{
			int got = 0;
			while (got < len)
			{
				int ret = Read(buf, off + got, len - got);
				if (ret <= 0)
				{
					throw new TTransportException(TTransportException.ExceptionType.EndOfFile, "Cannot read " + len + " bytes: the transport ended after " + got + ".");
				}
				got += ret;
			}
			return got;
		}

		public abstract void Write(byte[] buf, int off, int len);

		/// <summary>
		/// How many bytes are left to read, or -1 when the transport cannot tell; lets a protocol refuse a size the data cannot hold.
		/// </summary>
		internal virtual long BytesRemaining
		{
			get { return -1; }
		}
	}
}
