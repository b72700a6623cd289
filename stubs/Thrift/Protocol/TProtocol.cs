// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TProtocol): the base of the wire protocols, written for this project.
using System;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
	/// <summary>
	/// Turns Thrift values into bytes on a transport and back. Generated Read/Write code calls these in the order of the struct's fields.
	/// The binary protocol does them all; the compact and JSON ones, which only helpers nothing calls reach, do none.
	/// </summary>
	public abstract class TProtocol
	{
		protected TTransport trans;

		protected TProtocol(TTransport trans)
		{
			this.trans = trans;
		}

		static NotSupportedException Unsupported()
		{
			return new NotSupportedException("This Thrift protocol is not stood in: only the binary protocol reads and writes.");
		}

		public virtual void WriteStructBegin(TStruct struc)
		{
			throw Unsupported();
		}

		public virtual void WriteStructEnd()
		{
			throw Unsupported();
		}

		public virtual void WriteFieldBegin(TField field)
		{
			throw Unsupported();
		}

		public virtual void WriteFieldEnd()
		{
			throw Unsupported();
		}

		public virtual void WriteFieldStop()
		{
			throw Unsupported();
		}

		public virtual void WriteMapBegin(TMap map)
		{
			throw Unsupported();
		}

		public virtual void WriteMapEnd()
		{
			throw Unsupported();
		}

		public virtual void WriteListBegin(TList list)
		{
			throw Unsupported();
		}

		public virtual void WriteListEnd()
		{
			throw Unsupported();
		}

		public virtual void WriteSetBegin(TSet set)
		{
			throw Unsupported();
		}

		public virtual void WriteSetEnd()
		{
			throw Unsupported();
		}

		public virtual void WriteBool(bool b)
		{
			throw Unsupported();
		}

		public virtual void WriteByte(sbyte b)
		{
			throw Unsupported();
		}

		public virtual void WriteI16(short i16)
		{
			throw Unsupported();
		}

		public virtual void WriteI32(int i32)
		{
			throw Unsupported();
		}

		public virtual void WriteI64(long i64)
		{
			throw Unsupported();
		}

		public virtual void WriteDouble(double d)
		{
			throw Unsupported();
		}

		public virtual void WriteBinary(byte[] b)
		{
			throw Unsupported();
		}

		/// <summary>
		/// Strings go on the wire as their UTF-8 bytes; a null string is written as an empty one.
		/// </summary>
		public virtual void WriteString(string s)
		{
			WriteBinary(Encoding.UTF8.GetBytes(s ?? string.Empty));
		}

		public virtual TStruct ReadStructBegin()
		{
			throw Unsupported();
		}

		public virtual void ReadStructEnd()
		{
			throw Unsupported();
		}

		public virtual TField ReadFieldBegin()
		{
			throw Unsupported();
		}

		public virtual void ReadFieldEnd()
		{
			throw Unsupported();
		}

		public virtual TMap ReadMapBegin()
		{
			throw Unsupported();
		}

		public virtual void ReadMapEnd()
		{
			throw Unsupported();
		}

		public virtual TList ReadListBegin()
		{
			throw Unsupported();
		}

		public virtual void ReadListEnd()
		{
			throw Unsupported();
		}

		public virtual TSet ReadSetBegin()
		{
			throw Unsupported();
		}

		public virtual void ReadSetEnd()
		{
			throw Unsupported();
		}

		public virtual bool ReadBool()
		{
			throw Unsupported();
		}

		public virtual sbyte ReadByte()
		{
			throw Unsupported();
		}

		public virtual short ReadI16()
		{
			throw Unsupported();
		}

		public virtual int ReadI32()
		{
			throw Unsupported();
		}

		public virtual long ReadI64()
		{
			throw Unsupported();
		}

		public virtual double ReadDouble()
		{
			throw Unsupported();
		}

		public virtual byte[] ReadBinary()
		{
			throw Unsupported();
		}

		public virtual string ReadString()
		{
			return Encoding.UTF8.GetString(ReadBinary());
		}

		/// <summary>
		/// Refuses a negative size, or one larger than the bytes the transport still holds (when it can tell).
		/// </summary>
		protected void CheckReadSize(long size, long minBytesEach)
		{
			if (size < 0)
			{
				throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative size: " + size);
			}
			long remaining = trans.BytesRemaining;
			if (remaining >= 0 && size * minBytesEach > remaining)
			{
				throw new TProtocolException(TProtocolException.SIZE_LIMIT, "Size " + size + " is more than the " + remaining + " bytes left.");
			}
		}
	}
}
