// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Transport.TMemoryBuffer): an in-memory transport, written for this project.
using System;

namespace Thrift.Transport
{
	/// <summary>
	/// A transport over bytes in memory: reads go through the bytes it was given, writes are appended after them.
	/// </summary>
	public class TMemoryBuffer : TTransport
	{
		private byte[] data;
		private int length;
		private int readPos;

		public TMemoryBuffer()
			: this(new byte[0], false)
		{
		}

		public TMemoryBuffer(byte[] buf)
			: this(buf, false)
		{
		}

		/// <summary>
		/// An empty buffer to write into. The flag is the maker's own addition to Thrift (ThriftUtility passes it through);
		/// every caller passes false, and this stand-in keeps the bytes unchanged whatever its value.
		/// </summary>
		public TMemoryBuffer(bool process)
			: this(new byte[0], process)
		{
		}

		/// <summary>
		/// A buffer that reads the given bytes (copied). See the one-argument bool form about the flag.
		/// </summary>
		public TMemoryBuffer(byte[] buf, bool process)
		{
			if (buf == null)
			{
				buf = new byte[0];
			}
			data = new byte[Math.Max(buf.Length, 64)];
			Buffer.BlockCopy(buf, 0, data, 0, buf.Length);
			length = buf.Length;
			readPos = 0;
		}

		public override int Read(byte[] buf, int off, int len)
		{
			int n = Math.Min(len, length - readPos);
			if (n <= 0)
			{
				return 0;
			}
			Buffer.BlockCopy(data, readPos, buf, off, n);
			readPos += n;
			return n;
		}

		public override void Write(byte[] buf, int off, int len)
		{
			if (length + len > data.Length)
			{
				byte[] bigger = new byte[Math.Max(data.Length * 2, length + len)];
				Buffer.BlockCopy(data, 0, bigger, 0, length);
				data = bigger;
			}
			Buffer.BlockCopy(buf, off, data, length, len);
			length += len;
		}

		/// <summary>
		/// A copy of every byte the buffer holds: the bytes it was made with plus all written since.
		/// </summary>
		public byte[] GetBuffer()
		{
			byte[] result = new byte[length];
			Buffer.BlockCopy(data, 0, result, 0, length);
			return result;
		}

		internal override long BytesRemaining
		{
			get { return length - readPos; }
		}
	}
}
